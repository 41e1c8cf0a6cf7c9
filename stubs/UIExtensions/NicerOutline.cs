// Stand-in for Unity UI Extensions (UnityEngine.UI.Extensions): NicerOutline, a text effect with no behaviour here.
namespace UnityEngine.UI.Extensions
{
    public class NicerOutline : MonoBehaviour
    {
    }
}
