/*
 * Trigger area that shows one tutorial entry on the shared tutorialPopup while a layer-10 collider
 * is inside, and hides it on exit. When no "Manager" object exists, testLevel is set and the zone
 * does nothing.
 */
using UnityEngine;

public class tutorialZone : MonoBehaviour
{
    tutorialPopup tutorialScript;
    public int thisTutorial;
    bool testLevel;

    void Start()
    {
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");

        if (manager != null)
        {
            tutorialScript = manager.GetComponentInChildren<tutorialPopup>();
        }
        else
        {
            // testLevel stays true from here on, so every later call below returns early instead
            // of touching the missing popup.
            testLevel = true;
        }
    }

    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Only colliders on layer 10 count.
        if (collision.gameObject.layer == 10 && !testLevel)
        {
            showTutorial();
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 10 && !testLevel)
        {
            hideTutorial();
        }
    }

    /// <summary>
    /// The guard is repeated here because other code can call this directly, bypassing the trigger
    /// checks.
    /// </summary>
    public void showTutorial()
    {
        if (!testLevel)
        {
            tutorialScript.displayButtons(thisTutorial);
        }
    }

    public void hideTutorial()
    {
        if (!testLevel)
        {
            tutorialScript.hideButtons();
        }
    }
}
