/*
 * Rotates a wall between 0 and 90 degrees about z with DOTween, alternating direction on each
 * completed spin. The two objPushWallTrigger components fetched in Start decide which side can
 * push next: spinDown arms the top trigger and disarms the side one, and spinUp does the reverse.
 * attemptRotate turns the wall only when nonMagnetic is set. On completion the panels toggle only
 * while the wall is magnetic, then the UnityEvent fires and spun flips.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class objPushWall : MonoBehaviour
{
    public bool nonMagnetic = false;

    private bool spun = false;
    private bool iAmSpinning = false;

    [SerializeField]
    private float howLongToTake;
    [SerializeField]
    private Ease spinDownEase;
    [SerializeField]
    private Ease spinUpEase;

    [SerializeField]
    private GameObject topTrigger;
    [SerializeField]
    private GameObject sideTrigger;
    private objPushWallTrigger topTriggerScript;
    private objPushWallTrigger sideTriggerScript;

    [SerializeField]
    private PanelFunctions topPanel;
    [SerializeField]
    private PanelFunctions sidePanel;

    [SerializeField]
    private UnityEvent onFinshedSpinningDown = new UnityEvent();

    // Start is called before the first frame update
    void Start()
    {
        topTriggerScript = topTrigger.GetComponent<objPushWallTrigger>();
        sideTriggerScript = sideTrigger.GetComponent<objPushWallTrigger>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void attemptRotate()
    {
        if(nonMagnetic == true)
        {
            rotate();
        }
    }

    public void rotate()
    {
        

        // iAmSpinning drops calls to rotate made while a tween runs, so a spin isn't restarted
        // partway through.
        if (iAmSpinning == false)
        {
            if (spun == true)
            {
                spinUp();
            }
            else
            {
                spinDown();
            }
        }    
    }

    public void spinDown()
    {
        topTriggerScript.canBePushed = true;
        sideTriggerScript.canBePushed = false;

        iAmSpinning = true;

        transform.DORotate(new Vector3(0, 0, 90), howLongToTake).SetEase(spinDownEase).OnComplete(() => { finishedSpinning(); });
    }
    public void spinUp()
    {
        topTriggerScript.canBePushed = false;
        sideTriggerScript.canBePushed = true;


        iAmSpinning = true;

        transform.DORotate(new Vector3(0,0,0), howLongToTake).SetEase(spinUpEase).OnComplete(() => { finishedSpinning(); });
    }

    public void finishedSpinning()
    {
        if(nonMagnetic == false)
        {
            topPanel.togglePanelOnOff();
            sidePanel.togglePanelOnOff();
        }
        
        if(onFinshedSpinningDown != null)
        {
            onFinshedSpinningDown.Invoke();
        }

        iAmSpinning = false;
        // spun flips only after the tween ends, so the next rotate picks the other direction. For
        // example, spun false leads to spinDown to 90, spun becomes true, and spinUp runs next.
        spun = !spun;
    }


}
