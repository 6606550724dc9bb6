using DG.Tweening;
using UnityEngine;

public class Doors : MonoBehaviour
{

    [SerializeField] private movingBox topDoor;
    [SerializeField] private movingBox bottomDoor;

    [SerializeField] private float speedToMove;
    [SerializeField] private Ease easeType;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Both halves share one speed and ease so they move in step.
    /// </summary>
    void OnValidate()
    {
        topDoor.speedToMove = speedToMove;
        topDoor.easeType = easeType;

        bottomDoor.speedToMove = speedToMove;
        bottomDoor.easeType = easeType;
    }

    /// <summary>
    /// Each half moves to whichever target it is not at.
    /// </summary>
    public void toggleDoors()
    {
        topDoor.moveToOtherTarget();
        bottomDoor.moveToOtherTarget();
    }
}
