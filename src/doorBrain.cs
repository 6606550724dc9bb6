/*
 * Opens the doors while all four lights are on and closes them otherwise, checking again every
 * frame.
 */
using UnityEngine;

public class doorBrain : MonoBehaviour
{

    public ObjectLight light1;
    public ObjectLight light2;
    public ObjectLight light3;
    public ObjectLight light4;

    private objBoltDoors myDoorScript;

    void Start()
    {

        myDoorScript = GetComponent<objBoltDoors>();

    }

    void Update()
    {

        // One light off is enough to close; OpenDoors or CloseDoors is called every frame, not
        // only on a change.
        if (light1.lightIsOn == true && light2.lightIsOn == true && light3.lightIsOn == true && light4.lightIsOn == true)
        {
            myDoorScript.OpenDoors();
        }
        else
        {
            myDoorScript.CloseDoors();
        }

    }
}
