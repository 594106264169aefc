/*
 * Marks an obstacle that, on contact with the player, passes its animation id and camera id to the
 * Abilities component and, when asked, turns the player to face it before starting that action.
 * While any ability runs, its BoxCollider and optional backCollider are switched off through
 * EventManager's ability start and end events, so it does not collide with the player mid-action.
 * Start caches Abilities and the Player-tagged object, which RotateToTarget relies on.
 */
using UnityEngine;
using System.Collections;

public class Hurdle : MonoBehaviour
{
    public int anim_Id;
    public int camId;
    public BoxCollider backCollider;
    public bool moveToTarget;

    Abilities playerAbilities;
    GameObject player;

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
        player = GameObject.FindGameObjectWithTag("Player").gameObject;
    }

    void OnCollisionEnter(Collision other)
    {
        // Only fires while this collider is enabled, so it cannot fire during an ability.
        if (other.gameObject.tag == "Player")
        {
            playerAbilities.SetActionParameters(anim_Id);
            playerAbilities.currentCamId = camId;
        }
    }

    #region enable/disable

    void EnableCollider()
    {
        GetComponent<BoxCollider>().enabled = true;
        if(backCollider)
        {
            backCollider.enabled = true;
        }
    }

    void DisableCollider()
    {
        GetComponent<BoxCollider>().enabled = false;
        if (backCollider)
        {
            backCollider.enabled = false;
        }
    }
    #endregion

    public void RotateToTarget()
    {
        if (moveToTarget)
        {
            StartCoroutine(StartRotating());
        }
    }

    /// <summary>
    /// The y component of the relative rotation (player times inverse obstacle) serves as the
    /// remaining yaw gap. Each frame slerps 15 × deltaTime of the way, about 0.25 at 60 fps. At |y|
    /// ≤ 0.1 it locks Z position and rotation, sets ActionId and stops. With timeScale 0, deltaTime
    /// is 0, so it makes no progress.
    /// </summary>
    IEnumerator StartRotating()
    {
        Quaternion rot = player.transform.rotation * Quaternion.Inverse(transform.rotation);

        while(Mathf.Abs(rot.y) > 0.0f)
        {
            player.transform.rotation = Quaternion.Slerp(player.transform.rotation, transform.rotation, Time.deltaTime * 15);
            rot = player.transform.rotation * Quaternion.Inverse(transform.rotation);

            if (Mathf.Abs(rot.y) <= 0.1f)
            {
                player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
                player.GetComponent<Rigidbody>().freezeRotation = true;
                player.GetComponent<Animator>().SetInteger("ActionId", anim_Id);
                break;
            }
            yield return null;
        }
    }
}
