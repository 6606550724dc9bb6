/*
 * Tracks which of five keys are collected. Start calls LoadData on a sibling progressSaveLoad
 * before counting, and each new key triggers a save.
 */
using UnityEngine;

public class progressManager : MonoBehaviour
{
    public bool[] keysCollected = new bool[5];
    public int totalKeysCollected;

    progressSaveLoad saveLoadScript;

    // Start is called before the first frame update
    void Start()
    {
        saveLoadScript = GetComponent<progressSaveLoad>();
        saveLoadScript.LoadData();

        totalKeysCollected = count(keysCollected, true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// keyID must be 0 to 4, or the array index throws. Collecting the same key twice leaves the
    /// total unchanged but still saves.
    /// </summary>
    public void collectKey(int keyID)
    {
        
        keysCollected[keyID] = true;
        totalKeysCollected = count(keysCollected, true);

        saveLoadScript.SaveData();
    }


    public static int count(bool[] array, bool flag)
    {
        var count = 0;
        for (var i = 0; i < array.Length; i++)
        {
            if (array[i] == flag)
            {
                count++;
            }
        }
        return count;
    }
}
