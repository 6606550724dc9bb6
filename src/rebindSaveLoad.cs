using UnityEngine;
using UnityEngine.InputSystem;

// Saves the binding overrides of the character's actions and puts the saved ones back on them.
public class rebindSaveLoad : MonoBehaviour
{
    // Set by the character's Pause when it wakes.
    public PlayerInput pi;

    // The character in the first scene wakes before any Start, so pi is set by now; the overrides
    // go on before the prompts draw their icons.
    void Start()
    {
        foreach (InputActionMap map in pi.actions.actionMaps)
        {
            foreach (InputAction action in map.actions)
            {
                for (int i = 0; i < action.bindings.Count; i++)
                {
                    string path = PlayerPrefs.GetString(map.name + "/" + action.name + "/" + i);
                    if (path != "")
                    {
                        action.ApplyBindingOverride(i, path);
                    }
                }
            }
        }
    }

    public void saveAllRebinds()
    {
        // An empty path means no override.
        foreach (InputActionMap map in pi.actions.actionMaps)
        {
            foreach (InputAction action in map.actions)
            {
                for (int i = 0; i < action.bindings.Count; i++)
                {
                    PlayerPrefs.SetString(map.name + "/" + action.name + "/" + i, action.bindings[i].overridePath ?? "");
                }
            }
        }
    }
}
