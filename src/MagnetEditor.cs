using UnityEngine;


//NOTE 
//This script is only an editor helper and can be left alone.

//The Intended purpose below was to give me an editor button so I could alter the magnets state by clicking a button, but now that  have a script that's really easy to use, this can definitely not be used. 
public class MagnetEditor : MonoBehaviour
{
    private MagnetAttraction attractScript;
    private MagnetConnection connectscript;
    private MagnetState stateScript;
    private MagnetJuice juiceScript;
    [ContextMenu("Flip Magnet")]
    private void flip()
    {
        flipMagnet();
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void flipMagnet()
    {
        stateScript = GetComponent<MagnetState>();
        juiceScript = GetComponentInChildren<MagnetJuice>();
        // Red becomes blue and any other state red, as MagnetState.doAction flips it.
        if (stateScript.currentState == MagnetState.States.Red)
        {
            //make blue  
            stateScript.makeBlue();
            // False runtime flag skips the flash and particles; BecomeRed false sets blue trail
            // colours.
            juiceScript.changeState(false, false);
        }
        else
        {
            //else, make red 
            stateScript.makeRed();
            juiceScript.changeState(true, false);
        }
    }
}
