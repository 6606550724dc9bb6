using Character;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Owns the attach and detach of the magnet to metal panels tagged attatchTo, including layers,
/// parenting and the bounce on release.
/// </summary>
public class MagnetConnection : MonoBehaviour
{
    //These Values are used to store IDs to look for when connecting and disconnecting 
    [HeaderAttribute("Connection")]
    [SerializeField] public string attatchTo = "Metallic Blue";


    #region Variables
    [HeaderAttribute("Components")]
    //These Components are used to interact with the correct platform, for juice or to control the platform it's connected to 
    private MagnetJuice juiceScript;
    private FixedJoint2D myJoint;
    private Rigidbody2D myRB;
    [SerializeField] private GameObject myPlatform;
    [SerializeField] private GameObject myPickUp;
    private MagnetAttraction attractScript;
    private Throw throwScript; //A value is used to store a throw script so that in certain circumstances we can stop the player from holding the magnet, so that when they connect and disconnect from the magnet they do not continue to hold it.
    [SerializeField] private GameObject myPoles; //A value mapping the Poles GameObject for changing Layers between different types of connection  
    private int myPolesBackup; //used as an original value to return our Magnet Poles' layer to.


    //These Values specifically relate to when in the platform we want to force our magnet to rotate to make it tidier 
    private bool forceRotation;
    private float rotationData;

    //We store the target object only 
    private GameObject targetObject;

    #region State
    public bool connected;
    //These Values determine what the state is at any given time 
    private bool coolingDownDisconnect;



    //These Values are used to determine if the raycast is detecting a suitable platform to the bottom of the magnet 
    public bool touchingMagneticSurface;
    public float checkRadius; // Used for checking up from the magnet for a suitable platform to
    public LayerMask panelSurfaces;
    #endregion

    private bool desireBounce;
    [HeaderAttribute("Disconnection")]
    [SerializeField] private float bouceBack = 1f;

    //Used for storing values needed for cooldowns 
    [HeaderAttribute("Cooldowns")]
    [SerializeField] private float disconnectCooldown;
    public bool disconnectCooldownOver;
    #endregion

    // Start is called before the first frame update
    void Start()
    {
        //Gets all my required components 
        myJoint = GetComponent<FixedJoint2D>();
        myRB = GetComponent<Rigidbody2D>();
        throwScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Throw>();
        attractScript = GetComponent<MagnetAttraction>();
        juiceScript = GetComponentInChildren<MagnetJuice>();
    }

    // Update is called once per frame
    void Update()
    {
        // A zero-distance cast acts as an overlap test of a circle of checkRadius.
        touchingMagneticSurface = Physics2D.CircleCast(transform.position, checkRadius, Vector2.zero, 0, panelSurfaces);

        // disconnectCooldown holds an absolute time, set to now + 0.02 on disconnect.
        if (Time.time >= disconnectCooldown)
        {
            coolingDownDisconnect = false;
        }
    }

    private void FixedUpdate()
    {
        if (desireBounce == true)
        {
            //This code makes the magnet bounce backwards a little so that the player knows they've successfully disconnected
            myRB.AddForce((transform.up + Vector3.down) * -bouceBack, ForceMode2D.Impulse);
            desireBounce = false;
        }

        if(forceRotation == true)
        {
            // Runs each physics step while forceRotation is set, so targetObject must stay
            // non-null until DisconnectMagnet clears the flag.
            transform.rotation = Quaternion.Euler(0, 0, targetObject.transform.eulerAngles.z);
        }

    }

    private void connectMagnet(GameObject collision)
    {
        juiceScript.connectEffects();

        connected = true;
        disconnectCooldownOver = false;

        //We set our poles layer to Connected, so that it won't attract but it will repel. This prevents scrambled attraction when repositioning the magnet's angle 
        myPolesBackup = myPoles.layer;
        myPoles.layer = 1; //We set our poles to a new layer to stop their direction 


        targetObject = collision;
        gameObject.layer = 15; //magnet layer when attached to elements (on a second thought I think I should change this back to magnet....)

        // Kinematic before parenting so the body follows the panel instead of being pushed by
        // physics.
        myRB.isKinematic = true;
        myRB.velocity = Vector2.zero;
        transform.parent = targetObject.transform;

        //We Check for connection data to get any values that the player would need to know when connecting and changing colours 
        if (targetObject.GetComponent<PanelConnectionData>() != null)
        {
            takeConnectionData();
        }

        // Runs last so connected mass applies after any pick-up was dropped in takeConnectionData.
        attractScript.setMagnetGravity(true);
    }

