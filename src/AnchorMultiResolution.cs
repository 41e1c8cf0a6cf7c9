using UnityEngine;

public class AnchorMultiResolution : MonoBehaviour
{
    public enum ScreenAnchor
    {
        TopLeft,
        CenterLeft,
        CenterRight
    }

    public Vector3 getAnchor(ScreenAnchor anchor)
    {
        return Vector3.zero;
    }
}
