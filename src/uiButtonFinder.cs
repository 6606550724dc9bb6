/*
 * Maps binding display names to sprites in buttonSprites by fixed index. Different device names
 * for the same button share one entry. Any name not listed falls back to index 35. The highest
 * index used is 38, so the list needs at least 39 sprites in exactly this order.
 */
using System.Collections.Generic;
using UnityEngine;

public class uiButtonFinder : MonoBehaviour
{
    /// <summary>
    /// Positions are a contract with the switch below. Reordering the list changes which icon each
    /// name gets.
    /// </summary>
    public List<Sprite> buttonSprites;

    public Sprite getControllerIcon(string buttonMap)
    {
        // Matches exact, case-sensitive strings, so "space" would fall to the default icon.
        switch(buttonMap)
        {
            case "Triangle":
                return buttonSprites[0];
            case "Square":
                return buttonSprites[1];
            case "Circle":
                return buttonSprites[2];
            case "Cross":
                return buttonSprites[3];
            case "L1":
                return buttonSprites[4];
            case "L2":
                // Indices are not in name order: L1 uses 4, R1 uses 5, L2 uses 6 and R2 uses 7.
                return buttonSprites[6];
            case "L3":
            case "Left Stick Press":
                return buttonSprites[8];
            case "R1":
                return buttonSprites[5];
            case "R2":
                return buttonSprites[7];
            case "R3":
            case "Right Stick Press":
                return buttonSprites[17];
            case "Left Bumper":
            case "LB":
                return buttonSprites[13];
            case "Left Trigger":
            case "LT":
                return buttonSprites[15];
            case "Right Bumper":
            case "RB":
                return buttonSprites[14];
            case "Right Trigger":
            case "RT":
                return buttonSprites[16];
            case "Y":
                return buttonSprites[9];
            case "X":
                return buttonSprites[10];
            case "B":
                return buttonSprites[11];
            case "A":
                return buttonSprites[12];
            case "L":
                return buttonSprites[22];
            case "R":
                return buttonSprites[23];
            case "ZL":
                return buttonSprites[25];
            case "ZR":
                return buttonSprites[24];
            case "Touchpad Press":
                return buttonSprites[37];
            case "listening":
                return buttonSprites[36];
            case "Shift":
            case "Right Shift":
            case "Left Shift":
                return buttonSprites[27];
            case "Control":
            case "Ctrl":
            case "Right Control":
            case "Left Control":
                return buttonSprites[28];
            case "Alt":
            case "Right Alt":
            case "Left Alt":
                return buttonSprites[34];
            case "System":
            case "Right System":
            case "Left System":
                return buttonSprites[29];
            case "Space":
                return buttonSprites[30];
            case "Tab":
                return buttonSprites[33];
            case "Enter":
                return buttonSprites[32];
            // tutorialPopup asks for this one to get the blank keycap that single-letter keys are
            // written on.
            case "empty":
                return buttonSprites[38];
        }
        // Default for every unlisted name, including any keyboard key not named above.
        return buttonSprites[35];
    }
}
