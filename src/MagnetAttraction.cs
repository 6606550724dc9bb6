using Character;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Turns the magnet's poles toward a chosen direction each physics step and swaps the body's
/// physics settings between free, carried and connected states.
/// </summary>
[SelectionBase]
public class MagnetAttraction : MonoBehaviour
{
    [HeaderAttribute("Components")]
    //These Components are used to manage the direction the magnet points in 
    [SerializeField] private Transform poles;
    private MagnetJuice juiceScript;
    private MagnetConnection connectScript;
    private Throw throwscript; //Used for accessing values of the POINT towards throw mechanic. 
    private Rigidbody2D rb;
    //These Components are used to change the sorting order on the magnets 
    [SerializeField] private SpriteRenderer blueSpriteRenderer;
    [SerializeField] private SpriteRenderer redSpriteRenderer;
    [SerializeField] private SpriteRenderer frameRenderer;

    [HeaderAttribute("Rotation Speed")]
    //These values are used to set how fast the rotation lerps towards a target
    [SerializeField] private float rotateSpeedNormal = 100;
    [SerializeField] private float rotateSpeedHeld = 100;
    [SerializeField] private float rotateSpeedAiming = 5000;
    private float rotateSpeed;
    //Determines the direction we want the magnet to lerp towards at any given time, this will force it to face other directions if we wish 
    private Vector2 direction; 

    [HeaderAttribute("Carrying Stats")]
    //These values are used to store the data that will be changed if the magnet is being held 
    [SerializeField] private PhysicsMaterial2D carryMaterial;
    [SerializeField] private float carryMass;
    [SerializeField] private float carryDrag;
    [SerializeField] private float carryAngularDrag;
    private float normalMass;
    private float normalDrag;
    private float normalAngularDrag;

    //This value is used to store the mass that will be used when the magnet is stuck to a platform, making it more stable and less likely to slide off. 
    [SerializeField] private float connectedMass = 10;
    
    [HeaderAttribute("Attraction Target")]
    //This value is used to check which in game zone the magnet should be feeling an attraction towards. 
    [SerializeField] public string attractTo = "Blue Buffer Zone"; //Thiscontains the string for the tag that the magnet should master
    private float panelDirection; //This value is for getting the angle of the panel were connecting to so the magnet can point at that angle if necessary 
    private Vector3 panelAngle; //This value is a the vector that our target object is at, so we can point towards it 
    private GameObject target; //This value is a the vector that our target object is at, so we can point towards it 
    private Vector2 targetVector; //Our homing target, in 2D vector space.


