// Stand-in for Tiled2Unity's TiledMap: the exported map's size and the world positions of its anchors.
using UnityEngine;

namespace Tiled2Unity
{
    /// <summary>
    /// A Tiled map: it extends right and down from the transform's position, MapWidthInPixels by
    /// MapHeightInPixels pixels, each pixel ExportScale units (times the transform's lossyScale).
    /// </summary>
    public class TiledMap : MonoBehaviour
    {
        public enum Anchor_TiledMap
        {
            MiddleLeft,
            MiddleCenter,
            MiddleRight
        }

        public int MapWidthInPixels;
        public int MapHeightInPixels;

        /// <summary>
        /// Units per pixel; the game's maps use 100 pixels per unit.
        /// </summary>
        public float ExportScale = 0.01f;

        /// <summary>
        /// The world position of the given anchor of the map's rectangle, at the transform's z.
        /// </summary>
        public Vector3 GetAnchorTiledMap(Anchor_TiledMap anchor)
        {
            Vector3 origin = transform.position;
            Vector3 scale = transform.lossyScale;
            float width = MapWidthInPixels * ExportScale * scale.x;
            float height = MapHeightInPixels * ExportScale * scale.y;
            float x = anchor == Anchor_TiledMap.MiddleLeft ? 0f : anchor == Anchor_TiledMap.MiddleCenter ? width / 2f : width;
            return new Vector3(origin.x + x, origin.y - height / 2f, origin.z);
        }
    }
}
