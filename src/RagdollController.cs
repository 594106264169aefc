/*
 * Switches a character between animated movement and ragdoll physics. Hitting an object tagged
 * BoxingBag turns off the player's own collider and animator, makes its Rigidbody dynamic, and
 * gives every limb in Parts an enabled collider and a non-kinematic Rigidbody. DeactiveRD reverses
 * this. Pos stores the player's pose at the moment of collapse so recovery can return the player
 * there.
 */
using System.Collections.Generic;
using UnityEngine;

public class RagdollController : MonoBehaviour
{
    public List<GameObject> Parts;
    public GameObject Player;
    public GameObject Pos;

    void Start()
    {

        // Start overwrites any Inspector value with the object tagged Player.
        Player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {
        
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "BoxingBag")
        {
            Player.GetComponent<CapsuleCollider>().enabled = false;
            Player.GetComponent<Rigidbody>().isKinematic = false;
            Player.GetComponent<Animator>().enabled = false;
            ActivateRD();
        }
    }

    public void ActivateRD()
    {
        Pos.transform.position = Player.transform.position;
        Pos.transform.rotation = Player.transform.rotation;

        for (int i = 0; i < Parts.Count; i++)
        {
            // The order of Parts matters: indices 8 and 9 must carry BoxColliders, 10 a
            // SphereCollider and all others CapsuleColliders, or GetComponent finds nothing and
            // the loop throws.
            if (i == 8 || i == 9)
            {
                Parts[i].GetComponent<BoxCollider>().enabled = true;
                Parts[i].GetComponent<Rigidbody>().isKinematic = false;
            }
            else
            if (i == 10)
            {
                Parts[i].GetComponent<SphereCollider>().enabled = true;
                Parts[i].GetComponent<Rigidbody>().isKinematic = false;
            }
            else
            {
                Parts[i].GetComponent<CapsuleCollider>().enabled = true;
                Parts[i].GetComponent<Rigidbody>().isKinematic = false;
            }
        }
    }

    public void DeactiveRD()
    {
        // Returns the player to the pose saved by ActivateRD, and MovePosition also moves the
        // Rigidbody there on the next physics step.
        Player.transform.position = Pos.transform.position;
        Player.transform.rotation = Pos.transform.rotation;
        Player.GetComponent<Rigidbody>().MovePosition(Pos.transform.position);

        for (int i = 0; i < Parts.Count; i++)
        {
            if (i == 8 || i == 9)
            {
                Parts[i].GetComponent<BoxCollider>().enabled = false;
                Parts[i].GetComponent<Rigidbody>().isKinematic = true;
            }
            else
            if (i == 10)
            {
                Parts[i].GetComponent<SphereCollider>().enabled = false;
                Parts[i].GetComponent<Rigidbody>().isKinematic = true;
            }
            else
            {
                Parts[i].GetComponent<CapsuleCollider>().enabled = false;
                Parts[i].GetComponent<Rigidbody>().isKinematic = true;
            }
        }
        Player.GetComponent<CapsuleCollider>().enabled = true;
        Player.GetComponent<Rigidbody>().isKinematic = false;
        Player.GetComponent<Animator>().enabled = true;

    }
}
