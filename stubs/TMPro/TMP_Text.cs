// Stand-in for TextMesh Pro's TMP_Text (TMPro): a UI graphic that holds its text.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        public string text { get; set; } = "";
    }
}
