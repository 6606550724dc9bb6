using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;


public class debugXbox : MonoBehaviour
{

    public InputActionReference actionToDebug;
    public Text myTextBox;
    
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Shows the action's current binding text each frame, so rebinds appear at once.
        myTextBox.text = actionToDebug.action.GetBindingDisplayString(InputBinding.DisplayStringOptions.DontIncludeInteractions);
    }
}
