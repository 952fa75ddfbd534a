/*
 * Sets the shared save/load window's title key to "_save" or "_load" when MainMenu opens it. The
 * load-and-play button is hidden in both cases.
 */
using Lean.Localization;
using UnityEngine;

public class SaveLoad : MonoBehaviour
{
    public LeanLocalizedTextMeshProUGUI tmpSaveLoadMenuTitle;
    public GameObject loadPlayButton;

    public void SetSaveOptions()
    {
        tmpSaveLoadMenuTitle.TranslationName = "_save";
        loadPlayButton.SetActive(false);
        Debug.Log("SetSaveOptions");
    }

    public void SetLoadOptions()
    {
        tmpSaveLoadMenuTitle.TranslationName = "_load";
        loadPlayButton.SetActive(false);
        Debug.Log("SetLoadOptions");
    }
}
