using UnityEngine;
using UnityEngine.InputSystem;

// A rebind row in the options menu: the action and which of its bindings it changes.
public class rebindControl : MonoBehaviour
{
    public InputActionReference actionToBind;
    public int bindingIndex;
}
