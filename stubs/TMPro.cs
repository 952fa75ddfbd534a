// Stand-in for TextMesh Pro (namespace TMPro), written from the game's calls; not the maker's code.
// Its texts keep what they are given and show it on the printed screen.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text { get; set; } = "";

        internal override string Shows() => string.IsNullOrEmpty(text) ? null : "text \"" + text.Replace("\n", "\\n") + "\"";
    }

    public class TMP_InputField : MonoBehaviour
    {
        public string text { get; set; } = "";

        internal override string Shows() => "input \"" + text + "\"";
    }
}
