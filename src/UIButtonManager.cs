/*
 * Shows the reset and magnet prompts on the HUD and slides the holder in and out with tweens.
 * updateIcons reads the current bindings of the two input actions and sets the controller sprites,
 * plus either a key letter or an icon for the keyboard/mouse binding. swapControlType refreshes
 * the icons and shows or hides the keyboard overlays.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class UIButtonManager : MonoBehaviour
{

    [Header("HUD Holder")]
    [SerializeField] private RectTransform rect;
    [SerializeField] private float popInSpeed;
    [SerializeField] private Ease easeInType;
    [SerializeField] private Ease easeOutType;

    [Header("The Actions")]
    public List<InputActionReference> Buttons;

    [SerializeField] private string buttonMapReset;
    [SerializeField] private string buttonMapMagnet;

    [Header("Controller")]
    [SerializeField] private Image resetButton;
    [SerializeField] private Image magnetButton;

    [Header("Keyboard")]
    [SerializeField] private GameObject resetKeyboardOverlay;
    [SerializeField] private GameObject magnetKeyboardOverlay;
    [SerializeField] private Text resetKey;
    [SerializeField] private Text magnetKey;

    private bool isKeyboard;

    [SerializeField] private Image resetButtonKey;
    [SerializeField] private Image magnetButtonKey;

    [Header("Scripts")]
    [SerializeField] private uiButtonFinder buttonFinderScript;

    private uiMagnetButton magnetButtonScript;
    // Start is called before the first frame update
    void Start()
    {

        magnetButtonScript = GetComponentInChildren<uiMagnetButton>();

        updateIcons();

        resetKeyboardOverlay.SetActive(true);
        magnetKeyboardOverlay.SetActive(true);
    }

    public void displayButtons() 
    {
        // Slides the holder to anchored y 0; hideButtons moves it to 170.
        rect.DOAnchorPosY(0f, popInSpeed).SetEase(easeInType);
    }

    public void hideButtons()
    {
        rect.DOAnchorPosY(170f, popInSpeed).SetEase(easeOutType);
    }

    public void flushButtons()
    {
        // Passes through to the magnet button child found in Start.
        magnetButtonScript.loseMagnet();
    }

    public void swapControlType(bool usingKeyboard)
    {
        updateIcons();
        if (usingKeyboard == true) 
        {
            resetKeyboardOverlay.SetActive(true);
            magnetKeyboardOverlay.SetActive(true);
        } 
        else 
        {
            resetKeyboardOverlay.SetActive(false);
            magnetKeyboardOverlay.SetActive(false);
        }
    }

    public void updateIcons()
    {

        // The display string covers the action's bindings and is used as the key to find a
        // controller icon.
        buttonMapReset = Buttons[0].action.GetBindingDisplayString(InputBinding.DisplayStringOptions.DontIncludeInteractions);
        buttonMapMagnet = Buttons[1].action.GetBindingDisplayString(InputBinding.DisplayStringOptions.DontIncludeInteractions);

        resetButton.sprite = buttonFinderScript.getControllerIcon(buttonMapReset);
        magnetButton.sprite = buttonFinderScript.getControllerIcon(buttonMapMagnet);

        // Binding index 1 is treated as the keyboard or mouse binding for each action.
        string resetKeyboardKeyName = Buttons[0].action.bindings[1].ToDisplayString(InputBinding.DisplayStringOptions.DontIncludeInteractions);
        string magnetKeyboardKeyName = Buttons[1].action.bindings[1].ToDisplayString(InputBinding.DisplayStringOptions.DontIncludeInteractions);

        Debug.Log(magnetKeyboardKeyName);
        Debug.Log(magnetKeyboardKeyName.Length);

        // If the letter length is 1, it should be the keyboard key. Otherwise it is a mouse button
        if (resetKeyboardKeyName.Length == 1)
        {
            // A one-character key shows a blank key image with the letter written over it.
            resetButtonKey.sprite = buttonFinderScript.getControllerIcon("empty");
            resetKey.text = resetKeyboardKeyName;
        }
        else
        {
            // Longer names get their own icon and no text.
            resetButtonKey.sprite = buttonFinderScript.getControllerIcon(resetKeyboardKeyName);
            resetKey.text = "";
        }

        if (magnetKeyboardKeyName.Length == 1)
        {
            Debug.Log("Writing on the key");
            magnetButtonKey.sprite = buttonFinderScript.getControllerIcon("empty");
            magnetKey.text = magnetKeyboardKeyName;
        } 
        else 
        {
            Debug.Log("Off to find an image");
            magnetButtonKey.sprite = buttonFinderScript.getControllerIcon(magnetKeyboardKeyName);
            magnetKey.text = "";
        }
    }
}
