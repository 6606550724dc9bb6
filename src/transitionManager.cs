/*
 * Coordinates scene changes in three phases. loadNewLevel hides HUD parts, fades the music unless
 * resetting, and starts the chosen transition's exit animation. That animation calls
 * oldLevelHasExited once the screen is covered, which loads the scene and starts the entry
 * animation. The entry animation calls newLevelHasLoaded, which registers the new level with
 * levelManager, starts its music, shows its HUD, clears transitionActive and hides the canvas.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class transitionManager : MonoBehaviour
{
    public enum TransitionType
    {
        Key,
        Magnet,
        Reset
    }

    Canvas theCanvas;
    levelManager levelManagerScript;
    hudKeyInventory hudManagerScript;
    UIButtonManager buttonHudManagerScript;
    musicManager musicManagerScript;
    tutorialPopup tutorialScript;

    [Header("Transitions")]

    [SerializeField] transitionKey keyTransition;
    [SerializeField] transitionMagnet magnetTransition;
    [SerializeField] transitionReset resetTransition;

    [Header("Debug")]

    public bool transitionActive;

    [Header("Current Transition")]

    string nextSceneName;
    TransitionType currentTransitionType;

    /// <summary>
    /// Fetched in Awake so setCanvas works even when called before any Start has run.
    /// </summary>
    private void Awake()
    {
        theCanvas = GetComponent<Canvas>();
    }

    private void Start()
    {
        // Requires a "Manager"-tagged object holding all five components in its children.
        GameObject managerScripts = GameObject.FindGameObjectWithTag("Manager");
        levelManagerScript = managerScripts.GetComponentInChildren<levelManager>();
        hudManagerScript = managerScripts.GetComponentInChildren<hudKeyInventory>();
        buttonHudManagerScript = managerScripts.GetComponentInChildren<UIButtonManager>();
        musicManagerScript = managerScripts.GetComponentInChildren<musicManager>();
        tutorialScript = managerScripts.GetComponentInChildren<tutorialPopup>();
    }

    public void setCanvas(bool on)
    {
        theCanvas.enabled = on;
    }

    public void loadNewLevel(string sceneName, TransitionType type) 
    {
        if (!transitionActive)
        {
            transitionActive = true;

            tutorialScript.hideButtons();

            nextSceneName = sceneName;
            currentTransitionType = type;

            // A Reset keeps the current song playing. newLevelHasLoaded also skips loading a song
            // for it.
            if (type != TransitionType.Reset)
            {
                musicManagerScript.fadeOutSong();
            }

            // At this point the object found is the outgoing level's, so its type decides which
            // HUD to hide.
            levelInfo currentLevelInfo = GameObject.FindGameObjectWithTag("Level Manager").GetComponent<levelInfo>();

            if (currentLevelInfo.levelType == levelManager.Type.Hub)
            {
                hudManagerScript.hideHUD();
            }
            else if (currentLevelInfo.levelType == levelManager.Type.Platformer && type != TransitionType.Reset)
            {
                buttonHudManagerScript.hideButtons();
            }

            // Each exit animation ends by calling oldLevelHasExited, which continues the chain.
            if (type == TransitionType.Key)
            {
                keyTransition.exitTransitionKey();
            }
            else if (type == TransitionType.Magnet)
            {
                magnetTransition.exitTransitionMagnet();
            }
            else if (type == TransitionType.Reset)
            {
                resetTransition.exitTransitionReset();
            }
        }
    }

    public void oldLevelHasExited()
    {
        buttonHudManagerScript.flushButtons();

        // LoadScene finishes on a later frame, so the new scene's "Level Manager" object is only
        // read in newLevelHasLoaded, after the entry animation.
        SceneManager.LoadScene(nextSceneName);
        // The canvas stays on so the full-screen overlay covers the new scene while it enters.
        setCanvas(true);

        if (currentTransitionType == TransitionType.Key)
        {
            keyTransition.enterTransitionKey();
        }
        else if (currentTransitionType == TransitionType.Magnet)
        {
            magnetTransition.enterTransitionMagnet();
        }
        else if (currentTransitionType == TransitionType.Reset)
        {
            resetTransition.enterTransitionReset();
        }
    }

    public void newLevelHasLoaded()
    {
        // By now the tag resolves to the object in the newly loaded scene.
        levelInfo currentLevelInfo = GameObject.FindGameObjectWithTag("Level Manager").GetComponent<levelInfo>();
        levelManagerScript.currentLevelType = currentLevelInfo.levelType;
        levelManagerScript.currentLevelInfo = currentLevelInfo;

        if (currentTransitionType != TransitionType.Reset)
        {
            musicManagerScript.loadNewSong(currentLevelInfo.levelBackgroundMusic);
        }

        if (currentLevelInfo.levelType == levelManager.Type.Hub)
        {
            hudManagerScript.displayHUD();
        }
        else if (currentLevelInfo.levelType == levelManager.Type.Platformer && currentTransitionType != TransitionType.Reset)
        {
            buttonHudManagerScript.displayButtons();
        }

        // Clearing the flag here reopens loadNewLevel. The key count refreshes for the next key
        // transition, and the canvas is turned off because the overlay is fully retracted.
        transitionActive = false;
        keyTransition.updateNumber();
        setCanvas(false);
    }
}
