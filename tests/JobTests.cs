/*
 * Each test drives the game through typed commands with the base class's Do and then reads back
 * the printed screen, the active scene or the static game variables. Since every class derives
 * from GameTest, each test starts on "menu" and quits afterwards, and tests run one at a time
 * because the state they check is static. Most tests first call NewGame, which clicks
 * NewGameButton and waits 2.1 seconds so the game scene is loaded. Line returns null when an
 * object is not shown, so Assert.Null checks that something is hidden.
 */
using Xunit;
using UnityEngine;

public class MainMenuTests : GameTest
{
    [Fact]
    public void WindowsOpenOneAtATimeAndEscapeStepsBackButNotFromOptions()
    {
        // The spaces around the version text mean it must appear as a separate word in the printed
        // line.
        Assert.Contains(" v.1.0 ", Line("VersionText"));
        Do("click SaveButton");
        // Save and Load open the same window, and only the title's key changes between _save and
        // _load.
        Assert.Equal("SaveLoadTitle key _save", Line("SaveLoadTitle"));
        Do("click LoadButton");
        Assert.Equal("SaveLoadTitle key _load", Line("SaveLoadTitle"));
        Do("click OptionsButton");
        // Opening Options hides the save/load window, so only one window is shown at a time.
        Assert.Null(Line("SaveLoadWindow"));
        // At the main menu, Escape does not close the options window; the next check expects it
        // still shown.
        Do("key Escape");
        Assert.NotNull(Line("OptionsWindow"));
        // Escape does close the save/load window and leaves the menu buttons shown.
        Do("click OptionsBackButton", "click SaveButton", "key Escape");
        Assert.Null(Line("SaveLoadWindow"));
        Assert.NotNull(Line("NewGameButton"));
    }

    [Fact]
    public void SupportOpensTheAddressAndQuitQuitsAtOnce()
    {
        // Only the start of the printed open message is checked, not the full address.
        Assert.Contains("Open URL: https://", Do("click SupportButton"));
        Do("click QuitButton");
        // Quit takes effect at once here, with no confirmation, unlike the pause menu's Quit.
        Assert.True(Player.quit);
    }
}

public class NewGameTests : GameTest
{
    [Fact]
    public void NewGameLoadsForTwoSecondsThenTheIntroMapWithDefaults()
    {
        // The muffin count is raised first so that the later check of 1 shows a new game resets
        // it.
        CPVars.Instance.item_muffin = 5;
        // After 1.5 seconds the game is still loading, and after 0.6 more (2.1 in all) it is in
        // "game", so the load takes more than 1.5 and at most 2.1 seconds.
        Do("click NewGameButton", "wait 1.5");
        Assert.Equal("loading", Scene());
        Assert.Contains("Utage: p_name = Jack", Do("wait 0.6"));
        Assert.Equal("game", Scene());
        Assert.Equal(10, CPVars.Instance.map);
        Assert.Equal(1, CPVars.Instance.item_muffin);
        // The map manager's first child is the current map object, named "map_" plus the map
        // number.
        Assert.Equal("map_10", Find<MapManager>().transform.GetChild(0).name);
        Assert.Equal(1f, Find<UIManager>().inGameGui.alpha);
    }
}

public class IntroTests : GameTest
{
    [Fact]
    public void TypedNameIsKeptAndTheIntroStarts()
    {
        NewGame();
        // Do returns the output of both commands together, so the log lines from Play are checked
        // below.
        string output = Do("type NameInput Bob", "click PlayButton");
        Assert.Null(Line("NameInput"));
        Assert.Equal("Bob", CPVars.Instance.p_name);
        Assert.Contains("Utage: p_name = Bob", output);
        Assert.Contains("Utage: jump to intro", output);
    }

    [Fact]
    public void EmptyNameBecomesJack()
    {
        NewGame();
        // Clicking Play without typing a name leaves it empty, and it becomes Jack.
        Do("click PlayButton");
        Assert.Equal("Jack", CPVars.Instance.p_name);
    }
}

public class IntroPlaceTests : GameTest
{
    [Fact]
    public void PlacesSetTheirLayersHideAndJump()
    {
        NewGame();
        string output = Do("click ToSwamp");
        Assert.Equal("Bg sprite swamp_inside", Line("Bg"));
        Assert.Equal("SwampWindow sprite swamp_window", Line("SwampWindow"));
        // Clouds is printed with no sprite after the swamp jump, while the health place later
        // gives it the clouds sprite.
        Assert.Equal("Clouds", Line("Clouds"));
        Assert.Null(Line("ToSwamp"));
        Assert.Contains("Utage: jump to swamp", output);
        output = Do("click ToHealth");
        Assert.Equal("Back sprite health2_office2", Line("Back"));
        Assert.Equal("Clouds sprite clouds", Line("Clouds"));
        // The health place changes layers without jumping to a scenario label.
        Assert.DoesNotContain("jump", output);
    }