    [HeaderAttribute("State")]
    //These Values are used to track the current state of the magnet, so we can check to find out if we should be attracting towards a certain direction, or if we should be calculating a direction. 
    public bool magnetIsRed;
    public bool currentlyConnected;
    public bool beingHeld;
    private string currentZone;
    public bool beingAttracted;
    [SerializeField] private float upOffSet = 0.8f;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        juiceScript = GetComponentInChildren<MagnetJuice>();
        connectScript = GetComponent<MagnetConnection>();
        // Needs an object tagged Player with a Throw component in the scene, or Start throws.
        throwscript = GameObject.FindGameObjectWithTag("Player").GetComponent<Throw>();
        //We store our base settings ready for when we need to pick up and drop magnets 
        normalMass = rb.mass;
        normalDrag = rb.drag;
        normalAngularDrag = rb.angularDrag;
    }

    // Update is called once per frame
    void Update()
    {
        // Mirrors MagnetConnection each frame; FixedUpdate only steers while this is false.
        currentlyConnected = connectScript.connected;

        // currentZone holds the tag of the buffer zone the magnet is in, "none" once it leaves.
        if (currentZone != "none")
        {
            //We check if we are supposed to be within the attractable zone 
            if (currentZone == attractTo)
            {
                beingAttracted = true;
            }
            else
            {
                beingAttracted = false;
            }
        }
    }

    private void FixedUpdate()
    {
        if (currentlyConnected == false)
        {
            if (beingHeld == true)
            {
                //If the magnet is being held, and is not being attracted - we should manage aiming 
                if (beingAttracted == false)
                {
                    //If the player is aiming & fast enough, we should point the magnet opposite the aim, otherwise it points up. 
                    if (throwscript.currentlyAiming == true && throwscript.tooWeak == false && throwscript.dir_Actual.y > -0.3f)
                    {
                        pointOppositeAim();
                    }
                    else
                    {
                        pointUp(true);
                    }
                }

            }
            else
            {
                //If the magnet is not being held, and we are either not being attracted, or we are being attracted but we don't have a Target Object to head towards yet...
                //Point magnet up directly 
                if (beingAttracted == false || (target != null && beingAttracted == true) == false)
                {
                    pointUp(false);
                }
            }
            //Once we've got our direction required, rotate our rigidbody towards it 
            float cross = Vector3.Cross(direction, poles.up).z;
            // rotateSpeed is only set by pointUp or pointOppositeAim, so this uses whichever ran
            // last.
            rb.angularVelocity = -cross * rotateSpeed;

        } //end of contitional statment for if the magnet is not connected

    } //end of fixeupdate 

    void pointTowardsObject( ) //Method is for fully pointing at a target object 
    {

        targetVector = panelAngle;
        direction = targetVector - (Vector2)poles.transform.position;
    } //End of pointTowardsObject method 

    void pointUp(bool magnetIsHeld) //Method is for forcing magnet to point straight up again, primarily used to clear previous attraction 
    {
        if (magnetIsHeld)
        {
            rotateSpeed = rotateSpeedHeld;
        }
        else
        {
            rotateSpeed = rotateSpeedNormal;
        }
        
        
        // A point upOffSet below the centre, e.g. 0.8 below; aiming the poles from it means the
        // result depends on where poles sits relative to the body.
        Vector2 targetPosition = new Vector2(transform.position.x, transform.position.y - upOffSet);
        //Really simple code, possibly redundant, return a vector facing up regardless 
        direction = targetPosition - (Vector2)poles.transform.position;
    } //End of pointUp method 
    void pointOppositeAim()
    {
        rotateSpeed = rotateSpeedAiming;

        Vector2 targetPosition;
        //Ok so this looks scary but don't panic...
        //Essentially, we use the Direction Vector from our throwscript (dir_Actual) to make a target position that'd be above us if we were aiming upwards to throw.
        //From here, we then get a direction from this target position towards the player so that the magnet points downwards, opposite of the push from the player
        targetPosition.x = throwscript.dir_Actual.x * 3;
        // Mirrors the aim vertically, e.g. dir_Actual (1, 0.5) gives (3, -1.5).
        targetPosition.y = (-throwscript.dir_Actual.y) * 3;

        // The two position terms cancel, so direction is just -targetPosition, e.g. (-3, 1.5) for
        // the example above.
        direction = (Vector2)transform.position - targetPosition - (Vector2)transform.position;

    }

    /// <summary>
    /// Only exact 270, 0 and 180 map to a direction; any other angle gives zero.
    /// </summary>
    Vector2 getDirection(float angle)
    {
        if (angle == 270)
        {
            return Vector2.down;
        }
        else if (angle == 0)
        {
            return Vector2.right;
        }
        else if (angle == 180)
        {
            return Vector2.left;
        }
        else
        {
            return Vector2.zero;
        }
    }
    /// <summary>
    /// Connected wins over held: a connected magnet always gets connectedMass with normal drag and
    /// no material.
    /// </summary>
    public void setMagnetGravity(bool connected)
    {
        if (connected == false)
        {
            if (beingHeld == false)
            {
                rb.mass = normalMass;
                rb.drag = normalDrag;
                rb.angularDrag = normalAngularDrag;

                rb.sharedMaterial = null;

            }
            else {
                rb.mass = carryMass;
                rb.drag = carryDrag;
                rb.angularDrag = carryAngularDrag;

                rb.sharedMaterial = carryMaterial;
            }
        }
        else
        {
            rb.mass = connectedMass;
            rb.drag = normalDrag;
            rb.angularDrag = normalAngularDrag;

            rb.sharedMaterial = null;

        }
        
    }

    /// <summary>
    /// Sorting layer and order follow the carrier so the magnet draws with it; order must leave
    /// room for order + 1.
    /// </summary>
    public void PickUp(string layer, int order)
    {
        juiceScript.pickupEffects(magnetIsRed);

        beingHeld = true;
        setMagnetGravity(false);
        frameRenderer.sortingLayerName = layer;
        frameRenderer.sortingOrder = order + 1; //for the Player canvas to be slightly ahead of the core magnet 

        blueSpriteRenderer.sortingLayerName = layer;
        blueSpriteRenderer.sortingOrder = order;

        redSpriteRenderer.sortingLayerName = layer;
        redSpriteRenderer.sortingOrder = order;
    }
    /// <summary>
    /// beingHeld is cleared before setMagnetGravity so it picks the free or connected settings, not
    /// the carry ones.
    /// </summary>
    public void PutDown()
    {
        beingHeld = false;
        if (currentlyConnected == false)
        {
            setMagnetGravity(false);
            juiceScript.throwEffects(true);
        }
        else
        {
            setMagnetGravity(true);
            juiceScript.throwEffects(false);
        }

        // Only the layer is reset; sorting orders keep the values set in PickUp.
        blueSpriteRenderer.sortingLayerName = "Magnet";

        redSpriteRenderer.sortingLayerName = "Magnet";

        frameRenderer.sortingLayerName = "Magnet";
    }


    //a key feature of the Magnet mechanic is to detect whether we are supposed to be feeling an attraction or not in different zones. 
    #region Trigger Checking 
    //These Triggers are used to check which in game zone the magnet should be feeling an attraction towards. 
    private void OnTriggerStay2D(Collider2D collision)
    {
        //We only check to see if the trigger zones are from the player's attraction zone, or 'Buffer Zone'
        if (collision.gameObject.tag == "Red Buffer Zone" || collision.gameObject.tag == "Blue Buffer Zone")
        {
            if(beingHeld == false)
            {
                juiceScript.attractedEffects();
            }
            
            //if the attraction is one that is allowed, we store it's value in a Zone string variable 
            currentZone = collision.gameObject.tag;
            beingAttracted = currentZone == attractTo;

            //We get a GameObject which acts as a target that the magnet can head towards, the collider's parent.
            target = collision.gameObject.transform.parent.gameObject;

            //We store that GameObjects Euler rotation so that we can point towards that angle if needed
            panelAngle = collision.gameObject.transform.rotation.eulerAngles;

            //We store the angle the panel's effector is heading in
            panelDirection = collision.gameObject.GetComponent<AreaEffector2D>().forceAngle;
        }
        
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        //If the object we are exiting is a player attraction zone, we can set the magnet back to state whereby it believes it is not being attracted anymore.
        if (collision.gameObject.tag == "Red Buffer Zone" || collision.gameObject.tag == "Blue Buffer Zone")
        {
            currentZone = "none";
            beingAttracted = false;
            target = null;
        }

        // Runs on leaving any trigger, not just buffer zones, and its StopAllCoroutines also ends
        // the land squeeze.
        juiceScript.unattractedEffects();
        
    }

    #endregion

    private void OnDrawGizmos()
    {
        //Draw the raycast which gives us magnet's current facing position 
        Gizmos.color = Color.green;
        Gizmos.DrawLine(transform.position, (Vector2)transform.position + direction);
    }
}
