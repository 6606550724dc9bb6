/*
 * Copies the player's options between PlayerPrefs and the optionsManagement found under the object
 * tagged "Manager". Awake finds that component, then overwrites its fields with the saved values,
 * and SaveData writes the same fields back under keys named after them. Bools are stored as the
 * ints 1 and 0, floats and the language as themselves, and each colour as four float keys through
 * saveColour and loadColour. SaveData uses the reference Awake sets, so it can only run after this
 * object has woken.
 */
using UnityEngine;

// Saves the options to PlayerPrefs and loads them when it wakes, before the scripts that read them start.
public class optionsSaveLoad : MonoBehaviour
{
    optionsManagement oms;

    void Awake()
    {
        oms = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<optionsManagement>();

        // Nothing saved yet: the defaults stay.
        if (!PlayerPrefs.HasKey("ax_language"))
        {
            return;
        }
        // A bool reads true only when its stored int is exactly 1, which is the value SaveData
        // writes for true.
        oms.ax_ControlTypeToggle = PlayerPrefs.GetInt("ax_ControlTypeToggle") == 1;
        oms.ax_ControlTypeStay = PlayerPrefs.GetInt("ax_ControlTypeStay") == 1;
        oms.ax_ControlTypeSnap = PlayerPrefs.GetInt("ax_ControlTypeSnap") == 1;
        oms.ax_showQuickArrow = PlayerPrefs.GetInt("ax_showQuickArrow") == 1;
        oms.ax_ShowTrails = PlayerPrefs.GetInt("ax_ShowTrails") == 1;
        oms.ax_ShowParticles = PlayerPrefs.GetInt("ax_ShowParticles") == 1;
        oms.ax_showSymbols = PlayerPrefs.GetInt("ax_showSymbols") == 1;
        oms.ax_screenShakeOn = PlayerPrefs.GetInt("ax_screenShakeOn") == 1;
        oms.ax_matchColours = PlayerPrefs.GetInt("ax_matchColours") == 1;
        oms.ax_redMagnetColour = loadColour("ax_redMagnetColour");
        oms.ax_blueMagnetColour = loadColour("ax_blueMagnetColour");
        oms.ax_language = PlayerPrefs.GetInt("ax_language");
        // optionsManagement passes this hold length to the input system every frame, so a loaded
        // value takes effect from its first Update.
        oms.ax_defaultHold = PlayerPrefs.GetFloat("ax_defaultHold");
        oms.ax_CharacterAudioLevel = PlayerPrefs.GetFloat("ax_CharacterAudioLevel");
    }

    public void SaveData()
    {
        PlayerPrefs.SetInt("ax_ControlTypeToggle", oms.ax_ControlTypeToggle ? 1 : 0);
        PlayerPrefs.SetInt("ax_ControlTypeStay", oms.ax_ControlTypeStay ? 1 : 0);
        PlayerPrefs.SetInt("ax_ControlTypeSnap", oms.ax_ControlTypeSnap ? 1 : 0);
        PlayerPrefs.SetInt("ax_showQuickArrow", oms.ax_showQuickArrow ? 1 : 0);
        PlayerPrefs.SetInt("ax_ShowTrails", oms.ax_ShowTrails ? 1 : 0);
        PlayerPrefs.SetInt("ax_ShowParticles", oms.ax_ShowParticles ? 1 : 0);
        PlayerPrefs.SetInt("ax_showSymbols", oms.ax_showSymbols ? 1 : 0);
        PlayerPrefs.SetInt("ax_screenShakeOn", oms.ax_screenShakeOn ? 1 : 0);
        PlayerPrefs.SetInt("ax_matchColours", oms.ax_matchColours ? 1 : 0);
        saveColour("ax_redMagnetColour", oms.ax_redMagnetColour);
        saveColour("ax_blueMagnetColour", oms.ax_blueMagnetColour);
        PlayerPrefs.SetInt("ax_language", oms.ax_language);
        PlayerPrefs.SetFloat("ax_defaultHold", oms.ax_defaultHold);
        PlayerPrefs.SetFloat("ax_CharacterAudioLevel", oms.ax_CharacterAudioLevel);
    }

    void saveColour(string key, Color colour)
    {
        // For example, Color.red is stored as "ax_redMagnetColour r" = 1, "ax_redMagnetColour g" =
        // 0, "ax_redMagnetColour b" = 0 and "ax_redMagnetColour a" = 1.
        PlayerPrefs.SetFloat(key + " r", colour.r);
        PlayerPrefs.SetFloat(key + " g", colour.g);
        PlayerPrefs.SetFloat(key + " b", colour.b);
        PlayerPrefs.SetFloat(key + " a", colour.a);
    }

    Color loadColour(string key)
    {
        // A component key that was never saved reads as 0.
        return new Color(PlayerPrefs.GetFloat(key + " r"), PlayerPrefs.GetFloat(key + " g"), PlayerPrefs.GetFloat(key + " b"), PlayerPrefs.GetFloat(key + " a"));
    }
}
