/*
 * Drives the scene's UI: Escape-key routing between the main menu and the pause menu, showing or
 * hiding the in-game GUI and backpack panels, the mini journal toggle, and click sounds. Start
 * sets isMainMenu from whether the active scene is named "menu". That flag selects both the Escape
 * behaviour and the click sound source. Awake restores the journal's open state from
 * CPVars.Instance.miniJournal.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;


public class UIManager : MonoBehaviour
{
	public enum State
	{
		InGame,
		Hidden,
	}

	[SerializeField] public CanvasGroup inGameGui, journalPanel, backpackPanel;
	[SerializeField] public Image journalIcon;
	[SerializeField] public Sprite journalOpened, journalClosed;

	private bool isMainMenu = false;
	[SerializeField] public MainMenu mainMenuObject;
	[SerializeField] public GameObject gameGuiObject;
	[SerializeField] public AudioSource mainMenuSoundFX;
	[SerializeField] public MainMenuPanel mainMenuPanel;


	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// In the menu scene, Escape calls CallMenuSet(-1) unless the menu is in its Options
			// state.
			if (isMainMenu)
			{
				// main menu
				if (mainMenuObject.menuState != MainMenu.MainMenuState.Options)
				{
					mainMenuObject.CallMenuSet(-1);
				}
			}
			else
			{
				// game UI
				if (!paused)
				{
					OpenPause();
				}
				else
				{
					// While paused, Escape closes the pause only from the Options state; any other
					// state is handed to CallMenuSet(-1).
					if (mainMenuObject.menuState == MainMenu.MainMenuState.Options)
					{
						ClosePause();
					}
					else
					{
						mainMenuObject.CallMenuSet(-1);
					}
					
				}
			}
		}
	}



	public void SetGuiState(State state)
	{
		switch (state)
		{
			case State.InGame:

				// Alpha, interactable and blocksRaycasts change together so a hidden GUI neither
				// shows nor catches clicks.
				inGameGui.alpha = 1;
				inGameGui.interactable = true;
				inGameGui.blocksRaycasts = true;
				break;

			case State.Hidden:
				inGameGui.alpha = 0;
				inGameGui.interactable = false;
				inGameGui.blocksRaycasts = false;
				break;
		}


	}

	private void Start()
	{
		if (SceneManager.GetActiveScene().name == "menu")
		{
			isMainMenu = true;
		}
		else
		{
			isMainMenu = false;
		}
		mainMenuPanel.isMainMenu = isMainMenu;

		// In the menu scene, the resume button, pause content, menu background and game GUI are
		// turned off before the menu opens.
		if (isMainMenu)
		{
			mainMenuObject.resumeButton.SetActive(false);
			mainMenuObject.pauseContent.SetActive(false);
			mainMenuObject.menuBg.SetActive(false);
			gameGuiObject.SetActive(false);
			mainMenuObject.OpenPauseMenu();
		}
	}
	private void Awake()
	{
		SetJournal(CPVars.Instance.miniJournal);
	}

	/// <summary>
	/// Changed only by OpenPause and ClosePause.
	/// </summary>
	bool paused = false;
	public void OpenPause()
	{
		mainMenuObject.OpenPauseMenu();
		paused = true;
		PlayUIClick();
	}
	public void ClosePause()
	{
		mainMenuObject.ClosePauseMenu();
		paused = false;
	}

	public void OpenMap()
	{
		BootStrap.Instance.mapManager.GoTo(900);
		PlayUIClick();
	}
	public void OpenRelations()
	{
		BootStrap.Instance.mapManager.GoTo(901);
		PlayUIClick();
	}
	public void OpenBackpack()
	{
		// Contents are refreshed before the panel is shown.
		backpackPanel.GetComponent<Backpack>().UpdateBackpack();
		backpackPanel.alpha = 1;
		backpackPanel.interactable = true;
		backpackPanel.blocksRaycasts = true;
		BootStrap.Instance.soundFX.PlaySound("backpack", 0.5f, 1.1f);
	}
	public void CloseBackpack()
	{
		backpackPanel.alpha = 0;
		backpackPanel.interactable = false;
		backpackPanel.blocksRaycasts = false;
		PlayUIClick();
	}
	public void ToggleJournal()
	{
		// Only 0 and 1 toggle; any other stored value leaves the journal unchanged, though the
		// click still plays.
		switch (CPVars.Instance.miniJournal)
		{
			case 0:
				SetJournal(1);
				break;

			case 1:
				SetJournal(0);
				break;
		}
		PlayUIClick();
	}

	public void PlayUIClick()
	{
		// The menu scene plays its own AudioSource and returns.
		if (isMainMenu)
		{
			mainMenuSoundFX.Play();
			return;
		}
		BootStrap.Instance.soundFX.PlaySound("smack", 0.5f, 1.0f);
	}

	private void SetJournal(int switcher)
	{
		switch (switcher)
		{
			case 0:
				journalPanel.alpha = 0;
				journalIcon.sprite = journalClosed;
				break;
			case 1:
				journalPanel.alpha = 1;
				journalIcon.sprite = journalOpened;
				break;
		}
		// The value is stored even when it is neither 0 nor 1.
		CPVars.Instance.miniJournal = switcher;
	}

}
