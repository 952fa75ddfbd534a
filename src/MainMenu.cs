/*
 * Drives the pause and main menu by showing or hiding the modal, save/load and options windows
 * through their CanvasGroups. It tracks the current state in menuState, and it starts new games or
 * quits. Buttons call CallMenuSet with an index. SetMenuState hides all three windows, plays a
 * click and then shows the window for the new state. Outside the "menu" scene, new game and quit
 * ask for confirmation through ModalWindow, which calls back into StartNewGame or SetMenuState;
 * inside that scene they act at once.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public CanvasGroup mainMenuCanvasGroup;
    public TextMeshProUGUI tmpVersionText;

    public CanvasGroup modalWindow;
    public CanvasGroup saveLoadWindow;
    public CanvasGroup optionsWindow;
    public SaveLoad saveLoad;
    
    public GameObject resumeButton;
    public GameObject pauseContent;
    public GameObject menuBg;

    public MainMenuPanel mainMenuPanel;
    public UIManager uiManager;
    
    public enum MainMenuState
    {
        Default,
        NewGame,
        Save,
        SaveOverwrite,
        Load,
        LoadOverwrite,
        Options,
        Quit
    }
    
    public MainMenuState menuState;

    /// <summary>
    /// Setting newGame to 1 makes the loading scene reset CPVars to its defaults before it loads
    /// the game scene.
    /// </summary>
    public void StartNewGame()
    {
        CPVars.Instance.newGame = 1;
        SceneManager.LoadScene("loading");
    }
    
    public void SetMenuState(MainMenuState state)
    {
        // Hiding every window first means at most one of them is visible after the switch.
        DeactivateMenu(modalWindow);
        DeactivateMenu(saveLoadWindow);
        DeactivateMenu(optionsWindow);

        uiManager.PlayUIClick();
        menuState = state;
        switch (state)
        {
            case MainMenuState.Default:
                mainMenuPanel.SetMenuPanel();
                break;
            case MainMenuState.NewGame:
                // Outside the menu scene a confirmation modal appears instead, and its Yes button
                // reaches StartNewGame through ModalWindow.DoModalAction.
                if (SceneManager.GetActiveScene().name != "menu")
                {
                    ActivateMenu(modalWindow);
                    modalWindow.GetComponent<ModalWindow>().SetUpModal("_startnewgame", "_yes", "_no", ModalWindow.Mode.NewGame);
                }
                else
                {
                    StartNewGame();
                }
                break;
            case MainMenuState.Save:
                ActivateMenu(saveLoadWindow);
                saveLoad.SetSaveOptions();
                break;
            // The overwrite states show the modal without calling SetUpModal, so it keeps the text
            // and mode it was last given.
            case MainMenuState.SaveOverwrite:
                ActivateMenu(modalWindow);
                break;
            case MainMenuState.Load:
                ActivateMenu(saveLoadWindow);
                saveLoad.SetLoadOptions();
                break;
            case MainMenuState.LoadOverwrite:
                ActivateMenu(modalWindow);
                break;
            case MainMenuState.Options:
                ActivateMenu(optionsWindow);
                break;
            case MainMenuState.Quit:
                if (SceneManager.GetActiveScene().name != "menu")
                {
                    ActivateMenu(modalWindow);
                    modalWindow.GetComponent<ModalWindow>().SetUpModal("_quitthegame", "_yes", "_no", ModalWindow.Mode.Quit);
                }
                else
                {
                    Debug.Log("Quit the Game");
                    Application.Quit();
                }
                break;
            // Reached only when an int cast to the enum lies outside its eight members.
            default:
                throw new ArgumentOutOfRangeException(nameof(state), state, null);
        }
    }

    /// <summary>
    /// Maps button indices to states: -1 Default, 0 NewGame, 1 Save, 2 SaveOverwrite, 3 Load, 4
    /// LoadOverwrite, 5 Options and 6 Quit. Any other value does nothing.
    /// </summary>
    public void CallMenuSet(int i)
    {
        switch (i)
        {
            case -1:
                SetMenuState(MainMenuState.Default);
                break;
            case 0:
                SetMenuState(MainMenuState.NewGame);
                break;
            case 1:
                SetMenuState(MainMenuState.Save);
                break;
            case 2:
                SetMenuState(MainMenuState.SaveOverwrite);
                break;
            case 3:
                SetMenuState(MainMenuState.Load);
                break;
            case 4:
                SetMenuState(MainMenuState.LoadOverwrite);
                break;
            case 5:
                SetMenuState(MainMenuState.Options);
                break;
            case 6:
                SetMenuState(MainMenuState.Quit);
                break;
        }
    }

    public void OpenPauseMenu()
    {
        ActivateMenu(mainMenuCanvasGroup);
    }

    /// <summary>
    /// Resetting to Default before hiding means the next opening starts with no window left open.
    /// </summary>
    public void ClosePauseMenu()
    {
        SetMenuState(MainMenuState.Default);
        DeactivateMenu(mainMenuCanvasGroup);
    }
    
    /// <summary>
    /// Opens an external support page in the system browser.
    /// </summary>
    public void Support()
    {
        Application.OpenURL("https://www.patreon.com/RalraTec");
    }
    
    void Start()
    {
        // Shows the build version from Application.version in the menu.
        tmpVersionText.text = "Camp Pinewood Remix v." + Application.version + " | made by ralratec";
    }

    /// <summary>
    /// The window's object stays active. Alpha, raycast blocking and interactability change
    /// together, so a hidden window is invisible and ignores clicks.
    /// </summary>
    void ActivateMenu(CanvasGroup cg)
    {
        cg.alpha = 1;
        cg.blocksRaycasts = true;
        cg.interactable = true;
    }
    
    void DeactivateMenu(CanvasGroup cg)
    {
        cg.alpha = 0;
        cg.blocksRaycasts = false;
        cg.interactable = false;
    }
}
