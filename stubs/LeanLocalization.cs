// Stand-in for Lean Localization (namespace Lean.Localization), written from the game's calls; not
// the maker's code. It translates nothing: the printed screen shows the translation key.
using UnityEngine;

namespace Lean.Localization
{
    public class LeanLocalizedTextMeshProUGUI : MonoBehaviour
    {
        public string TranslationName { get; set; }

        internal override string Shows() => TranslationName == null ? null : "key " + TranslationName;
    }
}
