using UnityEngine;

public class hubDoorSettings : MonoBehaviour
{

    [SerializeField] private string sceneToLoad;

    private hubDoor myDoor;
    private hubDoorScreen myScreen;


    /// <summary>
    /// Runs in Awake so the door and screen have their values before their own Start.
    /// </summary>
    private void Awake()
    {

        myDoor = GetComponentInChildren<hubDoor>();
        myScreen = GetComponentInChildren<hubDoorScreen>();

        myDoor.levelToLoad = sceneToLoad;

        // Only the final character is parsed, so the scene name must end in a digit. "Level3"
        // gives 3, and an empty name throws.
        string levelID = sceneToLoad.Substring(sceneToLoad.Length - 1);

        myScreen.levelKeyID = System.Int32.Parse(levelID);

        
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
