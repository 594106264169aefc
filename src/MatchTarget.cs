/*
 * Each frame, matches the animator's left foot to jumpTarget's position and rotation between 5.2%
 * and 87.5% of the clip.
 */
using UnityEngine;

public class MatchTarget : MonoBehaviour
{
		public Transform jumpTarget;
		public Animator animator;

		void Update ()
		{
				if (animator) {
			animator.MatchTarget (jumpTarget.position, jumpTarget.rotation, AvatarTarget.LeftFoot, new MatchTargetWeightMask (Vector3.one, 1.0f), 0.052f, 0.875f);
				}
		}
}
