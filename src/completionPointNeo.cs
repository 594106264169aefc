/*
 * Tag-filtered trigger zone that fires inspector-configured UnityEvent lists. Entering with a
 * matching tag runs the sudden and delay lists as a coroutine, each event waiting its own delay
 * after the previous one, then marks the player in range. While in range, Update starts the
 * button-press list on each tap. Leaving with a sudden tag clears the range flag and hides the
 * listed objects, and exit tags fire the exit list at once. Helper methods copy a pose onto held
 * objects or release child rigidbodies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using System.Linq;
using UnityEngine.SceneManagement;
using ControlFreak2;

public class completionPointNeo : MonoBehaviour
{

    public bool inRange;

    void Update()
    {
        // A tap while the player is inside runs the button-press events.
        if (inRange && CF2Input.GetMouseButtonDown(0))
        {
            // Each tap starts a separate coroutine, so repeated taps run overlapping copies of the
            // list.
            StartCoroutine(eventWait());
        }
    }

    public List<string> Sudden_tags;
    [Header("If using only Sudden Event")]
    public List<SuddenClass> suddenEvents;

    [System.Serializable]
    public class SuddenClass
    {
        public float suddendelay;
        public UnityEvent SuddenEvent;
    }

    public GameObject SuddenObject;

    public List<string> Delay_tags;
    [Header("(Jump on the gallery and completed Levels.)")]
    public List<DelayClass> DelayeEvents;

    [System.Serializable]
    public class DelayClass
    {
        public float delay;
        public UnityEvent DelayEvent;
    }

    public GameObject DelayObject;

    public void DelayObjPos(GameObject pos)
    {
        DelayObject.transform.position = pos.transform.position;
        DelayObject.transform.rotation = pos.transform.rotation;
    }


    [Header("if using ButtonPress Event")]
    public List<ButtonPressClass> ButtonPressEvents;

    [System.Serializable]
    public class ButtonPressClass
    {
        public float delay;
        public UnityEvent ButtonEvent;
    }

    [Header("If using Exit Event")]
    public List<string> Exit_tags;
    public List<UnityEvent> Exitevents;


    public GameObject ExitObject;

    public void ExitObjPos(GameObject pos)
    {
        ExitObject.transform.position = pos.transform.position;
        ExitObject.transform.rotation = pos.transform.rotation;
    }
    [Header("If you want trigger off object on player trigger Exi)")]
    public List<GameObject> offObjOnTriggerExit;

    /// <summary>
    /// Unity runs this as a coroutine because it returns IEnumerator, so the waits below pause only
    /// this handler.
    /// </summary>
    IEnumerator OnTriggerEnter(Collider col)
    {
        if (Sudden_tags.Contains(col.tag))
        {
            for (int i = 0; i < suddenEvents.Count; i++)
            {
                // Delays accumulate: delays of 1 and 2 fire the events at 1 s and 3 s after entry.
                yield return new WaitForSeconds(suddenEvents[i].suddendelay);
                suddenEvents[i].SuddenEvent.Invoke();

            }
            inRange = true;
        }


        // Checked only after the sudden list finishes, so a tag in both lists waits through both.
        if (Delay_tags.Contains(col.tag))
        {
            for (int i = 0; i < DelayeEvents.Count; i++)
            {
                yield return new WaitForSeconds(DelayeEvents[i].delay);
                DelayeEvents[i].DelayEvent.Invoke();
            }
            inRange = true;
        }
    }

    /// <summary>
    /// Re-sets the flag on every physics step a matching collider stays, so it is true before the
    /// entry coroutine finishes.
    /// </summary>
    void OnTriggerStay(Collider col)
    {
        if (Sudden_tags.Contains(col.tag))
        {
            inRange = true;
        }

    }



    void OnTriggerExit(Collider col)
    {
        if (Sudden_tags.Contains(col.tag))
        {
            inRange = false;
            foreach (GameObject offObj in offObjOnTriggerExit)
            {
                offObj.SetActive(false);
            }
        }

        // Exit events fire together, with no delays.
        if (Exit_tags.Contains(col.tag))
        {
            for (int i = 0; i < Exitevents.Count; i++)
            {
                Exitevents[i].Invoke();
            }
        }
    }


    IEnumerator eventWait()
    {
        for (int i = 0; i < ButtonPressEvents.Count; i++)
        {
            MonoBehaviour.print("In button pressed events.");
            yield return new WaitForSeconds(ButtonPressEvents[i].delay);
            ButtonPressEvents[i].ButtonEvent.Invoke();
        }
    }

    public void Position(GameObject pos)
    {
        Object.transform.position = pos.transform.position;
        Object.transform.rotation = pos.transform.rotation;
    }

    public GameObject Object;

    public void OnFootBalls(GameObject ParentObj)
    {
        for (int i = 0; i < ParentObj.transform.childCount; i++)
        {
            // Each direct child must have a Rigidbody; grandchildren are left unchanged.
            ParentObj.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
        }
    }
}
