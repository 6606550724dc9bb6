using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class pullswitchScript : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer mySR;
    private Rigidbody2D myRB;

    [SerializeField]
    private float distanceToDrop;
    [SerializeField]
    private float speedToDrop;
    [SerializeField]
    private float speedToRise;

    [SerializeField]
    private Ease outEaseType;
    [SerializeField]
    private Ease inEaseType;

    /// <summary>
    /// Rest height of this transform, taken at Start, while the tweens move the child Rigidbody2D.
    /// </summary>
    private float originalHeight;

    [SerializeField]
    public UnityEvent onSwitchTurnedOn = new UnityEvent();
    [SerializeField]
    public UnityEvent onSwitchTurnedOff = new UnityEvent();

    // Start is called before the first frame update
    void Start()
    {
        myRB = GetComponentInChildren<Rigidbody2D>();
        // Both tweens target absolute heights from this value. With originalHeight 3 and
        // distanceToDrop 0.5, the switch drops to 2.5 and rises back to 3.
        originalHeight = transform.position.y;
    }

   public void onGrabbed()
    {
        // Drawn on the Character layer while held, then back behind floor objects on release.
        mySR.sortingLayerName = "Character";
        mySR.sortingOrder = 2;
        // The on event fires only when the drop tween completes, not at the moment of the grab; a
        // rise still running is stopped first.
        myRB.DOKill();
        myRB.DOMoveY(originalHeight - distanceToDrop, speedToDrop).SetEase(outEaseType).OnComplete(()=>switchTurnedOn());
    }
    
   public void onReleased()
    {
        mySR.sortingLayerName = "Behind Floor Objects";
        mySR.sortingOrder = 0;
        // A drop still running is stopped, so its on event doesn't fire after the release.
        myRB.DOKill();
        myRB.DOMoveY(originalHeight, speedToRise).SetEase(inEaseType).OnComplete(() => switchTurnedOff());
    }


    
    public void switchTurnedOn()
    {
        if (onSwitchTurnedOn != null)
        {
            onSwitchTurnedOn.Invoke();
        }
    }

    public void switchTurnedOff()
    {
        if (onSwitchTurnedOff != null)
        {
            onSwitchTurnedOff.Invoke();
        }
    }

    



    // Update is called once per frame
    void Update()
    {
        
    }
}
