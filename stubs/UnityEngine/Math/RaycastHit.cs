// Stand-in for UnityEngine.RaycastHit: the game only passes it as Physics.Raycast's out value.
namespace UnityEngine
{
    public struct RaycastHit
    {
    }
}
