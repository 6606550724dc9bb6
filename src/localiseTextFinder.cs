/*
 * Sets a UI Text label to the entry localisedTextID of the chosen language's string list. Start
 * finds the list and options on the object tagged "Manager", so updateText works only after Start
 * has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class localiseTextFinder : MonoBehaviour
{

    private Text myLabel;

    private localiseLanguageList languages;
    private optionsManagement optionsScript;

    [SerializeField] int localisedTextID;

    public int debugLanguage;

    // Start is called before the first frame update
    void Start()
    {

        // Needs one object tagged "Manager" holding both components among its children.
        GameObject managerObject = GameObject.FindGameObjectWithTag("Manager");
        languages = managerObject.GetComponentInChildren<localiseLanguageList>();
        optionsScript = managerObject.GetComponentInChildren<optionsManagement>();

        myLabel = GetComponent<Text>();

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void updateText()
    {

        // Language index 1 and text ID 3 read languages[1].menuItems[3].
        myLabel.text = languages.languages[optionsScript.ax_language].menuItems[localisedTextID];

    }
}
