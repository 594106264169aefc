/*
 * Moves the tagged Player into a climb or balance action: the public SetPlayerPosition turns the
 * player toward targetPosition and, for types other than ShortClimb and Balance, also slides it
 * there, after which the Animator's ActionId is set to anim_Id and the Rigidbody is locked on Z.
 * Balance objects start this on collision themselves and reset ActionId to 0 when the player
 * leaves. The player Transform is looked up in Start, so SetPlayerPosition and the coroutines need
 * Start to have run first. Ability start and end events switch this object's colliders off and
 * back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EnvelopeEngine;

public class Climbable : MonoBehaviour
{
    public ClimbableType type;
    public Transform targetPosition;
    public int anim_Id;
    public BoxCollider backCollider;
    Abilities playerAbilities;
    Transform player;
    void OnEnable()
    {
        EventManager.OnAbilityStart += DisableCollider;
        EventManager.OnAbilityEnd += EnableCollider;
    }
    void OnDisable()
    {
        EventManager.OnAbilityStart -= DisableCollider;
        EventManager.OnAbilityEnd -= EnableCollider;
    }
    void Start()
    {
        playerAbilities = FindObjectOfType<Abilities>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }
    void OnCollisionEnter(Collision other)
    {
        // Only Balance starts its action from a collision; other types start through the public
        // SetPlayerPosition call.
        if (other.gameObject.tag == "Player" && type == ClimbableType.Balance)
        {
            SetPlayerPosition();
        }
    }
    void OnCollisionExit(Collision other)
    {
        if (other.gameObject.tag == "Player" && type == ClimbableType.Balance)
        {
            player.GetComponent<Animator>().SetInteger("ActionId", 0);
        }
        if (other.gameObject.tag == "Player" && type == ClimbableType.LongClimb)
        {
            // Assigning None also clears the rotation locks, so rotation is frozen again on the
            // next line.
            player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            player.GetComponent<Rigidbody>().freezeRotation = true;
        }
    }

    void EnableCollider()
    {
        // Ability end also re-enables the joystick's state binding, not just the colliders.
        GamePlayUIManager.Instance.cf2Joystick.GetComponent<ControlFreak2.TouchJoystick>().joyStateBinding.enabled = true;
        GetComponent<BoxCollider>().enabled = true;
        if (backCollider)
        {
            backCollider.enabled = true;
        }
    }
    void DisableCollider()
    {
        // Balance keeps its colliders so the player still has something to stand on during
        // abilities.
        if (type == ClimbableType.Balance)
            return;

        GetComponent<BoxCollider>().enabled = false;
        if (backCollider)
        {
            backCollider.enabled = false;
        }
    }


    #region
    public void SetPlayerPosition()
    {
        // Collider is switched off so it does not push back against the player while it is moved
        // into place.
        if (type != ClimbableType.Balance)
            GetComponent<BoxCollider>().enabled = false;

        StartCoroutine(StartRotating());

        // These two types only rotate; StartRotating fires their animation.
        if (type == ClimbableType.ShortClimb || type == ClimbableType.Balance)
            return;

        StartCoroutine(StartPositioning());
    }
    IEnumerator StartRotating()
    {
        Quaternion relativeRotation = player.transform.rotation * Quaternion.Inverse(targetPosition.rotation);

        // Runs at least once, so a player already facing the target still gets the action.
        while (true)
        {
            // At a steady 60 fps the factor is 0.25, so each frame closes a quarter of the
            // remaining angle.
            player.transform.rotation = Quaternion.Slerp(player.transform.rotation, targetPosition.rotation, Time.deltaTime * 15f);
            relativeRotation = player.transform.rotation * Quaternion.Inverse(targetPosition.rotation);
            // For a pure yaw difference y is sin(angle/2), so 0.1 means within about 11.5 degrees.
            if (Mathf.Abs(relativeRotation.y) <= 0.1f)
            {
                if (type == ClimbableType.ShortClimb || type == ClimbableType.Balance)
                {
                    if (type == ClimbableType.ShortClimb)
                    {
                        // Assigning constraints replaces every existing flag, so rotation is
                        // re-frozen right after.
                        player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
                        player.GetComponent<Rigidbody>().freezeRotation = true;
                    }
                    player.GetComponent<Animator>().SetInteger("ActionId", anim_Id);

                }
                break;
            }
            else yield return null;
        }
        yield break;
    }
    IEnumerator StartPositioning()
    {
        float dist = Vector3.Distance(player.transform.position, targetPosition.position);
        // If the player starts exactly on the target the loop never runs and ActionId is not set.
        while (dist > 0.0f)
        {
            // At a steady 60 fps a 1 m gap shrinks by a quarter each frame, dropping under 0.1 m
            // on the ninth frame.
            player.transform.position = Vector3.Lerp(player.transform.position, targetPosition.position, Time.deltaTime * 15f);
            dist = Vector3.Distance(player.transform.position, targetPosition.position);
            if (dist <= 0.1f)
            {
                player.GetComponent<Animator>().SetInteger("ActionId", anim_Id);
                player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
                player.GetComponent<Rigidbody>().freezeRotation = true;
                break;
            }
            else
                yield return null;
        }
        yield break;
    }
    #endregion
}
