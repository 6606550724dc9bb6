/*
 * Reloads the active scene through the transition manager when the level is a platformer, and
 * grows the reset button while resetting is set. startReset and stopReset set that flag. Update
 * adds the frame time to both scale axes each frame, so the button grows by one unit per second,
 * then snaps back to unit scale once the flag is cleared.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class resetLevel : MonoBehaviour
{
    private uiManagement uiManagementScript;
    private transitionManager transitionManagmentScript;
    private levelManager levelManagementScript;

    [SerializeField]
    private RectTransform resetButton;

    private bool resetting;

    // Start is called before the first frame update
    void Start()
    {
        // If no object has the Manager tag, the lookups below throw a NullReferenceException.
        GameObject myManager = GameObject.FindGameObjectWithTag("Manager");

        uiManagementScript = myManager.GetComponentInChildren<uiManagement>();
        transitionManagmentScript = myManager.GetComponentInChildren<transitionManager>();
        levelManagementScript = myManager.GetComponentInChildren<levelManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if(resetting == true)
        {
            // For example, after half a second of holding, the scale goes from 1 to about 1.5 on x
            // and y.
            resetButton.localScale = new Vector3(resetButton.localScale.x + Time.deltaTime, resetButton.localScale.y + Time.deltaTime, 1);
        }
        else
        {
            resetButton.localScale = Vector3.one;
        }
    }

    //reloads the current scene
    public void Reset()
    {
        // Only Platformer levels reload; any other type leaves everything unchanged, including
        // resetting.
        if(levelManagementScript.currentLevelType == levelManager.Type.Platformer)
        {
            Scene myScene = SceneManager.GetActiveScene();
            transitionManagmentScript.loadNewLevel(myScene.name, transitionManager.TransitionType.Reset);
            uiManagementScript.closePauseMenu(false, false);
            resetting = false;
        }

   
    }

    public void startReset()
    {
        resetting = true;
    }

    public void stopReset()
    {
        resetting = false;
    }
}
