/*
 * Confirmation dialog. MainMenu calls SetUpModal with localization keys and a Mode, and the
 * dialog's buttons call DoModalAction with 1 or -1. Confirming starts a new game or quits,
 * depending on the mode. Cancelling returns the menu to its Default state.
 */
using Lean.Localization;
using UnityEngine;

public class ModalWindow : MonoBehaviour
{
    public LeanLocalizedTextMeshProUGUI tmpActionText;
    public LeanLocalizedTextMeshProUGUI tmpYesButtonText;
    public LeanLocalizedTextMeshProUGUI tmpNoButtonText;
    public MainMenu mainMenu;
    public enum Mode
    {
        NewGame,
        Quit,
        SaveOver,
        LoadOver
    }
    public Mode modalMode;
    
    public void SetUpModal(string actionText, string yesText, string noText, Mode mode)
    {
        // Lean Localization resolves each key, such as "_yes", to the text for the current
        // language.
        tmpActionText.TranslationName = actionText;
        tmpYesButtonText.TranslationName = yesText;
        tmpNoButtonText.TranslationName = noText;
        modalMode = mode;
    }

    /// <summary>
    /// Only the NewGame and Quit modes act. SaveOver and LoadOver do nothing on either answer, and
    /// any act value other than 1 or -1 is ignored.
    /// </summary>
    public void DoModalAction(int act) // -1 - cancel, 1 - confirm
    {
        if (act == 1)
        {
            if (modalMode == Mode.NewGame)
            {
                mainMenu.StartNewGame();
            }

            if (modalMode == Mode.Quit)
            {
                Application.Quit();
                Debug.Log("Quit the Game");
            }
        }
        else if (act == -1)
        {
            if (modalMode == Mode.NewGame || modalMode == Mode.Quit)
            { 
                mainMenu.SetMenuState(MainMenu.MainMenuState.Default);
            }
        }
    }
}