    void takeConnectionData()
    {
        //we store the component and provide the magnet data to the currentTargetObject evetn 
        PanelConnectionData connectionData = targetObject.GetComponent<PanelConnectionData>();
        connectionData.connectMagnet(this);

        // X and Y are forced independently; a value not forced keeps the current local position.
        if (connectionData.forcePositionOnPanel == true || connectionData.forceDistanceFromPanel == true || connectionData.constrainPositionInRange == true)
        {
            //we alter the position of the magnet to conform with the position desired by the panel 
            Vector2 targetPosition;

            if (connectionData.forcePositionOnPanel == true)
            {
                targetPosition.x = connectionData.connectionPointPosition;
            }
            else
            {
                targetPosition.x = transform.localPosition.x;
            }
            if (connectionData.forceDistanceFromPanel == true)
            {
                targetPosition.y = connectionData.connectionPointDistance;
            }
            else
            {
                targetPosition.y = transform.localPosition.y;
            }

            if(connectionData.constrainPositionInRange == true)
            {
                //the x chosen above is kept within the panel's range
                targetPosition.x = Mathf.Clamp(targetPosition.x, connectionData.positionRange.x, connectionData.positionRange.y);
            }

            transform.localPosition = new Vector2(targetPosition.x, targetPosition.y);
        }

        if (connectionData.forceRotation == true)
        {

            //We add the code to the FixedUpdate that forces a constant rotation when connected 
            myRB.freezeRotation = true;
            forceRotation = true;
        }

        //these are external magnet Functions that aren't used very often at all. 
        if(connectionData.stealMagnet == true)
        {
            if (attractScript.beingHeld == true)
            {
                // Forces the player to let go so they do not keep holding a magnet that is now
                // part of the panel.
                throwScript.throwObject(false);
            }
            myPickUp.SetActive(false);
        }

        //Again, not in use as of sept. this will be used for the platform panel and needed the magnet to become a platform itself. 
        if(connectionData.makePlatform == true)
        {
            myPlatform.SetActive(true);
            if(attractScript.beingHeld == true)
            {
                throwScript.throwObject(false);
            }
            myPickUp.SetActive(false);
        }
    }

    public void DisconnectMagnet(bool changeColour) //We use a temporary boolean that determines if we should disconnect from the platform without setting it back to neutral 
    {
        // Guard makes repeated calls no-ops while not connected.
        if (connected == true)
        {
            myRB.freezeRotation = false;
            forceRotation = false;


            //Resume normal functionality  
            myRB.isKinematic = false;

            //We need to remove the magnet from an events from our platform 
            if (changeColour == true)
            {
                // Only when changeColour is true is the panel told; it assumes the panel has
                // PanelConnectionData.
                targetObject.GetComponent<PanelConnectionData>().disconnectMagnet(this);
            }

            targetObject = null;

            //Ok so we don't want to remove the magnet's colour change, just reset to being neutral again.
            gameObject.layer = 6;

            transform.parent = null;

            //We want to give the magnet an amount of force in the opposite direction of the platform, so the player knows that the disconnect was succesful.
            desireBounce = true;

            //We return the blue platform to inactive 
            myPlatform.SetActive(false);
            myPickUp.SetActive(true);
            connected = false;

            //We reset our poles back to their layer so that they are attracting again 
            myPoles.layer = myPolesBackup;

            //Disconnecting cooldown time can be used to tell Connecting at the same magnet again, creating a rapid back and fore disconnect.
            coolingDownDisconnect = true;
            disconnectCooldown = Time.time + 0.02f;

            juiceScript.disconnectEffects();

            // Called after connected is set false so the free settings apply.
            attractScript.setMagnetGravity(false);
        }

    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        // Connects a magnet still touching the panel once it is free and its cooldown is over, as
        // OnCollisionEnter2D does.
        if (collision.gameObject.tag == attatchTo && touchingMagneticSurface == true && connected == false && coolingDownDisconnect == false)
        {
            Debug.Log("This is happening");
            connectMagnet(collision.gameObject);
            touchingMagneticSurface = false;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == attatchTo)
        {
            // The cooldown blocks an immediate reconnect to the same panel right after the bounce.
            if (connected == false && coolingDownDisconnect == false)
            {
                connectMagnet(collision.gameObject);
            }
        }

        if(connected == false)
        {
            // Only vertical speed over 20 either way counts as a large impact.
            if(collision.relativeVelocity.y > 20 || collision.relativeVelocity.y < -20)
            {
                juiceScript.landEffects(true);
            }
            else
            {
                juiceScript.landEffects(false);
            }
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {

    }


    #region Connectioon Checking
    //The below methods manage checking for a connection candidate via a 'raycast', Otherwise known as a circlecast. A cast is basically an invisible tube stretching from the start point to a direction/end point of the length defined.
    //In action, circlecasts are used because the player can be offset from the middle of the magnet casting the raycast, which would potentially miss a surface.
    //Circlecasts are essentially the same, but stretches out of the width of a circle instead so we can check multiple surfaces at once.
    #endregion
    #region Editor Visualisation
    //A visual representation using a Gizmo that shows us exactly the check radius so the there is no comfusion visually towards the player
    #endregion

    private void OnDrawGizmos()
    {
        if(touchingMagneticSurface == true)
        {
            Gizmos.color = Color.red;
        }
        else
        {
            Gizmos.color = Color.green;
        }
        Gizmos.DrawWireSphere(transform.position, checkRadius);

        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position, transform.position + (Vector3.up * 1)); //forwards direction
    }
}
