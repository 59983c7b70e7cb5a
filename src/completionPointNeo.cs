/*
 * Runs Inspector-configured UnityEvents when tagged colliders enter or leave this trigger, or when
 * OnButtonPress is called. When a collider with a Sudden or Delay tag enters, that tag's list
 * plays in order, each event waiting its own delay after the previous one, and inRange is then
 * set. When a collider with a Sudden tag leaves, inRange is cleared and the offObjOnTriggerExit
 * objects are hidden. When a collider with an Exit tag leaves, Exitevents fire at once. The public
 * methods can serve as event targets that move objects to markers or release child bodies to
 * physics.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class completionPointNeo : MonoBehaviour
{

    public bool inRange;
    [System.Serializable]
    public class SuddenClass
    {
        public float suddendelay;
        public UnityEvent SuddenEvent;
    }

    [System.Serializable]
    public class DelayClass
    {
        public float delay;
        public UnityEvent DelayEvent;
    }

    [System.Serializable]
    public class ButtonPressClass
    {
        public float delay;
        public UnityEvent ButtonEvent;
    }


    public List<string> Sudden_tags;
    public List<SuddenClass> suddenEvents;
    public GameObject SuddenObject;

    public List<string> Delay_tags;
    public List<DelayClass> DelayeEvents;
    public GameObject DelayObject;

    public List<ButtonPressClass> ButtonPressEvents;

    public List<string> Exit_tags;
    public List<UnityEvent> Exitevents;
    public GameObject ExitObject;

    public List<GameObject> offObjOnTriggerExit;

    public GameObject Object;

    /// <summary>
    /// Unity runs this as a coroutine, so the delays add up: delays of 1 and 2 fire the events at 1
    /// s and 3 s. A collider that matches both tag lists starts the delay list only after the
    /// sudden list has finished. inRange is set only when a list completes.
    /// </summary>
    IEnumerator OnTriggerEnter(Collider col)
    {

        if (Sudden_tags.Contains(col.tag))
        {
            for (int i = 0; i < suddenEvents.Count; i++)
            {
                yield return new WaitForSeconds(suddenEvents[i].suddendelay);
                suddenEvents[i].SuddenEvent.Invoke();
            }
            inRange = true;

        }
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

    // Update is called once per frame
    void Update()
    {

    }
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
            // An entry sequence that is still running sets inRange back to true when it finishes.
            inRange = false;
            foreach (var item in offObjOnTriggerExit)
            {
                item.SetActive(false);
            }
        }

        if (Exit_tags.Contains(col.tag))
        {
            for (int i = 0; i < Exitevents.Count; i++)
            {
                Exitevents[i].Invoke();
            }
        }

    }

    /// <summary>
    /// Each call to OnButtonPress starts its own sequence, so repeated presses run overlapping
    /// copies with the same cumulative delays.
    /// </summary>
    IEnumerator eventWait()
    {
        for (int i = 0; i < ButtonPressEvents.Count; i++)
        {
            print("In button pressed events.");
            yield return new WaitForSeconds(ButtonPressEvents[i].delay);

            ButtonPressEvents[i].ButtonEvent.Invoke();
        }
    }

    #region Publics
    public void OnButtonPress()
    {
        StartCoroutine(eventWait());
    }

    public void Position(GameObject pos)
    {
        Object.transform.position = pos.transform.position;
        Object.transform.rotation = pos.transform.rotation;
    }

    public void DelayObjPos(GameObject pos)
    {
        DelayObject.transform.position = pos.transform.position;
        DelayObject.transform.rotation = pos.transform.rotation;
    }
    public void ExitObjPos(GameObject pos)
    {
        ExitObject.transform.position = pos.transform.position;
        ExitObject.transform.rotation = pos.transform.rotation;
    }

    public void OnFootBalls(GameObject ParentObj)
    {
        for (int i = 0; i < ParentObj.transform.childCount; i++)
        {
            // Every direct child must carry a Rigidbody; clearing isKinematic hands each one over
            // to the physics simulation.
            ParentObj.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;

        }
    }
    #endregion
}
