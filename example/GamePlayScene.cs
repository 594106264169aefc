/*
 * Builds the gameplay scene in code. First comes a tagged player with abilities, ragdoll, camera
 * views and animation helpers. Then comes a canvas whose HUD, controls, tutorial overlay and
 * dialogs are wired to a GamePlayUIManager and a GamePlayManager, followed by fifteen campaign
 * levels, two challenge courses and the main camera. Small helpers make solid boxes, triggers,
 * climbables, animation choices and event points, and Point chains one UnityEvent step per call
 * onto a completionPointNeo so a player contact runs them. Order matters: the player is built
 * first so particles can hang under it and its Abilities can back the control buttons, and
 * LevelOne fills only the first level.
 */
using System.Collections.Generic;
using System.Linq;
using ControlFreak2;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.CrossPlatformInput;

public static partial class Scenes
{
    // ---- scene 2 ----
    static void GamePlay()
    {
        // The player comes first because the HUD particle systems are parented under it and the
        // control buttons below call the Abilities returned through the out parameter.
        var player = BuildPlayer(out Abilities abilities);
        var canvas = UI("Canvas", null).transform;
        var ui = canvas.gameObject.AddComponent<GamePlayUIManager>();
        var manager = Obj("GamePlayManager", null).AddComponent<GamePlayManager>();
        // Levels count from 1 here, while the levels, spawn point and time arrays filled below are
        // indexed from 0.
        manager.currentLevel = 1;
        var settings = Settings(canvas, "GameSettings (1)", "Unlock All animations", false);
        manager.settings = settings;
        // The gameplay settings panel gets a single unlock button; the main menu builds its own
        // panel and gives it three.
        settings.unlockGameBtn = new[] { Btn("UnLockFullGame", settings.transform).gameObject };

        // HUD
        manager.levelText = Label("Level", canvas);
        manager.timeText = Label("Time", canvas, "00:00");
        manager.medalCountText = Label("MedalCount", canvas, "0");
        manager.medalCollectObject = Label("MedalPopup", canvas, "+1 Medal", false).gameObject;
        manager.medalCollectObject.AddComponent<AutoOff>().Val = 2;
        manager.timeBonusObject = UI("TimeBonus", canvas, false);
        manager.timeBonusText = Label("Text", manager.timeBonusObject.transform);
        // Both particle systems are children of the player, so they sit wherever the player is
        // when a medal or clock is collected.
        manager.medalCollectParticles = Obj("MedalParticles", player.transform).AddComponent<ParticleSystem>();
        manager.clockCollectParticles = Obj("ClockParticles", player.transform).AddComponent<ParticleSystem>();
        manager.bgMusic = Asset<AudioClip>("GamePlayMusic");
        manager.levelCompleteSound = Asset<AudioClip>("LevelComplete");
        manager.medalCollectSound = Asset<AudioClip>("MedalCollect");
        Btn("Pause", canvas, ui.OnBtnPause);
        var health = UI("Health", canvas).AddComponent<PlayerHealth>();
        health.health = 100;
        health.healthBar = UI("Bar", health.transform).AddComponent<Image>();
        health.HealthBtn = Btn("HealthBtn", health.transform);

        // Controls, shown by the tutorial overlay
        var js = UI("JS", canvas, false);
        // The joystick lives inside the inactive JS object, so it stays hidden until JS is
        // activated; the tutorial overlay's deactivate component is handed that object below.
        ui.cf2Joystick = UI("Joystick", js.transform);
        ui.cf2Joystick.AddComponent<TouchJoystick>();
        var controls = UI("Controls", canvas, false).transform;
        // StartCoroutine is called with the string name, so renaming that coroutine on Abilities
        // breaks this button without a compile error; the button also starts non-interactable.
        abilities.action_button = Btn("Action", controls, () => abilities.StartCoroutine("StartAction"));
        abilities.action_button.interactable = false;
        abilities.action_button.gameObject.AddComponent<Animator>();
        abilities.action_button.gameObject.AddComponent<EnableButtonAnimation>();
        ui.sprint = Btn("FastRun", controls, abilities.FastRun);
        // The BtnEventHandler on the sprint button gets, as btnhand, the ButtonHandler added to
        // that same object.
        ui.sprint.gameObject.AddComponent<BtnEventHandler>().btnhand = ui.sprint.gameObject.AddComponent<ButtonHandler>();
        // The two sprites give the UI manager an unpressed and a pressed look for the sprint
        // button.
        ui.sprintButtonUnpressedState = Asset<Sprite>("Sprint");
        ui.sprintButtonPressedState = Asset<Sprite>("SprintPressed");
        Btn("SlowRun", controls, abilities.SlowRun);
        Btn("HighJump", controls, () => abilities.HighJump(true));
        Btn("SpeedCrouch", controls, () => abilities.SpeedCrouch(true));
        Btn("LandRoll", controls, () => abilities.LandRoll(true));
        var jsText = Label("JS_Text", canvas, "Move with the joystick", false).gameObject;

        // Tutorial overlay
        ui.tutorial = UI("Tutorial", canvas, false);
        // The overlay is handed the hidden joystick holder, the hidden controls group and the
        // hidden joystick hint, all built above, so those three must exist before this point.
        var overlay = ui.tutorial.AddComponent<deactivate>();
        overlay.val = 1.5f;
        overlay.JS = js;
        overlay.Controls = controls.gameObject;
        overlay.JS_Text = jsText;
        // The hint text starts disabled; its EnableDisableObjects holds an inactive arrow and a
        // disabled hand animator with animDelay 1.
        var hint = Label("Hint", ui.tutorial.transform, "Tap to start");
        hint.enabled = false;
        var hints = hint.gameObject.AddComponent<EnableDisableObjects>();
        hints.objectsToEnable = new[] { UI("Arrow", hint.transform, false).transform };
        hints.animToEnable = UI("Hand", hint.transform).AddComponent<Animator>();
        hints.animToEnable.enabled = false;
        hints.animDelay = 1;

        // Dialogs
        ui.objectiveDialogue = UI("ObjectiveDialogue", canvas, false);
        ui.objectiveText = Label("Text", ui.objectiveDialogue.transform);
        ui.objective = new[] { "Reach the finish before the time runs out" };
        Btn("Ok", ui.objectiveDialogue.transform, ui.OnBtnOk);
        ui.pauseDailogue = UI("PauseDialogue", canvas, false);
        Btn("Resume", ui.pauseDailogue.transform, ui.OnBtnResume);
        Btn("Restart", ui.pauseDailogue.transform, ui.OnBtnRestart);
        Btn("MainMenu", ui.pauseDailogue.transform, ui.OnBtnMainMenu);
        // Open returns a closure, so this button only activates the settings panel built at the
        // top of the method and leaves the pause dialogue open.
        Btn("Settings", ui.pauseDailogue.transform, Open(settings.gameObject));
        // RemoveAds buttons from the pause, level complete and level failed dialogs are collected
        // here and handed to the UI manager as one array after the fail dialog is built.
        var removeAds = new List<Transform> { Btn("RemoveAds", ui.pauseDailogue.transform).transform };
        ui.pauseOnApplicationResume = UI("ResumePanel", canvas, false);
        ui.loadingPanel = Label("Loading", canvas, "Loading...", false).gameObject;

        // Complete dialog buttons sit under BG, so their paths read GameCompleteDailogue/BG/...,
        // which keeps its Restart and MainMenu apart from the pause dialogue's when looked up by
        // path suffix.
        ui.levelCompleteDialogue = UI("GameCompleteDailogue", canvas, false);
        var complete = UI("BG", ui.levelCompleteDialogue.transform).transform;
        removeAds.Add(Btn("RemoveAds", complete).transform);
        manager.levelScoreText = Label("Score", complete);
        manager.medalsText = Label("Medals", complete);
        manager.rankText = Label("Rank", complete);
        Btn("Next", complete, ui.OnBtnNextLevel);
        Btn("Restart", complete, ui.OnBtnRestart);
        Btn("MainMenu", complete, ui.OnBtnMainMenu);
        Btn("Continue", complete, ui.OnBtnContinue);
        var results = ui.levelCompleteDialogue.AddComponent<mActionOnEnable>();
        // Both listeners go through Ads_Analytics.Instance, which the Loading scene creates on its
        // AndroidCallUnity object.
        results.onEnableEvent.AddListener(() => Ads_Analytics.Instance.ShowBanner(0));
        results.onDisableEvent.AddListener(() => Ads_Analytics.Instance.HideBanner());
        ui.rateUsDialogue = UI("RateUsDialogue", canvas, false);
        // Listeners run in order: the rate-us dialogue opens, then the complete dialogue is
        // hidden, so they are not shown together after a tap.
        Btn("Rate", complete, Open(ui.rateUsDialogue), Open(ui.levelCompleteDialogue, false));
        Btn("RateUs", ui.rateUsDialogue.transform, ui.OnBtnRateUs);
        Btn("No", ui.rateUsDialogue.transform, ui.OnBtnNo);

        ui.levelFailDialogue = UI("Level Failed Dialogue", canvas, false);
        // Fail buttons sit two levels down, giving paths such as Level Failed
        // Dialogue/BG/Bts/Restart.
        var failed = UI("Bts", UI("BG", ui.levelFailDialogue.transform).transform).transform;
        removeAds.Add(Btn("RemoveAds (1)", failed).transform);
        Btn("Restart", failed, ui.OnBtnRestart);
        Btn("MainMenu", failed, ui.OnBtnMainMenu);
        ui.removeAdsButton = removeAds.ToArray();
        // FailureText is a direct child of the canvas, not of the fail dialogue, so hiding that
        // dialogue does not hide it.
        manager.FailureText = Label("FailureText", canvas);

        ui.rewardedVideoPanel = UI("RewardedVideoPanel", canvas, false);
        Label("Text", ui.rewardedVideoPanel.transform, "Watch a video to continue?");
        Btn("WatchVideo", ui.rewardedVideoPanel.transform, ui.OnBtnWatchVideo);
        Btn("Cancel", ui.rewardedVideoPanel.transform, ui.OnBtnCancel);
        // The timer panel is active but sits inside the hidden rewarded video panel, so its fill
        // image shows only once that panel opens.
        ui.TimerPanel = UI("TimerPanel", ui.rewardedVideoPanel.transform);
        ui.rewardVideoWaitFill = UI("Fill", ui.TimerPanel.transform).AddComponent<Image>();
        ui.videoNotAvailablePanel = UI("VideoNotAvailable", canvas, false);
        // This Ok reuses OnBtnCancel, the same handler as the rewarded video panel's Cancel.
        Btn("Ok", ui.videoNotAvailablePanel.transform, ui.OnBtnCancel);
        ui.levelFailSound = Asset<AudioClip>("LevelFail");

        // Levels and challenge courses
        var levels = Obj("Levels", null).transform;
        // Times start at 120 seconds and add 10 per level: index 0 gets 120, index 5 gets 170,
        // index 14 gets 260. The main menu's level selection turns the same values into text.
        manager.levelsTime = Enumerable.Range(0, 15).Select(i => 120f + 10 * i).ToArray();
        // Integer division groups the bonus by fives: indices 0 to 4 give 10, 5 to 9 give 15, and
        // 10 to 14 give 20.
        manager.levelTimeBonus = Enumerable.Range(0, 15).Select(i => 10f + 5 * (i / 5)).ToArray();
        manager.LevelsNames = Enumerable.Range(1, 15).Select(n => "Level " + n).ToList();
        manager.levels = new Transform[15];
        manager.playerSpawnPoints = new Transform[15];
        for (int i = 0; i < 15; i++)
        {
            manager.levels[i] = Obj("Level_" + (i + 1), levels).transform;
            manager.playerSpawnPoints[i] = Obj("Spawn", manager.levels[i]).transform;
            // Spawn points step 10 units along z, so index 3 spawns at (0, 0, 30).
            manager.playerSpawnPoints[i].position = new Vector3(0, 0, 10 * i);
            // Each level but the first gets a finish 50 units past its spawn, so index 3 finishes
            // at z 80. Index 0's finish is added by LevelOne at z 50, which fits the same rule.
            if (i > 0) Finish(manager.levels[i], manager.playerSpawnPoints[i].position + new Vector3(0, 0, 50));
        }
        manager.challangeModeLevel = new GameObject[2];
        manager.challangeModeSpawnPoint = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            // Challenge courses start inactive, unlike the campaign levels.
            manager.challangeModeLevel[i] = Obj("Challenge_" + (i + 1), levels, false);
            manager.challangeModeSpawnPoint[i] = Obj("Spawn", manager.challangeModeLevel[i].transform).transform;
            // Challenge spawns sit on the x axis at 100 and 200, each with a finish 50 units ahead
            // on z, clear of the campaign row.
            manager.challangeModeSpawnPoint[i].position = new Vector3(100 * (i + 1), 0, 0);
            Finish(manager.challangeModeLevel[i].transform, new Vector3(100 * (i + 1), 0, 50));
        }
        // Only the first level gets obstacles, pickups and the gallery; the other fourteen hold
        // just a spawn and a finish.
        LevelOne(manager.levels[0], canvas);

