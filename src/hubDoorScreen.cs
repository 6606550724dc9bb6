/*
 * Hides the screen object at start when the progress manager records the key numbered levelKeyID
 * as collected; this needs a Manager-tagged object in the scene.
 */
using UnityEngine;

public class hubDoorScreen : MonoBehaviour
{
    progressManager progressScript;
    [SerializeField] public int levelKeyID;
    [SerializeField] private GameObject screen;
    void Start()
    {
        progressScript = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<progressManager>();
        if (progressScript.keysCollected[levelKeyID])
        {
            screen.SetActive(false);
        }
    }

    void Update()
    {
        
    }
}
