using UnityEngine;
using UnityEngine.InputSystem;

// Holds the player's options; the scripts that use them read these fields.
public class optionsManagement : MonoBehaviour
{
    [Header("Controls")]
    public bool ax_ControlTypeToggle;
    public bool ax_ControlTypeStay;
    public bool ax_ControlTypeSnap;
    public bool ax_showQuickArrow = true;
    public float ax_defaultHold = 0.4f;

    [Header("Effects")]
    public bool ax_ShowTrails = true;
    public bool ax_ShowParticles = true;
    public bool ax_screenShakeOn = true;

    [Header("Colours")]
    public bool ax_showSymbols;
    public bool ax_matchColours;
    public Color ax_redMagnetColour = Color.red;
    public Color ax_blueMagnetColour = Color.blue;

    [Header("Language And Audio")]
    public int ax_language;
    public float ax_CharacterAudioLevel = 1f;

    void Update()
    {
        // The hold length is handed on every frame, so a change in the menu reaches the input.
        InputSystem.settings.defaultHoldTime = ax_defaultHold;
    }
}
