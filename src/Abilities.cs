/*
 * Gives the player its obstacle actions: climbing walls and pipes, short climbs, vaulting hurdles
 * and turning on pipes, plus a few animator toggles and camera swaps. Collisions with objects on
 * the Vault, Climb and ShortClimb layers enable the action button and record the obstacle and
 * climb mode; leaving them clears that state. Animation events then run the action: CrossObstacle
 * picks a branch from those flags, and OnClimbDismountDone or EnableRigidbodyGravity restore
 * physics, reset the flags and call EventManager AbilityEnd. A TurnHorizontal trigger stores
 * turnTrigger, which SetPlayerTurnPosition later uses to rotate and move the player before
 * turnOnRootMotion releases it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using ControlFreak2;
using UnityStandardAssets.Characters.ThirdPerson;

public class Abilities : MonoBehaviour
{
    /// <summary>
    /// Becomes interactable on entering any of the three layers and non-interactable on leaving any
    /// of them, so leaving one object while still touching another turns it off.
    /// </summary>
    public Button action_button;
    /// <summary>
    /// Written by SetActionParameters and copied into the animator's "ActionId" by StartAction.
    /// </summary>
    public int currentAnimId;
    public int currentCamId;

    public ParticleSystem splashParticlesLeft;
    public ParticleSystem splashParticlesRight;

    private Animator animator;
    private ThirdPersonCharacter character;
    [HideInInspector] public ThirdPersonUserControl thirdPersonUserControl;

    GameObject climbableObject;
    [HideInInspector] public GameObject hurdle;

    /// <summary>
    /// Set by a Climb-layer object of type ShortClimb or by any ShortClimb-layer object; cleared on
    /// exit and by OnClimbDismountDone.
    /// </summary>
    bool shortClimb;
    /// <summary>
    /// Set true in CrossObstacle's short-climb branch; nothing in this file sets it back to false.
    /// </summary>
    [HideInInspector] public bool isShortlimb;

    /// <summary>
    /// Stored by a TurnHorizontal trigger, read by SetPlayerTurnPosition and turnOnRootMotion, and
    /// set to null once the turn is placed.
    /// </summary>
    Transform turnTrigger;
    GameObject vault;
    

    /// <summary>
    /// Kept from one TurnOnCamera call to the next until TurnOffCamera clears it.
    /// </summary>
    Transform camPosition;

    Coroutine actionCoroutine;

    void Start()
    {
        animator = GetComponent<Animator>();
        character = GetComponent<ThirdPersonCharacter>();
        thirdPersonUserControl = GetComponent<ThirdPersonUserControl>();
    }

    private void OnCollisionEnter(Collision other)
    {
        // NameToLayer returns -1 for an unknown layer name, so such a check never matches.
        if (other.gameObject.layer == LayerMask.NameToLayer("Vault"))
        {
            Debug.Log("Vault");
            action_button.interactable = true;
            hurdle = other.gameObject;
        }

        if (other.gameObject.layer == LayerMask.NameToLayer("Climb"))
        {
            Debug.Log("climb");
            action_button.interactable = true;
            // Climb-layer objects must carry a Climbable component. Wall sets the character's
            // climbing flag, ShortClimb sets the local shortClimb and Pipe sets climbingPipe.
            if (other.gameObject.GetComponent<Climbable>().type == ClimbableType.Wall)
            {
                character.climbing = true;
            }
            else if (other.gameObject.GetComponent<Climbable>().type == ClimbableType.ShortClimb)
            {
                shortClimb = true;
            }
            else if (other.gameObject.GetComponent<Climbable>().type == ClimbableType.Pipe)
            {
                character.climbingPipe = true;
            }
            // CrossObstacle calls SetPlayerPosition on this object, so it must stay set until the
            // action starts.
            climbableObject = other.gameObject;
        }

        if(other.gameObject.layer == LayerMask.NameToLayer("ShortClimb"))
        {
            Debug.Log("short climb");
            action_button.interactable = true;
            shortClimb = true;
            climbableObject = other.gameObject;
        }
    }

    private void OnCollisionExit(Collision other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Vault"))
        {
            action_button.interactable = false;
            hurdle = null;
        }

        if (other.gameObject.layer == LayerMask.NameToLayer("Climb"))
        {
            action_button.interactable = false;
            if (other.gameObject.GetComponent<Climbable>().type == ClimbableType.Wall)
            {
                character.climbing = false;
            }
            else if (other.gameObject.GetComponent<Climbable>().type == ClimbableType.ShortClimb)
            {
                shortClimb = false;
            }
            else if (other.gameObject.GetComponent<Climbable>().type == ClimbableType.Pipe)
            {
                character.climbingPipe = false;
            }
            climbableObject = null;
        }

        // Unlike the Climb exit, this leaves climbableObject pointing at the object just left.
        if (other.gameObject.layer == LayerMask.NameToLayer("ShortClimb"))
        {
            action_button.interactable = false;
            shortClimb = false;
        }
    }

    //Climbable Pipe on Trigger Enter
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "dismount")
        {
            // Writes the same ActionId value that OnClimbDismountDone writes.
            animator.SetInteger("ActionId",0);
        }

        if (other.gameObject.tag == "speedreduse")
        {
            // Nothing in this file sets reduceSpeed back to false.
            character.reduceSpeed = true;
        }

        if (other.gameObject.tag == "TurnHorizontal")
        {
            turnTrigger = other.transform;
            // Checks layer 0's current state: in ClimbPipeHorizontal the turn goes vertical, so
            // camera view 4 is hidden and the trigger's second child is shown. Otherwise view 4 is
            // shown and the horizontal turn fires. CameraViews needs at least five views, and the
            // trigger needs at least two children.
            if(animator.GetCurrentAnimatorStateInfo(0).IsName("ClimbPipeHorizontal"))
            {
                GetComponent<CameraViews>().views[4].SetActive(false);
                other.transform.GetChild(1).gameObject.SetActive(true);
                animator.SetTrigger("TurnPV");
            }
            else
            {
                GetComponent<CameraViews>().views[4].SetActive(true);
                animator.SetTrigger("TurnPH");
            }
        }
    }

    //Climbable Pipe on Trigger Exit
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "TurnHorizontal")
        {
        }
    }

    #region AbilityFunctions
    //called in action animations when player is turing robot around
    public void SetActionParameters(int anim_id)
    {
        currentAnimId = anim_id;
    }

    //called in action animations when player cross oostacles
    public void CrossObstacle()
    {
        GamePlayUIManager.Instance.cf2Joystick.GetComponent<TouchJoystick>().joyStateBinding.enabled = false;
        ThirdPersonCharacter.Instance.m_ForwardAmount = 0f;
        character.performingAction = true;
        if (character.climbing || character.climbingPipe)
        {
            EventManager.Instance.AbilityStart();
            // climbableObject is the Climb or ShortClimb piece last touched.
            climbableObject.GetComponent<Climbable>().SetPlayerPosition();
            // Only this branch re-enables the joystick, 0.1 s later.
            StartCoroutine(LadderEnter());
        }
        else if(shortClimb)
        {
            isShortlimb = true;
            EventManager.Instance.AbilityStart();
            climbableObject.GetComponent<Climbable>().SetPlayerPosition();
            // Gravity stays off for the whole short climb and is turned back on by
            // OnClimbDismountDone or EnableRigidbodyGravity.
            GetComponent<Rigidbody>().useGravity = false;
        }
        else if(hurdle && hurdle.GetComponent<Hurdle>() != null && hurdle.GetComponent<Hurdle>().moveToTarget)
        {
            hurdle.GetComponent<Hurdle>().RotateToTarget();
        }
    }

    IEnumerator LadderEnter()
    {
        GamePlayUIManager.Instance.cf2Joystick.GetComponent<TouchJoystick>().joyStateBinding.enabled = false;
        ThirdPersonCharacter.Instance.m_ForwardAmount = 0f;
        // To avoid instant checking its better to wait for sometime
        yield return new WaitForSeconds(0.1f);
        GamePlayUIManager.Instance.cf2Joystick.GetComponent<TouchJoystick>().joyStateBinding.enabled = true;
    }

    /// <summary>
    /// After 0.1 s, signals AbilityStart, then either turns a hurdle that has moveToTarget set
    /// toward its target or passes currentAnimId to the animator.
    /// </summary>
    IEnumerator StartAction()
    {
        yield return new WaitForSeconds(0.1f);
        EventManager.Instance.AbilityStart();
        if(hurdle && (hurdle.GetComponent<Hurdle>() != null && hurdle.GetComponent<Hurdle>().moveToTarget))
        {
            hurdle.GetComponent<Hurdle>().RotateToTarget();
        }
        else
        {
            animator.SetInteger("ActionId", currentAnimId);
        }
    }

    //Called in action animations when player stops crossing obstacle
    void OnClimbDismountDone()
    {
        // Clearing every constraint also removes any position freeze; rotation is then frozen
        // again so the body does not tip over.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        GetComponent<Rigidbody>().freezeRotation = true;
        character.performingAction = false;
        character.climbing = false;
        if(character.turningOnPipe)
        {
            character.turningOnPipe = false;
        }

        if(character.climbingPipe)
        {
            character.climbingPipe = false;
        }
        GetComponent<Rigidbody>().useGravity = true;
        if (shortClimb)
        {
            shortClimb = false;
        }
        // ActionId is reset only after every flag is cleared, so listeners of AbilityEnd see the
        // finished state.
        animator.SetInteger("ActionId", 0);
        EventManager.Instance.AbilityEnd();
    }
    #endregion

    #region AnimationEvents
    //Called In animation events when player splash paa left foot hits water
    void SplashLeft()
    {
        splashParticlesLeft.Play();
    }

    //Called In animation events when player splash paa right foot after left foot
    void SplashRight()
    {
        splashParticlesRight.Play(); 
    }
    #endregion

    //Callled in animation when player reaches 0.4 time of ClimbPipeHorizontal animation
    void SetPlayerTurnPosition()
    {
        // Stays true until turnOnRootMotion clears it one second after the player is placed.
        character.turningOnPipe = true;
        StartCoroutine(StartRotating(turnTrigger.transform));
        // Rotation toward turnTrigger and movement toward its first child run as two coroutines in
        // parallel; turnTrigger must already be set by a TurnHorizontal trigger.
        StartCoroutine(StartPositioning(turnTrigger.GetChild(0).transform));
    }

    IEnumerator StartRotating(Transform target)
    {
        // The y component of the remaining relative rotation measures how far the player still has
        // to turn; the loop breaks once its absolute value is at most 0.1.
        Quaternion targetRot = character.transform.rotation * Quaternion.Inverse(target.rotation);

        while (Mathf.Abs(targetRot.y) > 0.00f)
        {
            // At 60 fps, t = 0.0167 × 15 ≈ 0.25, so each frame closes about a quarter of the
            // remaining angle.
            character.transform.rotation = Quaternion.Slerp(character.transform.rotation, target.rotation, Time.deltaTime * 15f);
            targetRot = character.transform.rotation * Quaternion.Inverse(target.rotation);
            if (Mathf.Abs(targetRot.y) <= 0.1f)
                break;
            yield return null;
        }
    }

    IEnumerator StartPositioning(Transform target)
    {
        float distance = Vector3.Distance(character.transform.position, target.position);
        while (distance > 0.00f)
        {
            // At 60 fps, t = 0.0167 × 3 = 0.05; a 2 m gap shrinks to 1.9 m after one frame, and
            // the loop ends at 0.1 m. If the distance starts at exactly 0, the loop never runs and
            // turnOnRootMotion is not started.
            character.transform.position = Vector3.Lerp(character.transform.position, target.position, Time.deltaTime * 3f);
            distance = Vector3.Distance(character.transform.position, target.position);
            if (distance <= 0.1f)
            {
                StartCoroutine(turnOnRootMotion());
                break;
            }
            yield return null;
        }
    }

    IEnumerator turnOnRootMotion()
    {
        // Snaps the rotation to the trigger's exact rotation, turns the parent's box collider on
        // and the trigger's own collider off, and clears turnTrigger before the one-second wait.
        character.transform.rotation = turnTrigger.rotation;
        turnTrigger.parent.GetComponent<BoxCollider>().enabled = true;
        turnTrigger.GetComponent<BoxCollider>().enabled = false;
        turnTrigger = null;
        yield return new WaitForSeconds(1f);
        character.turningOnPipe = false;
    }

    //Called on pressing speed action button
    public void FastRun()
    {
        // Weight 1 fully applies animator layer 1 and weight 0 in SlowRun removes it.
        animator.SetLayerWeight(1, 1f);
    }

    public void SlowRun()
    {
        animator.SetLayerWeight(1, 0f);
    }

    //Called when you click on Action button which has High jump animation 
    public void HighJump(bool highJump)
    {
        animator.SetBool("HighJump",highJump);
    }

    //Called when you click on Action button which has Speed action animation 
    public void SpeedCrouch(bool speedCrouch)
    {
        animator.SetBool("SpeedCrouch", speedCrouch);
    }

    //called when you click on Action button which has falling animation 
    public void LandRoll(bool roll)
    {
        animator.SetBool("LandRoll", roll);
    }
    #region CameraFunctions
    /*switched on off camera to follow Pipe horizontal while sliding horizontally*/
    
    public void TurnOnCamera(GameObject camera)
    {
        // camPosition changes only when the hurdle has a child; otherwise a position left over
        // from an earlier call is reused.
        if (hurdle!=null && hurdle.transform.childCount > 0)
            camPosition = hurdle.transform.GetChild(0);
        // Detaching the camera keeps it fixed in the world instead of following the player.
        camera.transform.parent = null;
        camera.SetActive(true);
        if (camPosition)
        {
            camera.transform.position = camPosition.position;
            camera.transform.rotation = camPosition.rotation;
        }
    }

    public void TurnOffCamera(GameObject camera)
    {
        // Puts the camera back under the player and hides it, undoing TurnOnCamera.
        camera.transform.parent = transform;
        camera.SetActive(false);
        if (camPosition)
        {
            camPosition = null;
        }
    }
    #endregion

    //Called On reaching end of climbing animation and entering stationary position
    public void EnableRigidbodyGravity()
	{
        // ActionId 100 is written here; OnClimbDismountDone writes 0 instead.
        animator.SetInteger("ActionId", 100);
        character.climbing = false;
        character.climbingPipe = false;
        character.performingAction = false;
        GetComponent<Rigidbody>().useGravity = true;
        // Clears only the FreezePositionZ bit and leaves the other constraints as they are.
        GetComponent<Rigidbody>().constraints &= ~RigidbodyConstraints.FreezePositionZ;
        GetComponent<ThirdPersonCharacter>().m_IsGrounded = true;
        EventManager.Instance.AbilityEnd();

    }
}
