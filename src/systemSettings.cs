using UnityEngine;
using UnityEngine.UI;

public class systemSettings : MonoBehaviour
{
    /// <summary>
    /// Tracked separately from Screen.fullScreen and starts true whatever the actual screen mode.
    /// </summary>
    private bool currentlyWindowed = true;
    private Text buttonLabel;

    // Start is called before the first frame update
    void Start()
    {
        buttonLabel = GetComponentInChildren<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void fullScreen()
    {
        if(currentlyWindowed == true)
        {
            currentlyWindowed = false;
            // The label names the mode the next press switches to.
            buttonLabel.text = "Windowed";
        }
        else
        {
            currentlyWindowed = true;
            buttonLabel.text = "Full Screen";
        }

        Screen.fullScreen = !Screen.fullScreen;

        
    }
}
