/*
 * Toggles a rocker button when buttonPressed gets an object in the canTrigger layers: it swaps
 * sprite, colour and light, mirrors the collider child, and fires the matching UnityEvent. After a
 * press it locks until no canTrigger object lies within resetRadius, so an object resting on it
 * can't toggle it again and again. Editor menus toggle state without events or flip the sprite
 * pair. Gizmos draw the reset circle and a line to the first persistent on-event target.
 */
using UnityEngine;
using UnityEngine.Events;

public class rockerButton : MonoBehaviour
{
    public bool buttonIsOn = false;

    [SerializeField]
    private UnityEvent onButtonTurnedOn = new UnityEvent();
    [SerializeField]
    private UnityEvent onButtonTurnedOff = new UnityEvent();

    private bool canPress = true;

    [SerializeField]
    private Color onColour;
    [SerializeField]
    private Color offColour;

    [SerializeField]
    private Sprite onSprite;
    [SerializeField]
    private Sprite offSprite;

    [SerializeField]
    private LayerMask canTrigger;

    [SerializeField]
    private GameObject myCollider;

    [SerializeField]
    private UnityEngine.Experimental.Rendering.Universal.Light2D myLight;

    [SerializeField]
    private SpriteRenderer buttonSprite;

    private bool havePressed = false;


    [SerializeField]
    private float resetRadius;

    private bool objectNearby;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    [ContextMenu("Change Button State")]
    private void swap()
    {
        if(buttonIsOn == true)
        {
            turnButtonOff();
        }
        else
        {
            turnButtonOn();
        }
    }

    [ContextMenu("Flip Button Direction")]
    private void flip()
    {
        if(buttonIsOn == true)
        {
            buttonSprite.sprite = offSprite;

        }
        else
        {
            buttonSprite.sprite = onSprite;
        }

        Sprite savedSprite = onSprite;
        onSprite = offSprite;
        offSprite = savedSprite;
        // Showing the other sprite before the swap keeps the display right for the current state.
        // For example, when on with sprites A and B, B is shown and becomes onSprite.
        myCollider.transform.localScale = new Vector3(-myCollider.transform.localScale.x, 1);
    }
    private void turnButtonOn()
    {
        buttonSprite.sprite = onSprite;
        buttonSprite.color = onColour;
        myLight.enabled = true;
        buttonIsOn = true;
        // Each call negates x and forces y to 1 and z to 0.
        myCollider.transform.localScale = new Vector3(-myCollider.transform.localScale.x, 1);
    }

    
    private void turnButtonOff()
    {
        buttonSprite.sprite = offSprite;
        buttonSprite.color = offColour;
        myLight.enabled = false;
        buttonIsOn = false;
        myCollider.transform.localScale = new Vector3(-myCollider.transform.localScale.x, 1);
    }

    public void buttonPressed(GameObject collidingObject)
    {
        if(IsInLayerMask(collidingObject, canTrigger) && canPress == true)
        {
            if(buttonIsOn == false)
            {
                turnButtonOn();
                
                if(onButtonTurnedOn != null)
                {
                    onButtonTurnedOn.Invoke();
                }
            }
            else
            {
                turnButtonOff();
                if(onButtonTurnedOff != null)
                {
                    onButtonTurnedOff.Invoke();
                }
            }

            // The lock is set on every accepted press, whether it turned the button on or off.
            canPress = false;
            havePressed = true;
        }
    }

    

    public bool IsInLayerMask(GameObject obj, LayerMask layerMask)
    {
        // Shifting 1 by the layer selects its bit; for example, layer 6 tests bit 64 of the mask.
        return ((layerMask.value & (1 << obj.layer)) > 0);
    }

    private void Update()
    {
        // A zero-distance cast acts as an overlap test of the circle at the button's position.
        objectNearby = Physics2D.CircleCast(transform.position, resetRadius, Vector2.zero, 0, canTrigger);

        if(objectNearby == false)
        {
            // havePressed is never cleared, so after the first press canPress is restored on every
            // frame with no nearby object.
            if(havePressed == true)
            {
                canPress = true;
            }
            
        }
    }

    private void OnDrawGizmos()
    {
        if (objectNearby == true)
        {
            Gizmos.color = Color.red;
        }
        else
        {
            Gizmos.color = Color.green;
        }
        
        Gizmos.DrawWireSphere(transform.position, resetRadius);

        Gizmos.color = Color.yellow;
        // Only the first persistent listener is drawn, and a target that is neither a GameObject
        // nor a Component gets no line.
        if(onButtonTurnedOn.GetPersistentEventCount() > 0)
        {
            if(onButtonTurnedOn.GetPersistentTarget(0) != null)
            {
                Object target = onButtonTurnedOn.GetPersistentTarget(0);

                Transform targetedObject = target is GameObject targetGameObject ? targetGameObject.transform : (target is Component targetComponent ? targetComponent.transform : null);

                if (targetedObject != null)
                {
                    Gizmos.color = Color.magenta;
                    Gizmos.DrawLine(transform.position, targetedObject.position);
                }
                
            }
        }
        

    }
}
