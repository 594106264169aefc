using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class opesiveVault : StateMachineBehaviour {

	GameObject camera;

	/// <summary>
	/// Halves game speed and switches to the view that Abilities.currentCamId selects while the
	/// vault plays. CameraViews.views must hold an entry at that index.
	/// </summary>
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		EventManager.Instance.AbilityStart ();
		int camId = animator.GetComponent<Abilities> ().currentCamId;
		camera = animator.gameObject.GetComponent<CameraViews> ().views [camId];
		// Speed and camera change only when a view was found. OnStateExit restores them under the
		// same check.
		if (camera) {
			Time.timeScale = 0.5f;
			animator.GetComponent<Abilities> ().TurnOnCamera (camera);
		} 
	}

	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		
	}

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		// Set back to 0 on every exit, whether or not a view was found.
		animator.SetInteger ("ActionId", 0);
		EventManager.Instance.AbilityEnd ();
		if (camera) {
			Time.timeScale = 1f;
			animator.GetComponent<Abilities> ().TurnOffCamera (camera);
			animator.gameObject.GetComponent<ThirdPersonCharacter> ().performingAction = false;
			animator.gameObject.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
			animator.gameObject.GetComponent<Rigidbody> ().freezeRotation = true;
		}
		
	}

	// OnStateMove is called right after Animator.OnAnimatorMove. Code that processes and affects root motion should be implemented here
	override public void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		
	}

	// OnStateIK is called right after Animator.OnAnimatorIK. Code that sets up animation IK (inverse kinematics) should be implemented here.
	override public void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		
	}
}
