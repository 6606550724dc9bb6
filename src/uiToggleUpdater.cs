/*
 * Makes an options toggle mirror one boolean setting from optionsManagement. Every frame, isOn is
 * overwritten with the setting chosen by thisToggle, so the toggle shows whatever the options hold
 * rather than keeping its own state.
 */
using UnityEngine;
using UnityEngine.UI;

public class uiToggleUpdater : MonoBehaviour
{
    private Toggle myToggle;
    [SerializeField] private optionsManagement oms;
    [SerializeField] private ToggleType thisToggle;
    /// <summary>
    /// The serialized thisToggle stores the position of a value in this list, so inserting a value
    /// shifts existing selections.
    /// </summary>
    private enum ToggleType
    {
        Toggle,
        Stay,
        Snap,
        QuickArrow,
        ShowTrails,
        ShowParticles,
        MatchColour,
        screenShake,
        showSymbols
    }
    private void Start()
    {
        myToggle = GetComponent<Toggle>();
    }
    private void Update()
    {
        // Setting isOn to a different value raises the toggle's onValueChanged, so its listeners
        // fire whenever the options change underneath it.
        myToggle.isOn = currentToggleStatus(thisToggle);
    }
    private bool currentToggleStatus(ToggleType toggleToCheck)
    {
        switch (toggleToCheck)
        {
            case ToggleType.Toggle:
                return oms.ax_ControlTypeToggle;
            case ToggleType.Stay:
                return oms.ax_ControlTypeStay;
            case ToggleType.Snap:
                return oms.ax_ControlTypeSnap;
            case ToggleType.QuickArrow:
                return oms.ax_showQuickArrow;
            case ToggleType.ShowTrails:
                return oms.ax_ShowTrails;
            case ToggleType.ShowParticles:
                return oms.ax_ShowParticles;
            case ToggleType.MatchColour:
                return oms.ax_matchColours;
            case ToggleType.screenShake:
                return oms.ax_screenShakeOn;
            case ToggleType.showSymbols:
                return oms.ax_showSymbols;
            default:
                // A type with no case reads as off.
                return false;
        }
    }
}
