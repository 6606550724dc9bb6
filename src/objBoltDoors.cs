/*
 * Slides a top and bottom door apart and back together with DOTween, tracking in doorState whether
 * they are open, closed or mid-move. ToggleDoors, OpenDoors and CloseDoors act only from a settled
 * state and tween both doors over openDuration. The bottom door's completion callback then sets
 * the final state. With overrideChanging set, the final state is assigned at once, so new calls
 * are accepted while the doors still move.
 */
using DG.Tweening;
using UnityEngine;

public class objBoltDoors : MonoBehaviour
{
    [SerializeField] private float openAmount;
    [SerializeField] private float openDuration;
    [SerializeField] private bool overrideChanging;

    [SerializeField] private GameObject topDoor;
    [SerializeField] private GameObject bottomDoor;

    [ContextMenu("open")]
    private void open()
    {
        OpenDoors();
    }

    [ContextMenu("close")]
    private void close()
    {
        CloseDoors();
    }

    public enum doorStates
    { 
        open,
        closed,
        changing
    }
    public doorStates doorState = doorStates.closed;

    void Start()
    {
    }

    void Update()
    {
        
    }

    public void ToggleDoors()
    { 
        // In the changing state neither branch runs, so a toggle made during a move is ignored.
        if(doorState == doorStates.closed)
        {
            OpenDoors();
        }
        else if(doorState == doorStates.open)
        {
            CloseDoors();
        }
    }

    public void CloseDoors()
    {
        if(doorState == doorStates.open)
        {
            if(overrideChanging == false)
            {
                doorState = doorStates.changing;
            }
            else
            {
                doorState = doorStates.closed;
            }

            // Targets come from the doors' positions when the call is made: opening moves the top
            // door up by openAmount and the bottom door down, and closing reverses this. For
            // example, a top door at y 3 with openAmount 2 goes to 5, then back to 3.
            topDoor.transform.DOMoveY(topDoor.transform.position.y - openAmount, openDuration).SetEase(Ease.InOutQuart);
            bottomDoor.transform.DOMoveY(bottomDoor.transform.position.y + openAmount, openDuration).SetEase(Ease.InOutQuart).OnComplete(() => { CloseOnComplete(); });
        }
    }

    public void OpenDoors()
    {
        if (doorState == doorStates.closed)
        {
            if (overrideChanging == false)
            {
                doorState = doorStates.changing;
            }
            else
            {
                doorState = doorStates.open;
            }

            topDoor.transform.DOMoveY(topDoor.transform.position.y + openAmount, openDuration).SetEase(Ease.InOutQuart);
            bottomDoor.transform.DOMoveY(bottomDoor.transform.position.y - openAmount, openDuration).SetEase(Ease.InOutQuart).OnComplete(() => { OpenOnComplete(); });
        }
    }

    public void OpenOnComplete()
    {

        doorState = doorStates.open;
    }
    public void CloseOnComplete()
    {

        doorState = doorStates.closed;
    }
}