    [Fact]
    public void FadeRunsFromBlackToClear()
    {
        NewGame();
        Do("click ToHome");
        Assert.Equal("Fade sprite black colour (0, 0, 0, 0.8)", Line("Fade"));
        Do("wait 0.5");
        // After half a second the fade's alpha has reached zero, so the fade finishes within 0.5
        // seconds.
        Assert.True(Find<is_intro>().fxIntro.color.a <= 0f);
    }

    [Fact]
    public void SetFakeNavShowsOneNavButtonAlone()
    {
        NewGame();
        // SetFakeNav 1 leaves only ToSwamp of the three nav buttons shown.
        Do("send map_10 SetFakeNav 1");
        Assert.Null(Line("ToHealth"));
        Assert.NotNull(Line("ToSwamp"));
        Assert.Null(Line("ToHome"));
    }
}

public class MapTests : GameTest
{
    [Fact]
    public void MapShowsWithTheGuiHiddenAndItsIconsGoToTheirMaps()
    {
        NewGame();
        Do("click MapButton", "wait 0.3");
        Assert.Equal("map_900 scale (0.98, 0.98, 0.98)", Line("map_900"));
        Assert.Null(Line("map_10"));
        Assert.Null(Line("GameGui"));
        // While map 900 is shown, currentMap still holds 10, the place the player came from.
        Assert.Equal(10, Find<CPLocalVars>().currentMap);
        Do("click IntroIcon");
        Assert.NotNull(Line("map_10"));
        Do("click RelationsButton");
        Assert.NotNull(Line("map_901"));
        Do("click Close", "click Muffin");
        Assert.NotNull(Line("map_10"));
        Assert.Null(Line("Muffin"));
    }

    [Fact]
    public void MapIsBlueAtDaytimeThree()
    {
        NewGame();
        // Daytime is set before the map opens so the background is tinted when it is shown.
        Do("send VariablesSingleton SetVar daytime 3", "click MapButton");
        Assert.Equal("MapBg sprite map_bg colour (0.27, 0.4, 1, 1)", Line("MapBg"));
    }
}

public class BackpackTests : GameTest
{
    [Fact]
    public void BackpackOpensWithItsSoundPreviewsAndUsesAnItem()
    {
        NewGame();
        Assert.Contains("SoundFX plays backpack at volume 0.5 pitch 1.1", Do("click BackpackButton"));
        Assert.Equal("Icon sprite Muffin", Line("Icon"));
        // With a single muffin, neither the amount badge nor the empty placeholder is shown.
        Assert.Null(Line("AmountBg"));
        Assert.Null(Line("Placeholder"));
        // Each backpack item is a cloned panel, hence the "(Clone)" suffix in its name.
        Do("click item_panel(Clone)");
        Assert.Equal("BPTitle text \"Muffin\"", Line("BPTitle"));
        // Using an item jumps to "item_" plus the item's name and closes the backpack.
        Assert.Contains("Utage: jump to item_Muffin", Do("click UseButton"));
        Assert.Null(Line("Backpack"));
    }

    [Fact]
    public void AmountBadgeShowsFromTwoUp()
    {
        NewGame();
        Do("send VariablesSingleton SetVar item_muffin 2", "click BackpackButton");
        Assert.Equal("Amount text \"2\"", Line("Amount"));
    }

    [Fact]
    public void CloseBackpackClosesAndReopeningEmptyShowsThePlaceholder()
    {
        NewGame();
        Do("click BackpackButton", "click CloseBackpack");
        Assert.Null(Line("Backpack"));
        // With zero muffins no item panel is cloned and the placeholder shows instead.
        Do("send VariablesSingleton SetVar item_muffin 0", "click BackpackButton");
        Assert.Null(Line("item_panel(Clone)"));
        Assert.NotNull(Line("Placeholder"));
    }
}

public class JournalTests : GameTest
{
    [Fact]
    public void JournalButtonTogglesThePanelAndItsIcon()
    {
        NewGame();
        Do("click JournalButton");
        // The journal is shown in a new game, so the first click hides it and sets miniJournal to
        // 0.
        Assert.Null(Line("Journal"));
        Assert.Equal("JournalButton sprite journal_closed", Line("JournalButton"));
        Assert.Equal(0, CPVars.Instance.miniJournal);
        Do("click JournalButton");
        Assert.NotNull(Line("Journal"));
        Assert.Equal(1, CPVars.Instance.miniJournal);
    }

