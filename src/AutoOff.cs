using UnityEngine;

public class AutoOff : MonoBehaviour {
	public float Val;
	// Use this for initialization
	void OnEnable()
	{
		// Runs on every enable, so a reactivated object switches off again after Val seconds.
		Invoke("Deactivate",Val);
	}
	void Deactivate()
	{
		gameObject.SetActive (false);
	}


}
