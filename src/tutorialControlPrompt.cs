/*
 * Sets this object's sprite every frame to the icon for the action's current binding, looked up
 * through the uiButtonFinder found under the "Manager" object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class tutorialControlPrompt : MonoBehaviour
{
    uiButtonFinder buttonFinder;

    public InputActionReference actionToUse;

    SpriteRenderer mySR;

    void Start()
    {
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if (manager != null)
        {
            buttonFinder = manager.GetComponentInChildren<uiButtonFinder>();
        }
        mySR = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        // This is recomputed each frame, so the sprite follows rebinding or a device change
        // without any event.
        string buttonMap = actionToUse.action.GetBindingDisplayString(InputBinding.DisplayStringOptions.DontIncludeInteractions);
        mySR.sprite = buttonFinder.getControllerIcon(buttonMap);
    }
}
