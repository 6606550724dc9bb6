/*
 * Slides a tutorial panel up from the bottom of the screen. displayButtons picks an entry,
 * refreshes its control icons and text, and tweens the panel to y -400. hideButtons tweens it back
 * to -550. The controller icon comes from the action's binding display string. The keyboard key
 * comes from the action's second binding and shows either as a letter over a blank key or as a
 * named-key sprite.
 */
using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class tutorialPopup : MonoBehaviour
{
    [Header("HUD Holder")]

    [SerializeField] RectTransform rect;
    [SerializeField] float popInSpeed;
    [SerializeField] Ease easeInType;
    [SerializeField] Ease easeOutType;

    [Header("The Action")]

    public List<InputActionReference> Buttons;
    /// <summary>
    /// Indexes both Buttons and tutorialStrings, so it must be valid in each.
    /// </summary>
    public int tutorialToShow;

    [Header("Buttons")]

    [SerializeField] GameObject keyboardOverlay;
    [SerializeField] Text keyText;
    [SerializeField] Image keyImage;
    [SerializeField] Image controllerImage;

    [Header("Text")]

    public string buttonMap;
    public List<string> tutorialStrings;
    [SerializeField] Text tutorialText;

    [Header("Scripts")]

    [SerializeField] uiButtonFinder buttonFinderScript;

    private void Start() 
    {
        keyboardOverlay.SetActive(true);
    }

    public void updateIcons()
    {
        //first we need to generate the proper string

        buttonMap = Buttons[tutorialToShow].action.GetBindingDisplayString(InputBinding.DisplayStringOptions.DontIncludeInteractions);

        //now we want the keyboard string too
        string keyboardKeyName = Buttons[tutorialToShow].action.bindings[1].ToDisplayString(InputBinding.DisplayStringOptions.DontIncludeInteractions);

        //generate for new control icon
        controllerImage.sprite = buttonFinderScript.getControllerIcon(buttonMap);

        // A one-character name such as "E" is written as text over the blank "empty" keycap. A
        // longer name such as "Space" uses its own sprite and clears the text. This assumes
        // binding index 1 is the keyboard binding.
        if (keyboardKeyName.Length == 1)
        {
            keyImage.sprite = buttonFinderScript.getControllerIcon("empty");
            keyText.text = keyboardKeyName;
        }
        else
        {
            keyImage.sprite = buttonFinderScript.getControllerIcon(keyboardKeyName);
            keyText.text = "";
        }
    }

    public void updateText()
    {
        tutorialText.text = tutorialStrings[tutorialToShow];
    }

    public void swapControlType(bool usingKeyboard)
    {
        // Icons are refreshed before the overlay is toggled, so whichever set becomes visible
        // shows the current bindings.
        updateIcons();

        if (usingKeyboard)
        {
            keyboardOverlay.SetActive(true);
        }
        else
        {
            keyboardOverlay.SetActive(false);
        }
    }

    public void displayButtons(int toShow)
    {
        tutorialToShow = toShow;
        updateIcons();
        updateText();

        // Showing and hiding both use popInSpeed as their duration.
        rect.DOAnchorPosY(-400.0f, popInSpeed).SetEase(easeInType);
    }

    public void hideButtons()
    {
        rect.DOAnchorPosY(-550.0f, popInSpeed).SetEase(easeOutType);
    }
}
