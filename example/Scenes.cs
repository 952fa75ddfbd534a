/*
 * Registers builder delegates for three scenes and four prefab paths with Player, which runs them
 * when a scene loads or Resources.Load asks for a prefab. Each builder creates GameObjects through
 * Child and Add, which parent them and attach one component, then fills the components' public
 * fields and button listeners directly. Panels that start closed go through Hidden, which keeps
 * Player.Show from printing them and Player.Click from reaching their buttons. BuildGame reuses
 * BuildUi and adds the game's top-level managers beside it.
 */
using Lean.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Utage;

/// <summary>
/// Plays the Unity editor's part: builds the scenes and prefabs from the game's own components and
/// wires their fields as the inspector would.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The lambda drops BuildUi's return value so the builder fits the Action that scenes
        // expects.
        Player.scenes["menu"] = () => BuildUi();
        Player.scenes["loading"] = () => Add<Loading>("Loading", null);
        // A scene load destroys every root not kept by DontDestroyOnLoad, so "game" builds the
        // whole UI again rather than keeping the menu's.
        Player.scenes["game"] = BuildGame;
        // Each Resources.Load of one of these paths runs its builder again, giving a fresh object
        // tree. A path with no entry loads as null.
        Player.prefabs["Prefabs/item_panel"] = BuildItemPanel;
        Player.prefabs["MapPrefabs/map_10"] = BuildIntro;
        Player.prefabs["MapPrefabs/map_900"] = BuildMap;
        Player.prefabs["MapPrefabs/map_901"] = BuildRelations;
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        // A null parent makes the object a root; the null-conditional avoids reading transform
        // from a missing parent.
        go.transform.SetParent(parent?.transform);
        return go;
    }

    /// <summary>
    /// Each call makes a new child object named for the component it carries, so every named UI
    /// part is its own GameObject.
    /// </summary>
    static T Add<T>(string name, GameObject parent) where T : Component, new() => Child(name, parent).AddComponent<T>();

    static GameObject ButtonTo(string name, GameObject parent, UnityAction onClick)
    {
        // The same Button is returned through its GameObject so callers can put a text or Image on
        // the clickable object itself.
        Button button = Add<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button.gameObject;
    }

    /// <summary>
    /// Alpha 0 makes Player.Show skip the object and its subtree. blocksRaycasts false makes
    /// Player.Click ignore every object beneath it. It returns the group so the call can sit inside
    /// a field assignment.
    /// </summary>
    static CanvasGroup Hidden(CanvasGroup group)
    {
        group.alpha = 0f;
        group.interactable = false;
        group.blocksRaycasts = false;
        return group;
    }

    /// <summary>
    /// Art set in the inspector: a plain named sprite.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    static SpriteRenderer Layer(string name, GameObject parent, string art = null)
    {
        SpriteRenderer layer = Add<SpriteRenderer>(name, parent);
        // Without art the sprite stays null, and the layer prints nothing until something assigns
        // one.
        layer.sprite = art == null ? null : Art(art);
        return layer;
    }

    /// <summary>
    /// The UI that "menu" and "game" share: the in-game GUI, the backpack and the main menu.
    /// </summary>
    static UIManager BuildUi()
    {
        UIManager ui = Add<UIManager>("UIManager", null);
        ui.inGameGui = Add<CanvasGroup>("GameGui", ui.gameObject);
        // inGameGui and gameGuiObject both refer to the GameGui object, which stays visible from
        // the start.
        GameObject gui = ui.gameGuiObject = ui.inGameGui.gameObject;
        ButtonTo("MapButton", gui, ui.OpenMap);
        ButtonTo("RelationsButton", gui, ui.OpenRelations);
        ButtonTo("BackpackButton", gui, ui.OpenBackpack);
        // The journal button's own Image becomes the icon field. The two sprites are named for its
        // opened and closed states.
        ui.journalIcon = ButtonTo("JournalButton", gui, ui.ToggleJournal).AddComponent<Image>();
        ui.journalOpened = Art("journal_opened");
        ui.journalClosed = Art("journal_closed");
        ui.journalPanel = Add<CanvasGroup>("Journal", gui);
        // Quester sits on the Journal panel object itself, with its text as a child.
        Quester quester = ui.journalPanel.gameObject.AddComponent<Quester>();
        quester.tmpJournal = Add<TextMeshProUGUI>("QuestText", quester.gameObject);

        // Of the UI's panels, the backpack and the main menu's windows start hidden. GameGui and
        // Journal keep alpha 1.
        ui.backpackPanel = Hidden(Add<CanvasGroup>("Backpack", gui));
        Backpack backpack = ui.backpackPanel.gameObject.AddComponent<Backpack>();
        GameObject list = Child("List", backpack.gameObject);
        // The item container and the placeholder are siblings under List, so both can be shown or
        // hidden on their own.
        backpack.container = Child("Items", list).transform;
        TextMeshProUGUI placeholder = Add<TextMeshProUGUI>("Placeholder", list);
        placeholder.text = "Nothing here";
        backpack.placeholder = placeholder.gameObject;
        BPPreview preview = backpack.previewer = Add<BPPreview>("Preview", backpack.gameObject);
        preview.itemIcon = Add<Image>("BPIcon", preview.gameObject);
        preview.tmpTitle = Add<TextMeshProUGUI>("BPTitle", preview.gameObject);
        preview.tmpDescription = Add<TextMeshProUGUI>("BPDescription", preview.gameObject);
        preview.useButton = ButtonTo("UseButton", preview.gameObject, preview.Consume);
        // The use button's label sits on the button object, so clicking "UseButton" calls
        // preview.Consume.
        preview.tmpButtonText = preview.useButton.AddComponent<TextMeshProUGUI>();
        preview.nullImg = Art("empty");
        preview.uiManager = ui;
        ButtonTo("CloseBackpack", backpack.gameObject, ui.CloseBackpack);

        MainMenu menu = ui.mainMenuObject = Add<MainMenu>("MainMenu", ui.gameObject);
        GameObject menuObject = menu.gameObject;
        // The main menu's own CanvasGroup starts hidden, so its buttons cannot be clicked until
        // its alpha and raycast blocking are raised again.
        menu.mainMenuCanvasGroup = Hidden(menuObject.AddComponent<CanvasGroup>());
        ui.mainMenuPanel = menu.mainMenuPanel = menuObject.AddComponent<MainMenuPanel>();
        ui.mainMenuSoundFX = menuObject.AddComponent<AudioSource>();
        ui.mainMenuSoundFX.clip = Resources.Load<AudioClip>("Sounds/smack");
        menu.uiManager = ui;
        Image menuBg = Add<Image>("MenuBg", menuObject);
        menuBg.sprite = Art("menu_bg");
        menu.menuBg = menuBg.gameObject;
        TextMeshProUGUI pauseContent = Add<TextMeshProUGUI>("PauseContent", menuObject);
        pauseContent.text = "Paused";
        menu.pauseContent = pauseContent.gameObject;
        menu.tmpVersionText = Add<TextMeshProUGUI>("VersionText", menuObject);
        menu.resumeButton = ButtonTo("ResumeButton", menuObject, ui.ClosePause);
        // Each button passes its own number to MainMenu.CallMenuSet unchanged, and both back
        // buttons pass -1.
        ButtonTo("NewGameButton", menuObject, () => menu.CallMenuSet(0));
        ButtonTo("SaveButton", menuObject, () => menu.CallMenuSet(1));
        ButtonTo("LoadButton", menuObject, () => menu.CallMenuSet(3));
        ButtonTo("OptionsButton", menuObject, () => menu.CallMenuSet(5));
        ButtonTo("QuitButton", menuObject, () => menu.CallMenuSet(6));
        ButtonTo("SupportButton", menuObject, menu.Support);

        menu.modalWindow = Hidden(Add<CanvasGroup>("ModalWindow", menuObject));
        ModalWindow modal = menu.modalWindow.gameObject.AddComponent<ModalWindow>();
        modal.mainMenu = menu;
        modal.tmpActionText = Add<LeanLocalizedTextMeshProUGUI>("ActionText", modal.gameObject);
        // Yes passes 1 and No passes -1 to DoModalAction, and each button carries its own
        // localized label.
        modal.tmpYesButtonText = ButtonTo("YesButton", modal.gameObject, () => modal.DoModalAction(1)).AddComponent<LeanLocalizedTextMeshProUGUI>();
        modal.tmpNoButtonText = ButtonTo("NoButton", modal.gameObject, () => modal.DoModalAction(-1)).AddComponent<LeanLocalizedTextMeshProUGUI>();

        menu.saveLoadWindow = Hidden(Add<CanvasGroup>("SaveLoadWindow", menuObject));
        GameObject saveLoadWindow = menu.saveLoadWindow.gameObject;
        menu.saveLoad = Add<SaveLoad>("SaveLoad", saveLoadWindow);
        menu.saveLoad.tmpSaveLoadMenuTitle = Add<LeanLocalizedTextMeshProUGUI>("SaveLoadTitle", saveLoadWindow);
        // The load-and-play button gets an empty listener here.
        menu.saveLoad.loadPlayButton = ButtonTo("LoadPlayButton", saveLoadWindow, () => { });
        ButtonTo("SaveLoadBackButton", saveLoadWindow, () => menu.CallMenuSet(-1));

        menu.optionsWindow = Hidden(Add<CanvasGroup>("OptionsWindow", menuObject));
        // Options is added with none of its fields assigned.
        menu.optionsWindow.gameObject.AddComponent<Options>();
        ButtonTo("OptionsBackButton", menu.optionsWindow.gameObject, () => menu.CallMenuSet(-1));
        return ui;
    }

    static void BuildGame()
    {
        BuildUi();
        // BootStrap, CPLocalVars, MapManager, SoundFX, AdvEngine and Demo are each root objects of
        // the "game" scene, beside the UIManager root.
        Add<BootStrap>("BootStrap", null);
        Add<CPLocalVars>("CPLocalVars", null);
        Add<MapManager>("MapManager", null);
        Add<SoundFX>("SoundFX", null).gameObject.AddComponent<AudioSource>();
        // The AdvEngine object also carries BootCustomProjectSetting, given a new
        // CustomProjectSetting.
        Add<AdvEngine>("AdvEngine", null).gameObject.AddComponent<BootCustomProjectSetting>().CustomProjectSetting = new CustomProjectSetting();
        Add<is_demo>("Demo", null);
    }

    static GameObject BuildItemPanel()
    {
        BPItem item = Add<BPItem>("item_panel", null);
        GameObject panel = item.gameObject;
        // The whole panel is the clickable part, and a click calls the item's CallPreview.
        panel.AddComponent<Button>().onClick.AddListener(item.CallPreview);
        item.itemIcon = Add<Image>("Icon", panel);
        item.tmpTitle = Add<TextMeshProUGUI>("Title", panel);
        item.amountBg = Child("AmountBg", panel);
        item.tmpAmount = Add<TextMeshProUGUI>("Amount", item.amountBg);
        return panel;
    }

    /// <summary>
    /// The intro: name entry, background layers, fade, and the places' nav buttons.
    /// </summary>
    static GameObject BuildIntro()
    {
        // Created while Player is building, so it joins no scene until Instantiate places it and
        // wakes its components.
        GameObject map = new GameObject("map_10");
        map.AddComponent<MapUiState>();
        is_intro intro = map.AddComponent<is_intro>();
        intro.sky = Layer("Sky", map, "sky");
        intro.srClouds = Layer("Clouds", map, "clouds");
        // Back, Mid and Bg start with no sprite, unlike Sky, Clouds, SwampWindow and Fade.
        intro.srBack = Layer("Back", map);
        intro.srMid = Layer("Mid", map);
        intro.sr = Layer("Bg", map);
        intro.swampWindow = Layer("SwampWindow", map, "swamp_window");
        intro.fxIntro = Layer("Fade", map, "black");
        intro.emptySprite = Art("empty");
        intro.input = Add<TMP_InputField>("NameInput", map);
        intro.playButton = ButtonTo("PlayButton", map, intro.StartIntro);
        TextMeshProUGUI backText = Add<TextMeshProUGUI>("BackText", map);
        backText.text = "What is your name?";
        intro.backText = backText.gameObject;
        // Only ToSwamp hides on interact and names a jump scenario, "swamp". The other two pass an
        // empty scenario.
        intro.fakeNavButtons = new[]
        {
            Place("ToHealth", map, "outside/health", false, ""),
            Place("ToSwamp", map, "inside/swamp_inside", true, "swamp"),
            Place("ToHome", map, "inside/phome_inside", false, ""),
        };
        // The muffin is an item object that hides when interacted with.
        InteractObject muffin = Add<InteractObject>("Muffin", map);
        muffin.objectType = InteractObject.ObjectType.Item;
        muffin.hideOnInteract = true;
        return map;
    }

    static GameObject Place(string name, GameObject map, string place, bool hide, string scenario)
    {
        FakeInteractObject fake = Add<FakeInteractObject>(name, map);
        fake.goToFakeMap = place;
        fake.hideOnInteract = hide;
        fake.JumpScenario = scenario;
        return fake.gameObject;
    }

    static InteractObject GoTo(string name, GameObject map, int target)
    {
        // Map-type objects carry a goTo number. IntroIcon uses 10, the same number as in
        // "MapPrefabs/map_10", and each Close uses -1.
        InteractObject icon = Add<InteractObject>(name, map);
        icon.objectType = InteractObject.ObjectType.Map;
        icon.goTo = target;
        return icon;
    }

    static GameObject BuildMap()
    {
        GameObject map = new GameObject("map_900");
        // Both the map and relations screens set hideGui; the intro's MapUiState keeps its
        // default.
        map.AddComponent<MapUiState>().hideGui = true;
        // A scale other than one is printed by Show, so this root appears as "map_900 scale (0.9,
        // 0.9, 0.9)".
        map.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        map.AddComponent<MapScaleUp>().bg = Layer("MapBg", map, "map_bg");
        MapIcon icon = GoTo("IntroIcon", map, 10).gameObject.AddComponent<MapIcon>();
        icon.hoverSound = icon.gameObject.AddComponent<AudioSource>();
        GoTo("Close", map, -1);
        return map;
    }

    static GameObject BuildRelations()
    {
        GameObject map = new GameObject("map_901");
        map.AddComponent<MapUiState>().hideGui = true;
        GoTo("Close", map, -1);
        return map;
    }
}
