/*
 * Pause-menu actions: QuitLevel loads the current world's hub scene, and QuitToTitle quits the
 * application while it is playing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class quitLevel : MonoBehaviour
{
    private uiManagement uiManagementScript;
    private transitionManager transitionManagmentScript;

    public string titleScreen = "Title Screen";

    // Start is called before the first frame update
    void Start()
    {
        GameObject myManager = GameObject.FindGameObjectWithTag("Manager");

        uiManagementScript = myManager.GetComponentInChildren<uiManagement>();
        transitionManagmentScript = myManager.GetComponentInChildren<transitionManager>();
    }

    public void QuitLevel()
    {
        // The hub name is the first two characters of the scene name plus " Hub". For example, a
        // scene named W1 Level 3 maps to W1 Hub. Names shorter than two characters throw.
        string worldName = SceneManager.GetActiveScene().name.Substring(0, 2);
        string levelString = worldName + " Hub";
        transitionManagmentScript.loadNewLevel(levelString, transitionManager.TransitionType.Magnet);

        uiManagementScript.closePauseMenu(false, false);
    }

    public void QuitToTitle()
    {
        if (Application.isPlaying)
        {
            Application.Quit();
        }
    }
}
