/*
 * Each IK pass pins the avatar's left and right hands to two scene transforms, and both hands use
 * the same position and rotation weights.
 */
using UnityEngine;

public class AnimatorIK : MonoBehaviour
{
    public float leftFootPositionWeight;
    public float leftFootRotationWeight;
    public Transform leftHandObj;
    public Transform RightHandObj;
    Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    void OnAnimatorIK(int layerIndex)
    {
        //Calls IK for left wrist
        animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, leftFootPositionWeight);
        animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, leftFootRotationWeight);
        animator.SetIKPosition(AvatarIKGoal.LeftHand, leftHandObj.position);
        animator.SetIKRotation(AvatarIKGoal.LeftHand, leftHandObj.rotation);

        //Calls IK for right wrist
        animator.SetIKPositionWeight(AvatarIKGoal.RightHand, leftFootPositionWeight);
        animator.SetIKRotationWeight(AvatarIKGoal.RightHand, leftFootRotationWeight);
        animator.SetIKPosition(AvatarIKGoal.RightHand, RightHandObj.position);
        animator.SetIKRotation(AvatarIKGoal.RightHand, RightHandObj.rotation);
    }
}
