/*
 * Runs a floor button that objects on the canTrigger layers press by entering its trigger. On
 * entry the button cap tweens down and its colour and light fade to the opposite state. When the
 * move ends, pressFinished raises onButtonPressed and flips buttonIsOn, so each press toggles the
 * button. Every frame a circle check looks for those objects around the button; once none remain,
 * a pressed button tweens back up and raises onButtonReset. The pressingInProgress and
 * resettingInProgress flags stop overlapping tweens of each kind.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Experimental.Rendering.Universal;

public class buttonScript : MonoBehaviour
{
    public bool buttonIsOn;
    [SerializeField] private Color onColour;
    [SerializeField] private Color offColour;

    [SerializeField] private LayerMask canTrigger;
    [SerializeField] private Light2D myLight;
    [SerializeField] private Transform buttonTransform;
    [SerializeField] private SpriteRenderer buttonSprite;
    [SerializeField] private float pressDistance;
    private float originalDistance;
    [SerializeField] private float pressSpeed;
    [SerializeField] private Ease pressEase;
    [SerializeField] private float resetRadius;
    private bool objectNearby;

    [SerializeField] private UnityEvent onButtonPressed = new UnityEvent();
    [SerializeField] private UnityEvent onButtonReset = new UnityEvent();

    public bool buttonIsUp = true;
    void Start()
    {
        originalDistance = this.transform.position.y;
    }

    /// <summary>
    /// Editor shortcut that snaps the cap down and turns the button on at once, with no tween and
    /// without raising onButtonPressed. Update then raises the cap again unless a triggering object
    /// is inside resetRadius.
    /// </summary>
    [ContextMenu("Push Button In")]
    private void push() 
    {
        buttonTransform.localPosition = new Vector3(0, -pressDistance);
        buttonIsUp = false;
        buttonIsOn = true;
        buttonSprite.color = onColour;
        myLight.enabled = true;
    }
    void Update()
    {
        // A zero direction and a zero distance make this cast an overlap test of a circle of
        // resetRadius at the button's position.
        objectNearby = Physics2D.CircleCast(this.transform.position,resetRadius,Vector2.zero, 0, canTrigger);
        if (!buttonIsUp && !objectNearby)
        {
            resetButton();
        }
           
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (IsInLayerMask(collision.gameObject, canTrigger) && buttonIsUp && !pressingInProgress)
        {
            pressingInProgress = true;
            buttonTransform.DOLocalMoveY(-pressDistance, pressSpeed).SetEase(pressEase).OnComplete(pressFinished);
            // Colour and light follow the state before the press: a button that is on fades to
            // offColour, and pressFinished then sets buttonIsOn to false.
            if (buttonIsOn)
            {
                DOTween.To(() => buttonSprite.color, x => buttonSprite.color = x, offColour, .1f)
                .OnComplete(() => {  myLight.enabled = false; });

            }
            else 
            {
                DOTween.To(() => buttonSprite.color, x => buttonSprite.color = x, onColour, .1f)
                .OnComplete(() => { myLight.enabled = true; });
            }
            
        }
    }
    public void pressFinished()
    {
        Debug.Log("Button pressed");
        onButtonPressed?.Invoke();
        // buttonIsUp becomes false only here; pressingInProgress keeps a second trigger entry
        // during the press tween from starting another press.
        buttonIsUp = false;
        pressingInProgress = false;
        if (buttonIsOn)
        {
            buttonIsOn = false;
        }
        else 
        {
            buttonIsOn = true;
        }
        
    }
    bool pressingInProgress;
    bool resettingInProgress;
    public void resetButton()
    {
        if (!buttonIsUp && !resettingInProgress)
        {
            resettingInProgress = true;
            // Returns the cap to local y 0, the position it is pressed down from.
            buttonTransform.DOLocalMoveY(0, pressSpeed).SetEase(pressEase).OnComplete(resetFinished);
        }
    }
    void resetFinished() 
    {
        onButtonReset?.Invoke();
        buttonIsUp = true;
        resettingInProgress = false;
    }
    public bool IsInLayerMask(GameObject obj, LayerMask layerMask)
    {
        // Tests the bit for the object's layer. For example, layer 3 gives 1 << 3 = 8, which is
        // nonzero after the AND only if the mask includes layer 3.
        return ((layerMask.value & (1 << obj.layer)) > 0);
    }
    private void OnDrawGizmos()
    {
        if (objectNearby)
        {
            Gizmos.color = Color.red;
        }
        else 
        {
            Gizmos.color = Color.green;
        }
        Gizmos.DrawWireSphere(this.transform.position, resetRadius);
        Gizmos.color = Color.yellow;
        // Draws a magenta line to the object of the first persistent onButtonPressed listener, so
        // the scene view shows what the button drives.
        if (onButtonPressed.GetPersistentEventCount() != 0)
        {
            if (onButtonPressed.GetPersistentTarget(0) != null)
            {
                UnityEngine.Object target = onButtonPressed.GetPersistentTarget(0);
                // A listener that is not a component, such as a GameObject target, gets no line.
                Component script = target as Component;
                if (script == null)
                {
                    return;
                }
                Gizmos.color = Color.magenta;
                Gizmos.DrawLine(this.transform.position, script.transform.position);
            }
        }
    }
}
