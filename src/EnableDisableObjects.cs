/*
 * When enabled, activates every listed object and, after animDelay seconds, enables the animator
 * and this object's Text; when disabled, resets the animator's scale, stops it and activates
 * nextAnim if set.
 */
using UnityEngine;
using UnityEngine.UI;
using EnvelopeEngine;
using ControlFreak2;

public class EnableDisableObjects : MonoBehaviour
{

    public Transform[] objectsToEnable;
    public Animator animToEnable;
    public GameObject nextAnim;
    public float animDelay = 3f;

    void OnEnable()
    {
        EnableObjects();
    }

    void EnableObjects()
    {
        foreach (Transform obj in objectsToEnable)
        {
            obj.gameObject.SetActive(true);
        }
        // Invoke finds the method by its name string, so renaming EnableAnimation stops it being
        // called.
        Invoke("EnableAnimation", animDelay);
    }
    void EnableAnimation()
    {
        animToEnable.enabled = true;
        GetComponent<Text>().enabled = true;
    }
    void OnDisable()
    {
        // Scale goes back to 0.6 so the next enable starts from the same size.
        animToEnable.GetComponent<RectTransform>().localScale = new Vector3(0.6f, 0.6f, 1f);
        DisableAnimation();
    }

    void DisableAnimation()
    {
        animToEnable.enabled = false;
        if (nextAnim)
        {
            nextAnim.SetActive(true);
        }
    }
}
