using UnityEngine.EventSystems;

/// <summary>
/// Whether a press is on the UI rather than on the map.
/// </summary>
public static class PointerUtils
{
    public static bool IsPointerOverGameObject()
    {
        return EventSystem.current.IsPointerOverGameObject();
    }
}
