/*
 * Holds a public ButtonHandler reference; Start does nothing with it.
 */
using UnityEngine;


using UnityEngine.Events;

using UnityStandardAssets.CrossPlatformInput;

public  class BtnEventHandler : MonoBehaviour {
	
	public ButtonHandler btnhand;

	// Use this for initialization
	void Start () {
	}
}
