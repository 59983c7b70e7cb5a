// Stand-in for the hoMove waypoint-mover asset that completionPoint drives: from Start() on it moves its
// object forward at speed units a second while enabled; Reset() stops it and puts it back where Start() found it.
using UnityEngine;

public class hoMove : MonoBehaviour
{
    public float speed = 5;
    Vector3 start;
    bool moving;

    public void Start()
    {
        start = transform.position;
        moving = true;
    }

    void Update()
    {
        if (moving)
            transform.position = transform.position + transform.rotation * Vector3.forward * (speed * Time.deltaTime);
    }

    public void Reset()
    {
        moving = false;
        transform.position = start;
    }
}
