/*
 * Raises and lowers a set of shutters and guards a level door behind them. openDoor and closeDoor
 * each kill any running shutter tween before starting their own. The door trigger is enabled only
 * when an opening tween finishes and is disabled as soon as closing starts. When a layer 10 object
 * touches the enabled trigger, the transition manager is asked to load levelToLoad.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.InputSystem;

public class hubDoor : MonoBehaviour
{
    [SerializeField] private Transform shutters;
    [SerializeField] private float distanceToLift;
    [SerializeField] private float durationToLift;
    [SerializeField] private Ease easeForLift;
    private Tween doorsMoving;

    private transitionManager transitionM;
    
    [SerializeField] private BoxCollider2D myDoorTrigger;
    
    private float originalHeight;
    [SerializeField] public string levelToLoad;
    void Start()
    {
        if (GameObject.FindGameObjectWithTag("Manager") != null)
        {
            transitionM = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<transitionManager>();
        }
        // The world y at start is the closed height; opening moves the shutters to this value plus
        // distanceToLift.
        originalHeight = shutters.transform.position.y;
    }
    void Update()
    {
        
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 10)
        {
            // Without a Manager there is no transition to load the level by.
            if (transitionM != null)
            {
                transitionM.loadNewLevel(levelToLoad,transitionManager.TransitionType.Magnet);
            }
            // Disabling the trigger lets the load start only once, until the door finishes opening
            // again.
            myDoorTrigger.enabled = false;
        }
    }
    public void openDoor() 
    {
        if ((doorsMoving != null) && (doorsMoving.IsPlaying()))
        {
            // Kill does not run OnComplete, so an interrupted opening leaves the trigger disabled.
            doorsMoving.Kill();
        }
        doorsMoving = shutters.DOMoveY(originalHeight + distanceToLift, durationToLift).SetEase(easeForLift).OnComplete(doorOpened);
    }
    public void closeDoor()
    {
        if ((doorsMoving != null) && (doorsMoving.IsPlaying()))
        {
            doorsMoving.Kill();
        }
        Debug.Log("Setting doorway to INACTIVE");
        myDoorTrigger.enabled = false;
        doorsMoving = shutters.DOMoveY(originalHeight, durationToLift).SetEase(easeForLift).OnComplete(doorClosed);
    }
    void doorOpened() 
    {
        Debug.Log("Setting doorway to ACTIVE");
        myDoorTrigger.enabled = true;
        
    }
    void doorClosed() 
    {
        
    }
}
