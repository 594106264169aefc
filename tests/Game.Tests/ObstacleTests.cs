/*
 * Plays level 1 past its tutorial and drives the player through each kind of obstacle. Commands
 * touch or leave a trigger, click a button, send a message to the Player, or enter an animator
 * state. The assertions read the animator's ActionId and layers, colliders, rigidbodies, camera
 * views and Time.timeScale. Each test starts afresh through StartLevelOne.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class ObstacleTests
{
    const string Level = "Levels/Level_1/";

    /// <summary>
    /// A tap and 1.6 s clear level 1's tutorial overlay, so the controls are up before any
    /// obstacle.
    /// </summary>
    static void StartLevelOne()
    {
        Game.Play("LevelNo=1");
        Game.Do("tap", "wait 1.6");
    }

    /// <summary>
    /// Needs a BoxCollider on the object; other collider types are not found.
    /// </summary>
    static bool ColliderOn(string path) { return Game.Get<BoxCollider>(path).enabled; }

    // Job 24: vault over the hurdle: action id, turn, colliders off, slow motion and camera view while vaulting.
    [Fact]
    public void VaultOverHurdle()
    {
        StartLevelOne();
        // Entering the hurdle's trigger enables the Action button, and leaving it at the end
        // disables the button again.
        Game.Do("touch Hurdle");
        Assert.True(Game.Interactable("Canvas/Controls/Action"));
        // Action starts the vault: ActionId 1, the obstacle colliders off so the player passes
        // through, and a turn.
        Game.Do("click Action", "wait 0.5");
        Assert.False(ColliderOn(Level + "Hurdle") || ColliderOn(Level + "Wall"));
        Assert.Equal(1, Game.Animator.GetInteger("ActionId"));
        // This is the quaternion's y component, not an angle; above 0.1 means a turn of more than
        // about 11.5 degrees about the vertical axis.
        Assert.True(Game.Obj("Player").transform.rotation.y > 0.1f);
        // In the Vault state time runs at half speed, and the View1 camera sits at the hurdle's
        // CamPoint.
        Game.Do("state Vault");
        Assert.Equal(0.5f, Time.timeScale);
        Assert.True(Game.Active("View1"));
        Assert.Equal(Game.Obj(Level + "Hurdle/CamPoint").transform.position.x, Game.Obj("View1").transform.position.x);
        // Back in Run everything is undone: ActionId 0, normal speed, colliders on again including
        // the Back child, and View1 off.
        Game.Do("state Run");
        Assert.Equal(0, Game.Animator.GetInteger("ActionId"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(ColliderOn(Level + "Hurdle") && ColliderOn(Level + "Hurdle/Back"));
        Assert.False(Game.Obj("Player/View1").activeSelf);
        Game.Do("leave Hurdle");
        Assert.False(Game.Interactable("Canvas/Controls/Action"));
    }

    // Job 24: climbs, the pipe turn, dismount, speed-reduce, climb end and splashes.
    [Fact]
    public void ClimbsAndPipeTurn()
    {
        StartLevelOne();
        var character = ThirdPersonCharacter.Instance;
        // Balance sets ActionId 13 by the touch alone, without the Action button.
        Game.Do("touch Balance", "wait 0.5");
        Assert.Equal(13, Game.Animator.GetInteger("ActionId"));
        Game.Do("leave Balance", "touch Wall");
        Assert.True(character.climbing);
        // CrossObstacle brings the player within 0.1 of the wall's Target within a second, with
        // ActionId 10 and the wall's collider off.
        Game.Do("send Player CrossObstacle", "wait 1");
        Assert.True(Vector3.Distance(Game.Obj(Level + "Wall/Target").transform.position, Game.Obj("Player").transform.position) <= 0.1f);
        Assert.Equal(10, Game.Animator.GetInteger("ActionId"));
        Assert.False(ColliderOn(Level + "Wall"));
        // EnableRigidbodyGravity ends the climb: ActionId 100, the collider back on, the player
        // grounded and no longer climbing.
        Game.Do("send Player EnableRigidbodyGravity");
        Assert.Equal(100, Game.Animator.GetInteger("ActionId"));
        Assert.True(ColliderOn(Level + "Wall") && character.m_IsGrounded && !character.climbing);

        // Short climbs and ledges turn gravity off until OnClimbDismountDone turns it back on.
        Game.Do("leave Wall", "touch ShortClimb", "send Player CrossObstacle", "wait 0.5");
        Assert.Equal(11, Game.Animator.GetInteger("ActionId"));
        Assert.False(Game.Get<Rigidbody>("Player").useGravity);
        Game.Do("send Player OnClimbDismountDone");
        Assert.True(Game.Get<Rigidbody>("Player").useGravity);
        Game.Do("leave ShortClimb", "touch Ledge", "send Player CrossObstacle");
        Assert.False(Game.Get<Rigidbody>("Player").useGravity);
        Game.Do("send Player OnClimbDismountDone", "leave Ledge");

        Game.Do("touch Pipe");
        Assert.True(character.climbingPipe);
        Game.Do("touch PipeTurn");
        // While climbing, PipeTurn sets the TurnPH parameter and switches to View4.
        Assert.True(Game.Active("Player/View4") && Game.Animator.Parameters.ContainsKey("TurnPH"));
        // In the horizontal pipe state, the same trigger fires TurnPV instead and uses the turn's
        // own camera.
        Game.Do("leave PipeTurn", "state ClimbPipeHorizontal", "touch PipeTurn");
        Assert.Equal("trigger", Game.Animator.Parameters["TurnPV"]);
        Assert.True(Game.Active(Level + "Pipe/PipeTurn/TurnView") && !Game.Active("Player/View4"));
        // SetPlayerTurnPosition brings the player to TurnTarget within three seconds, and
        // afterwards the turn collider and the turning flag are off.
        Game.Do("send Player SetPlayerTurnPosition", "wait 3");
        Assert.True(Vector3.Distance(Game.Obj(Level + "Pipe/PipeTurn/TurnTarget").transform.position, Game.Obj("Player").transform.position) <= 0.1f);
        Assert.False(ColliderOn(Level + "Pipe/PipeTurn") || character.turningOnPipe);

        // Dismount puts ActionId back to 0.
        Game.Do("touch Dismount");
        Assert.Equal(0, Game.Animator.GetInteger("ActionId"));
        // SpeedReduce sets reduceSpeed, and the two splash messages start their particle systems.
        Game.Do("touch SpeedReduce", "send Player SplashLeft", "send Player SplashRight");
        Assert.True(character.reduceSpeed);
        Assert.True(Game.Get<ParticleSystem>("Player/SplashLeft").isPlaying && Game.Get<ParticleSystem>("Player/SplashRight").isPlaying);
    }

    // Job 25: run, jump, crouch and landing buttons.
    [Fact]
    public void AbilityButtons()
    {
        StartLevelOne();
        // FastRun gives layer 1 full weight, and SlowRun sets it back to 0.
        Game.Do("click FastRun");
        Assert.Equal(1, Game.Animator.GetLayerWeight(1));
        Game.Do("click SlowRun", "click HighJump", "click SpeedCrouch", "click LandRoll");
        Assert.Equal(0, Game.Animator.GetLayerWeight(1));
        Assert.True(Game.Animator.GetBool("HighJump") && Game.Animator.GetBool("SpeedCrouch") && Game.Animator.GetBool("LandRoll"));
    }

    // Job 26: each obstacle shows the one child of its own kind of choice.
    [Fact]
    public void AnimationChoiceShowsOneChild()
    {
        StartLevelOne();
        // The events are raised directly. The unknown name NoSuchVault, sent after FrontFlipVault,
        // still leaves FrontFlipVault as the only active vault.
        EventManager.Instance.VaultSelectEvent("FrontFlipVault");
        EventManager.Instance.ClimbSelectEvent("CatClimb");
        EventManager.Instance.SlideSelectEvent("LongSlide");
        EventManager.Instance.VaultSelectEvent("NoSuchVault");
        Assert.Equal(new[] { "FrontFlipVault" }, Game.Get<AnimationSelection>(Level + "Hurdle")._animations.Where(a => a.activeSelf).Select(a => a.name));
        Assert.True(Game.Active(Level + "ShortClimb/CatClimb") && !Game.Active(Level + "ShortClimb/ShortClimb"));
        Assert.True(Game.Active(Level + "Slide/LongSlide") && !Game.Active(Level + "Slide/ShortSlide"));
    }

    // Job 27: the boxing bag hands the player to the ragdoll, DeactiveRD gives it back.
    [Fact]
    public void BoxingBagRagdollAndRecovery()
    {
        StartLevelOne();
        // The position at the hit is kept, so the test can check that DeactiveRD returns the
        // player there.
        Vector3 hit = Game.Obj("Player").transform.position;
        Game.Do("touch BoxingBag");
        // The ragdoll takes over: the animator and capsule collider are off, every part's
        // rigidbody is non-kinematic, and parts 10 and 8 have their sphere and box colliders on.
        Assert.False(Game.Animator.enabled || Game.Get<CapsuleCollider>("Player").enabled);
        var parts = Game.Get<RagdollController>("Player").Parts;
        Assert.All(parts, p => Assert.False(p.GetComponent<Rigidbody>().isKinematic));
        Assert.True(parts[10].GetComponent<SphereCollider>().enabled && parts[8].GetComponent<BoxCollider>().enabled);
        // DeactiveRD reverses each of these and puts the player back at the hit position.
        Game.Do("send Player DeactiveRD");
        Assert.Equal(hit, Game.Obj("Player").transform.position);
        Assert.True(Game.Animator.enabled && Game.Get<CapsuleCollider>("Player").enabled);
        Assert.All(parts, p => Assert.True(p.GetComponent<Rigidbody>().isKinematic));
    }

    // Job 28: 1.5 s in the water freezes the game and offers the video; Watch resets, No goes on.
    [Fact]
    public void WaterOffersPositionReset()
    {
        StartLevelOne();
        // After 1.3 s in the water the game still runs; 0.3 s more passes the 1.5 s mark, and the
        // game freezes with the reset panel up.
        Game.Do("touch Water", "wait 1.3");
        Assert.Equal(1, Time.timeScale);
        Game.Do("wait 0.3");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Game.Active("Canvas/ResetPanel"));
        // Watch moves the player to z 42, resumes time and closes the panel.
        Game.Do("click Watch");
        Assert.Equal(42, Game.Obj("Player").transform.position.z);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Game.Active("Canvas/ResetPanel"));

        // Two seconds in the water and then No also resume time, without a reset.
        Game.Do("touch Water", "wait 2", "click No");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Game.Active("Canvas/ResetPanel"));
    }

    // Job 29: sudden, delay, button-press and exit events, objects off on exit, the position helpers.
    [Fact]
    public void TriggerEventsRunInOrder()
    {
        StartLevelOne();
        var gallery = Game.Get<completionPointNeo>(Level + "Gallery");
        // The sudden event moves Object to x 1 at once and marks the player in range.
        Game.Do("touch Gallery");
        Assert.Equal(1, gallery.Object.transform.position.x);
        Assert.True(gallery.inRange);
        // After 0.6 s, the delay event has moved DelayObject to x 2 and released the balls'
        // rigidbodies.
        Game.Do("wait 0.6");
        Assert.Equal(2, gallery.DelayObject.transform.position.x);
        Assert.All(Game.Obj(Level + "Balls").transform.Cast<Transform>(), b => Assert.False(b.GetComponent<Rigidbody>().isKinematic));
        // A tap while in range is the button-press event, which moves Object to x 4.
        Game.Do("tap", "wait 0.6");
        Assert.Equal(4, gallery.Object.transform.position.x);
        // Leaving runs the exit event: ExitObject goes to x 3, the player is out of range and the
        // Sign is switched off.
        Game.Do("leave Gallery");
        Assert.Equal(3, gallery.ExitObject.transform.position.x);
        Assert.False(gallery.inRange || Game.Obj(Level + "Gallery/Sign").activeSelf);
        // Position is called directly with the platform point, and a later tap leaves Object at x
        // 1.
        gallery.Position(Game.Obj(Level + "PlatformPoint"));
        Game.Do("tap", "wait 0.6");
        Assert.Equal(1, gallery.Object.transform.position.x);
    }

    // Job 30: AutoRotate, AutoOff, EnableButtonAnimation, FPSDisplay, AnimatorIK, MatchTarget, camera effects.
    [Fact]
    public void VisualHelpersRun()
    {
        StartLevelOne();
        Quaternion medal = Game.Obj(Level + "Medal").transform.rotation;
        // Half a second of AutoRotate turns the medal.
        Game.Do("wait 0.5");
        Assert.NotEqual(medal.y, Game.Obj(Level + "Medal").transform.rotation.y);
        // FPSDisplay's label must report 30 fps.
        Assert.Contains(Engine.Labels, l => l.EndsWith(" ms (30 fps)"));
        // AnimatorIK aims the left hand at the LeftHandTarget child.
        Assert.Equal(Game.Obj("Player/LeftHandTarget").transform.position.x, Game.Animator.GetIKPosition(AvatarIKGoal.LeftHand).x);
        // EnableButtonAnimation runs the Action button's animator only once an obstacle is in
        // reach.
        Assert.False(Game.Get<Animator>("Canvas/Controls/Action").enabled);
        Game.Do("touch Hurdle");
        Assert.True(Game.Get<Animator>("Canvas/Controls/Action").enabled);
        // The three camera effects are enabled, and CameraViews lists five views.
        Assert.True(Game.Get<GrayscaleEffect>("Main Camera").enabled && Game.Get<EdgeDetectEffect>("Main Camera").enabled && Game.Get<ColorCorrectionEffect>("Main Camera").enabled);
        Assert.Equal(5, Game.Get<CameraViews>("Player").views.Length);

        // Turned on by hand, the popup is off again within 2.1 s.
        Game.Obj("Canvas/MedalPopup").SetActive(true);
        Game.Do("wait 2.1");
        Assert.False(Game.Active("Canvas/MedalPopup"));
    }
}
