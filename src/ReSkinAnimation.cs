using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif


public class ReSkinAnimation : MonoBehaviour
{
    public string spriteSheetName;

     
    private void LateUpdate()
    {
        var list = Resources.LoadAll<Sprite>(spriteSheetName);
        foreach (var spriteRenderer in GetComponentsInChildren<SpriteRenderer>())
        {
            var spriteName = spriteRenderer.sprite.name;
            var sprite = System.Array.Find(list, item => item.name == spriteName);
            if (sprite) spriteRenderer.sprite = sprite;
        }
    }
}
