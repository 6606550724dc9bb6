/*
 * Mirrors the progressManager's keysCollected array into PlayerPrefs and back, as the ints 1 and 0
 * under "keyCollected " plus the index; the array's current length sets how many entries either
 * pass touches.
 */
using UnityEngine;

// Saves and loads the collected keys of the progressManager beside it.
public class progressSaveLoad : MonoBehaviour
{
    progressManager progressScript;

    void Awake()
    {
        progressScript = GetComponent<progressManager>();
    }

    public void SaveData()
    {
        for (int i = 0; i < progressScript.keysCollected.Length; i++)
        {
            PlayerPrefs.SetInt("keyCollected " + i, progressScript.keysCollected[i] ? 1 : 0);
        }
    }

    public void LoadData()
    {
        for (int i = 0; i < progressScript.keysCollected.Length; i++)
        {
            progressScript.keysCollected[i] = PlayerPrefs.GetInt("keyCollected " + i) == 1;
        }
    }
}
