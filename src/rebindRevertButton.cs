using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class rebindRevertButton : MonoBehaviour
{
    rebindControl myRebinder;

    [SerializeField]
    InputActionAsset defaults;

    

    public string path;
    public string defaultPath;

    // Start is called before the first frame update
    void Start()
    {
        myRebinder = GetComponentInParent<rebindControl>();
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log("Hello?");
        // Refreshed every frame with the display string of the binding that the parent
        // rebindControl points at.
        path = myRebinder.actionToBind.action.bindings[myRebinder.bindingIndex].ToDisplayString();
    }
}