    [Fact]
    public void JournalTextFollowsQuestVarsAndMapChanges()
    {
        NewGame();
        Do("send Journal SetQuestVar item_muffin 2");
        // The doubled backslash means the printed line shows the text's newline escaped as a
        // backslash and n.
        Assert.Equal("QuestText text \"Talk to someone yo\\n\"", Line("QuestText"));
        Do("send VariablesSingleton SetVar item_muffin 1", "click MapButton");
        // Setting the quest variable back to 1 and changing map empties the journal text.
        Assert.Equal("", Find<Quester>().tmpJournal.text);
    }
}

public class PauseMenuTests : GameTest
{
    [Fact]
    public void EscapeOpensThePauseMenuAndResumeOrEscapeFromOptionsClosesIt()
    {
        NewGame();
        Do("key Escape");
        Assert.NotNull(Line("ResumeButton"));
        Do("click ResumeButton");
        Assert.Null(Line("MainMenu"));
        // Escape from Options inside the pause menu closes the whole menu, unlike Escape in the
        // main menu scene.
        Do("key Escape", "click OptionsButton", "key Escape");
        Assert.Null(Line("MainMenu"));
    }

    [Fact]
    public void NewGameAndQuitAskFirstInTheModal()
    {
        NewGame();
        Do("key Escape", "click NewGameButton");
        Assert.Equal("ActionText key _startnewgame", Line("ActionText"));
        Assert.Equal("YesButton key _yes", Line("YesButton"));
        Assert.Equal("NoButton key _no", Line("NoButton"));
        Do("click NoButton");
        // No closes only the modal and leaves the pause menu open.
        Assert.Null(Line("ModalWindow"));
        Assert.NotNull(Line("ResumeButton"));
        Do("click QuitButton");
        Assert.Equal("ActionText key _quitthegame", Line("ActionText"));
        Do("click YesButton");
        Assert.True(Player.quit);
    }

    [Fact]
    public void YesToNewGameStartsAgainOnTheIntroMapWithDefaults()
    {
        NewGame();
        Do("send VariablesSingleton SetVar item_muffin 3", "key Escape", "click NewGameButton", "click YesButton");
        Assert.Equal("loading", Scene());
        Do("wait 2.1");
        Assert.Equal("game", Scene());
        // The muffin count set to 3 is back to 1 after confirming a new game.
        Assert.Equal(1, CPVars.Instance.item_muffin);
        Assert.Equal("map_10", Find<MapManager>().transform.GetChild(0).name);
    }
}

public class ScenarioCallTests : GameTest
{
    [Fact]
    public void SetVarAndGetVarGoByFieldName()
    {
        Assert.Contains("Variable daytime set to 2", Do("send VariablesSingleton SetVar daytime 2"));
        Assert.Equal("2", Do("send VariablesSingleton GetVar daytime").Trim());
        string output = Do("send VariablesSingleton GetVar nothing");
        // A name with no matching field prints a warning, and GetVar's printed result is null.
        Assert.Contains("Warning: Variable nothing not found!", output);
        Assert.EndsWith("null", output.Trim());
    }

    [Fact]
    public void ScenarioCallsReachTheMapsScenesAndGame()
    {
        NewGame();
        Do("send MapManager GoTo 901");
        Assert.NotNull(Line("map_901"));
        // Once UtageStarted is sent, the game GUI is hidden and clicking Muffin leaves it shown.
        Do("send MapManager GoTo 10", "send MapManager UtageStarted true", "click Muffin");
        Assert.Null(Line("GameGui"));
        Assert.NotNull(Line("Muffin"));
        Do("send map_10 SetSceneBg outside/gcabs");
        // SetSceneBg takes a path, and after this call the Back layer shows sprite gcabs2.
        Assert.Equal("Back sprite gcabs2", Line("Back"));
        Do("send Demo QuitGame");
        Assert.True(Player.quit);
    }
}

public class SoundTests : GameTest
{
    [Fact]
    public void PlaySoundPlaysTheNamedClipAtItsVolumeAndPitch()
    {
        NewGame();
        // PlaySound's arguments are the clip name, volume and pitch, echoed in the printed line.
        Assert.Contains("SoundFX plays Message at volume 0.3 pitch 1.2", Do("send SoundFX PlaySound Message 0.3 1.2"));
    }

    [Fact]
    public void MenuClickPlaysTheMenusOwnSource()
    {
        // Menu clicks play on the MainMenu object's own source, not on SoundFX.
        Assert.Contains("MainMenu plays smack at volume 1 pitch 1", Do("click SaveButton"));
    }
}
