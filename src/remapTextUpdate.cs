using UnityEngine;
using UnityEngine.UI;

public class remapTextUpdate : MonoBehaviour
{
    [SerializeField] private Text myTextBox;
    [SerializeField] private optionsManagement optionsScript;
    [SerializeField] private string stringOne;
    [SerializeField] private string stringTwo;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Re-chosen every frame, so changing ax_ControlTypeToggle updates the label without any
        // event. stringTwo is shown when it is true.
        if (optionsScript.ax_ControlTypeToggle == true)
        {
            myTextBox.text = stringTwo;
        }
        else
        {
            myTextBox.text = stringOne;
        }
    }

    private void OnEnable()
    {

    }
}
