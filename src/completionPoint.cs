/*
 * Passes trigger enter and exit by colliders whose tag is in the tags list to Inspector-assigned
 * UnityEvent lists, invoked in list order. Its public methods can serve as targets for those
 * events. WaitSomeTime switches from the first CCTV camera to the second after 2 s, and
 * SetPosition moves Civilian to a marker's pose. ResetObject waits 3 s, re-enables the hoMove and
 * Animator components, returns to MainCam and resets the hoMove on Object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class completionPoint : MonoBehaviour
{

    public List<string> tags;
    public List<UnityEvent> Enterevents;
    public List<UnityEvent> Exitevents;
    public GameObject Object;
    public GameObject Civilian;
    public GameObject CCtvCam_1, CCtvCam_2, MainCam;


    // Use this for initialization
    void Start()
    {
        Debug.Log(">S>DS>D" + PlayerPrefs.GetInt("Hello"));

    }
    void OnTriggerEnter(Collider col)
    {
        // The tag must match an entry exactly; a collider whose tag is not listed triggers
        // nothing.
        if (tags.Contains(col.tag))
        {

            for (int i = 0; i < Enterevents.Count; i++)
            {
                Enterevents[i].Invoke();
            }
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (tags.Contains(col.tag))
        {

            for (int i = 0; i < Exitevents.Count; i++)
            {
                Exitevents[i].Invoke();
            }
        }
    }

    public void ThrowObject()
    {
    }
    public void WaitSomeTime()
    {
        Invoke("OnCam", 2.00f);

    }

    void OnCam()
    {
        CCtvCam_1.SetActive(false);
        CCtvCam_2.SetActive(true);
    }
    public void ThrowPerson(Rigidbody rb)
    {
    }

    public void SetPosition(GameObject Pos)
    {
        Civilian.transform.position = Pos.transform.position;
        Civilian.transform.rotation = Pos.transform.rotation;
    }

    public void ResetObject()
    {
        Invoke("ResetThings", 3.00f);
    }


    void ResetThings()
    {
        // hoMove is re-enabled here, before its Reset is called further down.
        Object.GetComponent<hoMove>().enabled = true;
        Civilian.GetComponent<Animator>().enabled = true;
        CCtvCam_1.SetActive(false);
        CCtvCam_2.SetActive(false);
        MainCam.SetActive(true);
        Object.GetComponent<hoMove>().Reset();
    }

    void StartHomove()
    {
        Object.GetComponent<hoMove>().Start();
        Object.GetComponent<hoMove>().speed = 20;
    }
}