        // Main camera
        var camera = Obj("Main Camera", null);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        camera.AddComponent<FPSDisplay>();
        // One shader asset backs all three image effects.
        var shader = Asset<Shader>("ImageEffect");
        camera.AddComponent<GrayscaleEffect>().shader = shader;
        camera.AddComponent<ColorCorrectionEffect>().shader = shader;
        camera.AddComponent<EdgeDetectEffect>().shader = shader;
    }

    /// <summary>
    /// Returns the player root; the Abilities component comes back through the out parameter so the
    /// caller can wire control buttons to it.
    /// </summary>
    static GameObject BuildPlayer(out Abilities abilities)
    {
        var player = Obj("Player", null);
        // Player.Touch, State and Show find this object by the "Player" tag, so the tag must stay.
        player.tag = "Player";
        abilities = player.AddComponent<Abilities>();
        abilities.splashParticlesLeft = Obj("SplashLeft", player.transform).AddComponent<ParticleSystem>();
        abilities.splashParticlesRight = Obj("SplashRight", player.transform).AddComponent<ParticleSystem>();
        player.AddComponent<ThirdPersonCharacter>();
        player.AddComponent<ThirdPersonUserControl>();
        var animator = player.AddComponent<Animator>();
        animator.AddStateBehaviour("Vault", new opesiveVault());
        // Freezing rotation keeps physics from tipping the capsule over.
        player.AddComponent<Rigidbody>().freezeRotation = true;
        player.AddComponent<CapsuleCollider>();
        // Five views, View0 to View4, start inactive; Player.Show lists only those that are
        // active.
        player.AddComponent<CameraViews>().views = Enumerable.Range(0, 5).Select(i =>
        {
            var view = Obj("View" + i, player.transform, false);
            view.AddComponent<Camera>();
            return view;
        }).ToArray();

        var ragdoll = player.AddComponent<RagdollController>();
        var bones = Obj("Ragdoll", player.transform).transform;
        // There are eleven parts: indices 8 and 9 get box colliders, index 10 a sphere, and 0 to 7
        // capsules. Every collider starts disabled and every rigidbody kinematic.
        ragdoll.Parts = Enumerable.Range(0, 11).Select(i =>
        {
            var part = Obj("Part" + i, bones);
            Collider collider = i == 8 || i == 9 ? part.AddComponent<BoxCollider>() : i == 10 ? part.AddComponent<SphereCollider>() : (Collider)part.AddComponent<CapsuleCollider>();
            collider.enabled = false;
            part.AddComponent<Rigidbody>().isKinematic = true;
            return part;
        }).ToList();
        // Pos sits at the scene root, not under the player, so it does not follow the player's
        // movement.
        ragdoll.Pos = Obj("RagdollPos", null);

        var ik = player.AddComponent<AnimatorIK>();
        ik.leftFootPositionWeight = 1;
        ik.leftFootRotationWeight = 1;
        // The hand targets mirror each other: left at x −0.3 and right at +0.3, both 1.2 up and
        // 0.4 ahead in the player's local space.
        ik.leftHandObj = Obj("LeftHandTarget", player.transform).transform;
        ik.leftHandObj.localPosition = new Vector3(-0.3f, 1.2f, 0.4f);
        ik.RightHandObj = Obj("RightHandTarget", player.transform).transform;
        ik.RightHandObj.localPosition = new Vector3(0.3f, 1.2f, 0.4f);
        var match = player.AddComponent<MatchTarget>();
        match.animator = animator;
        // The jump target is also a root object, independent of the player's transform.
        match.jumpTarget = Obj("JumpTarget", null).transform;
        return player;
    }

    /// <summary>
    /// Sets the world position, then adds the box collider. The layer is looked up by name only
    /// when one is given; otherwise the object keeps the layer it was created with.
    /// </summary>
    static GameObject Solid(string name, Transform parent, Vector3 position, string layer = null)
    {
        var go = Obj(name, parent);
        go.transform.position = position;
        go.AddComponent<BoxCollider>();
        if (layer != null) go.layer = LayerMask.NameToLayer(layer);
        return go;
    }

    /// <summary>
    /// Reuses Solid without a layer and marks its box collider as a trigger. The tag defaults to
    /// "Untagged", which Point relies on for its event areas.
    /// </summary>
    static GameObject Trigger(string name, Transform parent, Vector3 position, string tag = "Untagged")
    {
        var go = Solid(name, parent, position);
        go.GetComponent<BoxCollider>().isTrigger = true;
        go.tag = tag;
        return go;
    }

    /// <summary>
    /// Each name becomes a child of the obstacle and only the first is active, so for the hurdle
    /// "Vault" starts on and the five other vaults start off.
    /// </summary>
    static AnimationSelection Choices(GameObject obstacle, ObstacleType type, params string[] names)
    {
        var selection = obstacle.AddComponent<AnimationSelection>();
        selection.type = type;
        selection._animations = names.Select((n, i) => Obj(n, obstacle.transform, i == 0)).ToArray();
        return selection;
    }

    /// <summary>
    /// Puts the object on the "Climb" layer with a Target child 2 up and 0.5 back. The target's
    /// world yaw is 20 plus the animation id, so Wall (id 10) faces 30 degrees and LongClimb (id
    /// 14) faces 34.
    /// </summary>
    static Climbable Climb(string name, Transform parent, ClimbableType type, int animId, Vector3 position)
    {
        var climbable = Solid(name, parent, position, "Climb").AddComponent<Climbable>();
        climbable.type = type;
        climbable.anim_Id = animId;
        climbable.targetPosition = Obj("Target", climbable.transform).transform;
        climbable.targetPosition.localPosition = new Vector3(0, 2, -0.5f);
        climbable.targetPosition.rotation = Quaternion.Euler(new Vector3(0, 20 + animId, 0));
        climbable.backCollider = Obj("Back", climbable.transform).AddComponent<BoxCollider>();
        return climbable;
    }

    // A pickup or trigger area whose events run when the player enters it.
    static completionPointNeo Point(string name, Transform parent, Vector3 position, float delay, params UnityAction[] calls)
    {
        // The area accepts the "Player" tag for its delayed events; other tag lists stay empty
        // unless the caller fills them, as the gallery does.
        var point = Trigger(name, parent, position).AddComponent<completionPointNeo>();
        point.Delay_tags.Add("Player");
        // Each call gets its own step, but only the first carries the given delay because delay is
        // zeroed afterwards. Finish passes 1, so its one step waits 1; the gallery passes no
        // calls, so no step is added here.
        foreach (var call in calls)
        {
            var step = new completionPointNeo.DelayClass { delay = delay, DelayEvent = new UnityEvent() };
            step.DelayEvent.AddListener(call);
            point.DelayeEvents.Add(step);
            delay = 0;
        }
        return point;
    }

    static void Finish(Transform level, Vector3 position)
    {
        // A player entering the finish raises LevelCompleteEvent after the 1 delay that Point
        // gives the first step.
        Point("Finish", level, position, 1, () => EventManager.Instance.LevelCompleteEvent());
    }

    static void LevelOne(Transform level, Transform canvas)
    {
        // The hurdle is on the "Vault" layer, turned 30 degrees about y, with a CamPoint child 3
        // to the side and 2 up.
        var hurdle = Solid("Hurdle", level, new Vector3(0, 0, 5), "Vault");
        hurdle.transform.rotation = Quaternion.Euler(new Vector3(0, 30, 0));
        Obj("CamPoint", hurdle.transform).transform.localPosition = new Vector3(3, 2, 0);
        var vault = hurdle.AddComponent<Hurdle>();
        vault.anim_Id = 1;
        vault.camId = 1;
        vault.moveToTarget = true;
        vault.backCollider = Obj("Back", hurdle.transform).AddComponent<BoxCollider>();
        Choices(hurdle, ObstacleType.VAULT, "Vault", "SpeedVault", "KongVault", "DashVault", "FrontFlipVault", "LongJumpVault");

        // Climbables are spaced 5 apart along z, and ids 10 to 14 select their animations.
        Climb("Wall", level, ClimbableType.Wall, 10, new Vector3(0, 0, 15));
        Choices(Climb("ShortClimb", level, ClimbableType.ShortClimb, 11, new Vector3(0, 0, 20)).gameObject, ObstacleType.ShortClimb, "ShortClimb", "CatClimb");
        var pipe = Climb("Pipe", level, ClimbableType.Pipe, 12, new Vector3(0, 0, 25));
        var turn = Trigger("PipeTurn", pipe.transform, new Vector3(0, 3, 28), "TurnHorizontal");
        turn.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        Obj("TurnTarget", turn.transform).transform.localPosition = new Vector3(0, 0, 1);
        Obj("TurnView", turn.transform, false);
        // Climb already put the ledge on "Climb"; this reassigns it to "ShortClimb", and the later
        // setting is the one that holds.
        Climb("Ledge", level, ClimbableType.ShortClimb, 11, new Vector3(0, 0, 22)).gameObject.layer = LayerMask.NameToLayer("ShortClimb");
        // The balance beam faces straight ahead, as the player does at the spawn point.
        Climb("Balance", level, ClimbableType.Balance, 13, new Vector3(0, 0, 30)).targetPosition.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        Climb("LongClimb", level, ClimbableType.LongClimb, 14, new Vector3(0, 0, 35));
        // The dismount and speed triggers are identified only by their tags, "dismount" and
        // "speedreduse", spelled as shown.
        Trigger("Dismount", level, new Vector3(0, 3, 32), "dismount");
        Trigger("SpeedReduce", level, new Vector3(0, 0, 38), "speedreduse");
        Choices(Solid("Slide", level, new Vector3(0, 0, 40)), ObstacleType.SLIDE, "ShortSlide", "LongSlide");

        // A delay of 0 makes the medal fire as soon as the player enters.
        var medal = Point("Medal", level, new Vector3(0, 1, 8), 0, () => EventManager.Instance.MedalCollect());
        // This listener joins the same step, so it runs after MedalCollect and deactivates the
        // medal, which also stops its trigger from firing again.
        medal.DelayeEvents[0].DelayEvent.AddListener(() => medal.gameObject.SetActive(false));
        medal.gameObject.AddComponent<AutoRotate>();
        var clock = Point("Clock", level, new Vector3(0, 1, 12), 0, () => EventManager.Instance.ClockCollect());
        clock.DelayeEvents[0].DelayEvent.AddListener(() => clock.gameObject.SetActive(false));
        Finish(level, new Vector3(0, 0, 50));

        // The water trigger lies 1 below the path at z 45; its reset point is at z 42, just before
        // it, and its panel's buttons call WatchVideo and NO.
        var water = Trigger("Water", level, new Vector3(0, -1, 45)).AddComponent<PositionReseter>();
        water.Pos = Obj("ResetPoint", level);
        water.Pos.transform.position = new Vector3(0, 0, 42);
        water.WatchVideoPanel = UI("ResetPanel", canvas, false);
        Label("Text", water.WatchVideoPanel.transform, "Watch a video to go back?");
        Btn("Watch", water.WatchVideoPanel.transform, water.WatchVideo);
        Btn("No", water.WatchVideoPanel.transform, water.NO);

        // The boxing bag has a non-kinematic rigidbody, so physics can move it, and it is told
        // apart by its "BoxingBag" tag.
        var bag = Solid("BoxingBag", level, new Vector3(3, 0, 10));
        bag.tag = "BoxingBag";
        bag.AddComponent<Rigidbody>();

        // A gallery whose events use the position helpers.
        var gallery = Point("Gallery", level, new Vector3(0, 0, 60), 0.5f);
        gallery.Object = Obj("Platform", level);
        gallery.DelayObject = Obj("Gate", level);
        gallery.ExitObject = Obj("Door", level);
        var balls = Obj("Balls", level);
        for (int i = 0; i < 3; i++) Obj("Ball" + i, balls.transform).AddComponent<Rigidbody>().isKinematic = true;
        // Four markers at y 5 and z 60 take x 1 to 4 in array order, from PlatformPoint at x 1 to
        // ButtonPoint at x 4.
        var points = new[] { "PlatformPoint", "GatePoint", "DoorPoint", "ButtonPoint" }.Select((n, i) =>
        {
            var p = Obj(n, level);
            p.transform.position = new Vector3(i + 1, 5, 60);
            return p;
        }).ToArray();
        // Each event kind has its own tag list: sudden and exit get "Player" here, and the delay
        // list got it inside Point.
        gallery.Sudden_tags.Add("Player");
        var sudden = new completionPointNeo.SuddenClass { suddendelay = 0, SuddenEvent = new UnityEvent() };
        sudden.SuddenEvent.AddListener(() => gallery.Position(points[0]));
        gallery.suddenEvents.Add(sudden);
        // SuddenObject is the same Platform object as Object.
        gallery.SuddenObject = gallery.Object;
        // The delayed step carries its own 0.5 delay and runs two listeners in order: the gate
        // moves, then the balls are handled.
        var delayed = new completionPointNeo.DelayClass { delay = 0.5f, DelayEvent = new UnityEvent() };
        delayed.DelayEvent.AddListener(() => gallery.DelayObjPos(points[1]));
        delayed.DelayEvent.AddListener(() => gallery.OnFootBalls(balls));
        gallery.DelayeEvents.Add(delayed);
        gallery.Exit_tags.Add("Player");
        var exit = new UnityEvent();
        exit.AddListener(() => gallery.ExitObjPos(points[2]));
        gallery.Exitevents.Add(exit);
        gallery.offObjOnTriggerExit.Add(Obj("Sign", gallery.transform));
        // Button press events are a separate list with their own 0.5 delay, moving to the fourth
        // marker.
        var press = new completionPointNeo.ButtonPressClass { delay = 0.5f, ButtonEvent = new UnityEvent() };
        press.ButtonEvent.AddListener(() => gallery.Position(points[3]));
        gallery.ButtonPressEvents.Add(press);
    }
}
