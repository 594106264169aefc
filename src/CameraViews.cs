/*
 * Holds a public GameObject array set in the Unity inspector, nothing else.
 */
using UnityEngine;

public class CameraViews : MonoBehaviour {

    public GameObject[] views;


}
