/*
 * Registers three scene builders with the engine and supplies the helpers every builder uses, then
 * builds the Loading and MainMenu scenes and the settings panel shared by the menu and gameplay.
 * Builders create objects with Obj or UI, parent them through Place, and wire Button, Toggle or
 * event listeners straight to component methods, so a scene's behaviour lies in which listeners
 * are attached and in what order. Panels change through Open closures: a button often runs its
 * handler, hides its own panel and shows the next. The partial class continues in
 * GamePlayScene.cs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code as the editor would hold them: objects, child paths, fields, and
/// buttons wired to the scripts' methods. Sprites, clips and the shader are blank placeholders.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// The gameplay builder is registered under "GamePlayNew", so loading that scene name runs
    /// GamePlay.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Loading", Loading);
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("GamePlayNew", GamePlay);
    }

    // ---- helpers ----
    static GameObject Obj(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        return Place(go, parent, active);
    }

    /// <summary>
    /// UI creates the object with a RectTransform for canvas layout, while Obj gives a plain
    /// Transform.
    /// </summary>
    static GameObject UI(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        return Place(go, parent, active);
    }

    static GameObject Place(GameObject go, Transform parent, bool active)
    {
        // Parenting comes before SetActive; a null parent leaves the object at the scene root.
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, Transform parent, string text = "", bool active = true)
    {
        var label = UI(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Btn(string name, Transform parent, params UnityAction[] onClick)
    {
        // Each button gets an Image, then the Button. Listeners are added in argument order and
        // run in that order, so Play runs OnBtnPlay, then hides the menu, then shows the mode
        // panel.
        var go = UI(name, parent);
        go.AddComponent<Image>();
        var button = go.AddComponent<Button>();
        foreach (var call in onClick) button.onClick.AddListener(call);
        return button;
    }

    static Toggle Switch(string name, Transform parent, UnityAction<bool> onValueChanged)
    {
        var toggle = UI(name, parent).AddComponent<Toggle>();
        toggle.onValueChanged.AddListener(onValueChanged);
        return toggle;
    }

    static UnityAction Open(GameObject panel, bool active = true)
    {
        // The closure captures the panel and the flag and does nothing until invoked; Open(x,
        // false) hides x.
        return () => panel.SetActive(active);
    }

    static T Asset<T>(string name) where T : Object, new()
    {
        // Only the name is set, and Show prints sprite names from it.
        return new T { name = name };
    }

    static AudioSource Source(string name, Transform parent)
    {
        return Obj(name, parent).AddComponent<AudioSource>();
    }

    // ---- scene 0 ----
    static void Loading()
    {
        // The EventManager object also carries the Analytics_Handler, which passes each code
        // raised on m_MyEvents to Analytic_Type as text.
        var hub = Obj("EventManager", null);
        hub.AddComponent<EventManager>();
        var analytics = hub.AddComponent<Analytics_Handler>();
        analytics.m_MyEvents.AddListener(code => analytics.Analytic_Type(code.ToString()));

        var sound = Obj("SoundManager", null).AddComponent<SoundManager>();
        sound.musicSource = Source("MusicSource", sound.transform);
        sound.soundSource = Source("SoundSource", sound.transform);
        sound.levelEndSound = Source("LevelEndSound", sound.transform);
        sound.btnClickSound = Asset<AudioClip>("ButtonClick");

        Obj("RewardedVideo", null).AddComponent<RewardedVideo>();

        // All three ad components share this one object.
        var channel = Obj("AndroidCallUnity", null);
        channel.AddComponent<AdsPlugin>();
        channel.AddComponent<Ads_Analytics>();
        channel.AddComponent<YAdsController>();

        Obj("GoogleMobileAds", null).AddComponent<GoogleMobileAdsDemoScript>();
        Obj("Permissions", null).AddComponent<AndroidPermissionsUsage>();
        var canvas = UI("Canvas", null);
        canvas.AddComponent<LoadingScreen>();
        Label("LoadingText", canvas.transform, "Loading...");
    }

    // ---- scene 1 ----
    static void MainMenu()
    {
        var camera = Obj("Main Camera", null);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        Obj("AnalyticsManager", null).AddComponent<mAnalyticsManager>();
        var canvas = UI("Canvas", null).transform;
        var tutorial = canvas.gameObject.AddComponent<MenuTutorial>();
        var menu = UI("MainMenu", canvas).AddComponent<MainMenuController>();
        var exitPanel = UI("ExitPanel", canvas, false);
        var notAvailable = UI("VideoNotAvailablePanel", canvas, false);
        var selection = UI("SelectionScreen", canvas).transform;
        var modePanel = UI("ModeSelection", selection, false);
        var missionPanel = UI("MissionSelection", selection, false);
        var levelPanel = UI("LevelSelection", selection, false);
        var settings = Settings(selection, "GameSettings", "Unlockallanimations", false);

        // Main menu
        menu.mainPanel = menu.gameObject;
        menu.exitPanel = exitPanel;
        menu.videoNotAvailablePanel = notAvailable;
        menu.settingsPanel = settings.gameObject;
        menu.levelSelectionPanel = levelPanel;
        menu.bgMusic = Asset<AudioClip>("MenuMusic");
        // Each of these five buttons calls OnBtnMoreApps.
        foreach (string hidden in new[] { "MoreApps", "Restore", "Achievement", "LeaderBoard", "PrivacyPolicy" })
            Btn(hidden, menu.transform, menu.OnBtnMoreApps);
        menu.removeAdsBtn = Btn("RemoveAds", menu.transform).gameObject;
        // The anchored position is set on Play only; the other menu buttons keep their defaults.
        var play = Btn("Play", menu.transform, menu.OnBtnPlay, Open(menu.gameObject, false), Open(modePanel));
        play.GetComponent<RectTransform>().anchoredPosition = new Vector2(-200, 0);
        Btn("Settings", menu.transform, menu.OnBtnSettings);
        Btn("Exit", menu.transform, menu.OnBtnExit);
        menu.medalText = Label("Medals", menu.transform, "0");
        menu.watchVideoPanel = UI("WatchVideoPanel", menu.transform);
        Btn("WatchVideo", menu.watchVideoPanel.transform, menu.OnBtnWatchVideo);
        menu.characterSelectionPanel = UI("CharacterSelection", canvas, false);
        menu.fadeScreen = UI("FadeScreen", canvas, false);
        Label("Text", exitPanel.transform, "Do you want to exit?");
        Btn("Yes", exitPanel.transform, menu.OnBtnYes);
        Btn("No", exitPanel.transform, menu.OnBtnNo);
        Label("Text", notAvailable.transform, "Video not available");
        Btn("Cancel", notAvailable.transform, menu.onBtnCancel);

        // Mode selection
        var mode = modePanel.AddComponent<ModeSelection>();
        mode.medalsText = Label("Medals", modePanel.transform);
        mode.scoreText = Label("Score", modePanel.transform);
        mode.rankText = Label("Rank", modePanel.transform);
        mode.loading = Label("Loading", selection, "Loading...", false).gameObject;
        Btn("Campaign", modePanel.transform, mode.OnBtnCampaign);
        Btn("Challenge", modePanel.transform, mode.OnBtnChallange);
        // Select runs the mode handler and the tutorial step, then swaps the mode panel for the
        // mission panel.
        Btn("Select", modePanel.transform, mode.OnBtnSelect, tutorial.OnBtnModeSelect, Open(modePanel, false), Open(missionPanel));
        Btn("Back", modePanel.transform, mode.OnBtnBack, Open(modePanel, false), Open(menu.gameObject));
        var unlockGame = new List<GameObject> { Btn("UnLockFullGame", modePanel.transform).gameObject };

        // Area selection
        var missions = missionPanel.AddComponent<MissionSelection>();
        var levelSelection = levelPanel.AddComponent<LevelSelection>();
        var areas = new[] { "Forest", "Desert", "Snow" };
        // Buttons pair with handlers by index: Forest with OnBtnForest, Desert with OnBtnDesert,
        // and Snow with OnBtnSnow.
        UnityAction[] areaChoice = { missions.OnBtnForest, missions.OnBtnDesert, missions.OnBtnSnow };
        missions.selectedSprite = new Transform[3];
        missions.missions = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            var area = Btn(areas[i], missionPanel.transform, areaChoice[i]).transform;
            // Only Forest's Selected marker starts active.
            missions.selectedSprite[i] = UI("Selected", area, i == 0).transform;
        }
        // Find looks up the buttons made in the loop above by name, so the loop must run first and
        // the names must stay Forest, Desert and Snow.
        missions.desertLock = UI("Lock", missionPanel.transform.Find("Desert")).gameObject;
        missions.snowLock = UI("Lock", missionPanel.transform.Find("Snow")).gameObject;
        tutorial.areaSelectionIndicator = UI("AreaIndicator", missionPanel.transform.Find("Forest")).AddComponent<Animator>();
        tutorial.areaSelectionIndicator.enabled = false;
        tutorial.areaSelectionText = Label("AreaTutorial", missionPanel.transform, "Choose an area", false).gameObject;
        missions.areaText = Label("Area", missionPanel.transform, "AREA: FOREST");
        missions.requiredMedalsText = Label("Text", UI("RequiredMedals", missionPanel.transform, false).transform);
        missions.medalsText = Label("Medals", missionPanel.transform, "0");
        missions.selectButton = Btn("Select", missionPanel.transform, missions.BtnClickSound, tutorial.OnBtnAreaSelect, Open(missionPanel, false), Open(levelPanel));
        Btn("Back", missionPanel.transform, missions.BtnClickSound, Open(missionPanel, false), Open(modePanel));
        unlockGame.Add(Btn("UnLockFullGame (1)", missionPanel.transform).gameObject);

        // Level selection
        var levels = levelSelection;
        levels.levels = new Transform[15];
        // Minutes come from integer division and seconds from the remainder of 10·i. Index 0 gives
        // "2:00", index 5 (170 s) gives "2:50" and index 6 (180 s) gives "3:00"; these agree with
        // the gameplay levelsTime because 120 is a whole number of minutes.
        levels.levelTime = Enumerable.Range(0, 15).Select(i => (120 + 10 * i) / 60 + ":" + (10 * i % 60).ToString("00")).ToArray();
        levels.bgMusic = menu.bgMusic;
        levels.highlight = UI("Highlight", levelPanel.transform).AddComponent<Image>();
        levels.loading = mode.loading;
        levels.LevelUnlockRWPanel = UI("LevelUnlockRWPanel", levelPanel.transform, false);
        levels.NA_Panel = UI("NA_Panel", levelPanel.transform, false);
        levels.videoNotAvailablePanel = levels.NA_Panel;
        Btn("Ok", levels.NA_Panel.transform, levels.OnBtnOk);
        levels.otherPanels = Label("Info", levelPanel.transform, "Choose a level").gameObject;
        levels.levelDetails = UI("LevelDetails", levelPanel.transform, false);
        levels.levelNoText = Label("LevelNo", levels.levelDetails.transform);
        levels.levelTimeText = Label("LevelTime", levels.levelDetails.transform);
        levels.levelAreaText = Label("LevelArea", levels.levelDetails.transform);
        levels.medalsText = Label("Medals", levelPanel.transform, "0");
        levels.selectButton = Btn("Select", levelPanel.transform, levels.OnBtnSelect, tutorial.TutorialDone);
        levels.selectButton.interactable = false;
        Btn("Back", levelPanel.transform, levels.OnBtnBack, Open(missionPanel));
        UI("Panel", levelPanel.transform);
        unlockGame.Add(Btn("UnLockFullGame (2)", levelPanel.transform).gameObject);
        // Each area gets a level panel named after it, with only Forest active. It holds five
        // buttons numbered i·5+1 to i·5+5, so Desert has 6 to 10 and Snow 11 to 15, and
        // levels.levels[n−1] is level n.
        var areaLocks = areas.Select((area, i) =>
        {
            var panel = UI(area, levelPanel.transform, i == 0);
            missions.missions[i] = panel.transform;
            Btn(i == 0 ? "UnlockAllLevel" : "UnlockAllLevels", panel.transform);
            var lokd = new List<GameObject>();
            var buttons = new List<Button>();
            for (int n = i * 5 + 1; n <= i * 5 + 5; n++)
            {
                // The copy gives each closure its own number; the for loop's n is one shared
                // variable, so capturing it would make every button select 16.
                int level = n;
                var button = Btn("Level " + n, panel.transform, () => levels.SelectLevel(level));
                // Level buttons start non-interactable with a disabled animator, and each carries
                // a child Lock button that calls Level_WV.
                button.interactable = false;
                button.gameObject.AddComponent<Animator>().enabled = false;
                levels.levels[n - 1] = button.transform;
                buttons.Add(button);
                lokd.Add(Btn("Lock", button.transform, levels.Level_WV).gameObject);
            }
            return (panel, lokd, buttons);
        }).ToList();
        // Each area panel gets its own lock checker type but the same three fields: its lock
        // buttons, its level buttons and the shared reward panel.
        var forest = areaLocks[0].panel.AddComponent<CheckLockedLevel>();
        forest.Lokd_Btns = areaLocks[0].lokd;
        forest.Lvl_Btns = areaLocks[0].buttons;
        forest.RwPanel = levels.LevelUnlockRWPanel;
        var desert = areaLocks[1].panel.AddComponent<DesertLevels>();
        desert.Lokd_Btns = areaLocks[1].lokd;
        desert.Lvl_Btns = areaLocks[1].buttons;
        desert.RwPanel = levels.LevelUnlockRWPanel;
        var snow = areaLocks[2].panel.AddComponent<SnowLevels>();
        snow.Lokd_Btns = areaLocks[2].lokd;
        snow.Lvl_Btns = areaLocks[2].buttons;
        snow.RwPanel = levels.LevelUnlockRWPanel;
        tutorial.levelSelectionIndicator = UI("LevelIndicator", levels.levels[0]).AddComponent<Animator>();

        // Replaces the settings panel's unlock list with the mode, mission and level selection
        // buttons.
        settings.unlockGameBtn = unlockGame.ToArray();
    }

    // The settings panel of both scenes: audio buttons and toggles, animation sets, boosters.
    static GameSettings Settings(Transform parent, string name, string unlockAllName, bool active)
    {
        var panel = UI(name, parent, active);
        var settings = panel.AddComponent<GameSettings>();
        var audio = panel.AddComponent<MySettings>();
        audio.musicSprites = new[] { Asset<Sprite>("MusicOn"), Asset<Sprite>("MusicOff") };
        audio.soundSprites = new[] { Asset<Sprite>("SoundOn"), Asset<Sprite>("SoundOff") };
        Btn("Store", panel.transform).transform.localPosition = new Vector3(-200, 0, 0);
        var sound = Btn("Sound", panel.transform, audio.OnBtnSound);
        sound.transform.localPosition = new Vector3(0, 0, 0);
        audio.soundBtn = sound.GetComponent<Image>();
        audio.soundBtn.sprite = audio.soundSprites[0];
        var music = Btn("Music", panel.transform, audio.OnBtnMusic);
        music.transform.localPosition = new Vector3(200, 0, 0);
        audio.musicBtn = music.GetComponent<Image>();
        audio.musicBtn.sprite = audio.musicSprites[0];
        Btn("Back", panel.transform, audio.OnBtnBack);
        settings.tutorial = Btn("Tutorial", panel.transform).gameObject;
        settings.RemoveAdsButton = Btn("RemoveAds", panel.transform).gameObject;
        settings.healthBoostersText = Label("HealthBoosters", panel.transform);
        settings.staminaBoostersText = Label("StaminaBoosters", panel.transform);

        settings.AllPanels = UI("AllPanels", panel.transform).transform;
        var audioPanel = UI("AudioPanel", panel.transform);
        settings.selectedMusic = UI("SelectedMusic", audioPanel.transform).GetComponent<RectTransform>();
        settings.selectedSound = UI("SelectedSound", audioPanel.transform).GetComponent<RectTransform>();
        // Both toggles are declared first so each lambda can read its own toggle's transform; the
        // assignment is finished before any value change fires.
        Toggle musicToggle = null, soundToggle = null;
        musicToggle = Switch("MusicToggle", audioPanel.transform, on => { settings.MusicMute(on); settings.HighlightSelectedMusic((RectTransform)musicToggle.transform); });
        soundToggle = Switch("SoundToggle", audioPanel.transform, on => { settings.SoundMute(on); settings.HighlightSelectedSound((RectTransform)soundToggle.transform); });
        Btn("Animations", panel.transform, settings.OnBtnAnimations);

        settings.AnimationsPanel = UI("AnimationsPanel", settings.AllPanels, false);
        var animations = settings.AnimationsPanel.transform;
        settings.watchVideoBtn = Btn("UnlockNextAnimation", animations, settings.OnBtnWatchVideo).gameObject;
        settings.unlockAllAnimationsButton = Btn(unlockAllName, animations, settings.UnlockAllAnimations).gameObject;
        settings.videoNotAvailablePanel = UI("VideoNotAvailable", animations, false);
        Btn("OK", settings.videoNotAvailablePanel.transform, settings.OnBtnOK);
        settings.unlockedAnimSprite = Asset<Sprite>("Unlocked");
        settings.AnimationsPack = UI("AnimationsPack", animations).transform;
        settings.selectedAnimSet = UI("SelectedSet", animations).GetComponent<RectTransform>();
        settings.highlight = UI("Highlight", animations).GetComponent<RectTransform>();
        // Each set pairs a page name, its choices and a selector. Lands has no selector, so its
        // buttons only highlight.
        var sets = new (string set, string[] choices, System.Action<string> select)[]
        {
            ("Vaults", new[] { "Vault", "SpeedVault", "KongVault", "DashVault", "FrontFlipVault", "LongJumpVault" }, settings.SelectVaultAnimation),
            ("Climbs", new[] { "ShortClimb", "CatClimb" }, settings.SelectClimbAnimation),
            ("Slides", new[] { "ShortSlide", "LongSlide" }, settings.SelectSlideAnimation),
            ("Lands", new[] { "DefaultLanding", "HeroicLand" }, null),
        };
        // These six choices get a lock icon and become the settings' animationsButton array; the
        // other choices stay plain.
        string[] lockable = { "SpeedVault", "KongVault", "DashVault", "FrontFlipVault", "LongJumpVault", "HeroicLand" };
        var buttons = new Dictionary<string, Button>();
        foreach (var (set, choices, select) in sets)
        {
            // Only the Vaults page starts active.
            var page = UI(set, settings.AnimationsPack, set == "Vaults");
            var tab = Btn(set + "Tab", animations, () => settings.SelectAnimationSet(page));
            tab.onClick.AddListener(() => settings.HighlightSelectedAnimSet((RectTransform)tab.transform));
            foreach (string choice in choices)
            {
                Button button = null;
                // button is declared before assignment so the closure can read its transform when
                // clicked.
                button = Btn(choice, page.transform, () => settings.HighlightButton((RectTransform)button.transform));
                // foreach gives choice a fresh variable each iteration, so each listener passes
                // its own name.
                if (select != null) button.onClick.AddListener(() => select(choice));
                UI("Icon", button.transform).AddComponent<Image>();
                buttons[choice] = button;
                // Vault, ShortClimb, CatClimb, ShortSlide, LongSlide and DefaultLanding skip the
                // lock icon.
                if (!lockable.Contains(choice)) continue;
                var lockImage = UI("Lock", button.transform).AddComponent<Image>();
                lockImage.sprite = Asset<Sprite>("Locked");
                lockImage.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            }
        }
        // The array follows lockable's order, SpeedVault first and HeroicLand last. Every lockable
        // name must have a button built above, or the dictionary lookup throws
        // KeyNotFoundException.
        settings.animationsButton = lockable.Select(n => buttons[n]).ToArray();
        foreach (var button in settings.animationsButton) button.interactable = false;
        return settings;
    }
}
