/*
 * HUD button that tints to the current magnet's colour. addMagnet stores the magnet and its
 * MagnetState and shows the input overlay. Update then paints blue for the Blue state and red for
 * any other state. loseMagnet clears the references, greys the button and hides the overlay. The
 * red and blue colours are copied from optionsManagement by updateColours.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem.LowLevel;
using UnityEngine.UI;

public class uiMagnetButton : MonoBehaviour
{
    [Header("Components To Fill")]

    [SerializeField] Image magnetButtonSprite;
    [SerializeField] optionsManagement optionsScript;
    [SerializeField] Color offColour;
    [SerializeField] GameObject inputOverlay;
    Color redColour;
    Color blueColour;

    [Header("Debug")]

    public bool magnetIsAwake;
    public GameObject currentMagnet; //Current magnet object, if applicable!
    MagnetState currentMagnetStateScript;
    public MagnetState.States magnetState;

    private void Start()
    {
        magnetButtonSprite.color = offColour;
        // The colours are cached copies, so updateColours must run again after the options change.
        // loseMagnet also refreshes them.
        updateColours();
    }

    private void Update()
    {
        if (magnetIsAwake)
        {
            // Any state other than Blue, not only red, shows the red colour.
            if (currentMagnetStateScript.currentState == MagnetState.States.Blue)
            {
                magnetButtonSprite.color = blueColour;
            }
            else
            {
                magnetButtonSprite.color = redColour;
            }
        }
    }

    public void updateColours()
    {
        redColour = optionsScript.ax_redMagnetColour;
        blueColour = optionsScript.ax_blueMagnetColour;
    }

    public void addMagnet(GameObject newMagnet)
    {
        magnetIsAwake = true;
        inputOverlay.SetActive(true);

        currentMagnet = newMagnet;
        // newMagnet must carry a MagnetState, because Update reads it every frame once
        // magnetIsAwake is true.
        currentMagnetStateScript = currentMagnet.GetComponent<MagnetState>();
    }

    public void loseMagnet()
    {
        updateColours();

        magnetButtonSprite.color = offColour;
        inputOverlay.SetActive(false);

        magnetIsAwake = false;
        currentMagnet = null;
        currentMagnetStateScript = null;
    }
}
