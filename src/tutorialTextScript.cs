/*
 * While shouldShow is true, rewrites a Text label every frame with the selected action's binding
 * followed by its prompt string, and empties the label otherwise. zoneManager triggers set the
 * fields that drive it.
 */
using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class tutorialTextScript : MonoBehaviour
{
    public int tutorialToShow;
    public bool shouldShow;
    public List<InputActionReference> Buttons;
    public List<string> TextPrompts;

    Text myTextBox;

    void Start()
    {
        myTextBox = gameObject.GetComponent<Text>();

        // Indexes Buttons[0].bindings[0], so Buttons needs at least one action with a binding or
        // Start throws.
        InputControlPath.ToHumanReadableString(Buttons[0].action.bindings[0].effectivePath, InputControlPath.HumanReadableStringOptions.UseShortNames);
    }

    void Update()
    {
        if (shouldShow)
        {
            // tutorialToShow indexes both Buttons and TextPrompts, so the two lists must line up
            // entry for entry.
            string buttonMap = InputControlPath.ToHumanReadableString(Buttons[tutorialToShow].action.GetBindingDisplayString(InputBinding.DisplayStringOptions.DontIncludeInteractions));
            myTextBox.text = buttonMap + TextPrompts[tutorialToShow];
        }
        else
        {
            // Setting the text to null clears the label while no zone is active.
            myTextBox.text = null;
        }
    }
}
