// Stand-in for UnityEngine.EventSystems: no UI is hit-tested, so the pointer is never over a UI object.
namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        public bool IsPointerOverGameObject()
        {
            return false;
        }
    }
}
