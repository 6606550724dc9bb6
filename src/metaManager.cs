/*
 * Keeps this manager's object alive across scene loads, and loadLevel starts a Magnet transition
 * to the scene named by levelID.
 */
using UnityEngine;

public class metaManager : MonoBehaviour
{
    public string levelID;
    transitionManager transManagerScript;

    void Start()
    {
        transManagerScript = GetComponentInChildren<transitionManager>();
        DontDestroyOnLoad(this);
    }
        
    public void loadLevel()
    {
        transManagerScript.loadNewLevel(levelID, transitionManager.TransitionType.Magnet);
    }
}
