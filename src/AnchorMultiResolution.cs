using UnityEngine;

/// <summary>
/// World positions of the screen's edges as the main camera sees them, so the map and the camera
/// limits fit any screen size.
/// </summary>
public class AnchorMultiResolution : MonoBehaviour
{
    public enum ScreenAnchor
    {
        TopLeft,
        CenterLeft,
        CenterRight
    }

    /// <summary>
    /// The anchor's point on the screen in world space, at z 0.
    /// </summary>
    public Vector3 getAnchor(ScreenAnchor anchor)
    {
        Vector3 screenPoint;
        switch (anchor)
        {
            case ScreenAnchor.TopLeft:
                screenPoint = new Vector3(0f, Screen.height, 0f);
                break;
            case ScreenAnchor.CenterLeft:
                screenPoint = new Vector3(0f, Screen.height / 2f, 0f);
                break;
            default:
                screenPoint = new Vector3(Screen.width, Screen.height / 2f, 0f);
                break;
        }
        Vector3 position = Camera.main.ScreenToWorldPoint(screenPoint);
        position.z = 0f;
        return position;
    }
}
