using Character;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Kills the magnet when surfaces in squishLayer are found both just above and below it for
/// deathTimerMax seconds, then respawns it.
/// </summary>
public class MagnetDestroy : MonoBehaviour
{
    private Carry playerCarryScript;

    #region Death By Squish Variables 
    //These variables give us the start and end points for the raycast to detect if we're being crushed
    [SerializeField] private float downCheck = 0.5f;
    [SerializeField] private float upCheck = 0.5f;
    [SerializeField] private Vector3 startPoint;

    //These variables are used to detect what layer should be what we check for when squished 
    [SerializeField] private LayerMask squishLayer;

    //This value is used currently for our effects, but can be used to visually determine if we are dying to our player. It's public as we so we can use it's state for both visual affects, as well as in other code 
    public bool beingSquashed;
    public bool dying;
    public bool dead;

    //These variables are used to calculate the timer for an effect like particles, that play after a certain time 
    private float timeSinceDeath;
    [SerializeField] private float timeUntilReload;


    //This is our DOTween tween used as the squish timer. 
    private Tween deathTimerTween;

    //This is the actual timer that determines when we've been squished too long 
    [SerializeField] private float deathTimer;
    [SerializeField] private float deathTimerMax = 0.5f;

    #endregion

    //These are effects that can be enabled or disabled
    [SerializeField] private ParticleSystem deathParticles;

    //These are the colour buttons that we want to disable when dead, etc
    //This should be a UI element script, such as a UI script or UI Button Script 
    private uiMagnetButton buttonScript;

    //We store this variable for zeroing out our rigidbody finally 
    private Rigidbody2D myRB;


    //We disable the Magnet's sprite layer (platform/icon) and the pick up layer (MagnetAttraction script, Oh, plus gameobject etc)
    [SerializeField] private GameObject spriteLayer;
    [SerializeField] private GameObject pickUpLayer;
    [SerializeField] private spawnMagnet spawnPoint; 

    // Start is called before the first frame update
    void Start()
    {
        myRB = GetComponent<Rigidbody2D>();
        // Scene must contain objects tagged Player and Magnet Spawn, or Start throws.
        playerCarryScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Carry>();



        spawnPoint = GameObject.FindGameObjectWithTag("Magnet Spawn").GetComponent<spawnMagnet>();

        //This gets our actual UI element and gets a script instance
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if (manager != null)
        {

            buttonScript = manager.GetComponentInChildren<uiMagnetButton>();
        }

        

    }

    // Update is called once per frame
    void Update()
    {

        #region Check When Being Squished
        //A Raycast upwards that detects later below or above a ceiling/floor 
        beingSquashed = (Physics2D.Raycast(transform.position, Vector2.up, upCheck, squishLayer)
                    && Physics2D.Raycast(transform.position, Vector2.down, downCheck, squishLayer)
            );

        if (beingSquashed == true && dying == false && dead == false)
        {
            dying = true;
            //Our Timer should be 0.5 seconds long to count
            //We use a Do tween to make a timer - This can be custom made if time permits, but it's not so performance heavy and helps me when I need a timer like this
            deathTimerTween = DOTween.To(
                () => deathTimer,
                x => deathTimer = x,
                deathTimer + 10, //This is so that when our magnet is tweening - it tweens for a long time so that the time needed to complete is never expected 
                deathTimerMax
                ).OnComplete(() => onConfirmedSquish());
        }

        // Unsquished before death cancels the pending kill; once dead, nothing cancels the
        // respawn.
        if (beingSquashed == false && dead == false)
        {
            dying = false;
            deathTimerTween.Kill();
        }
        #endregion
    }

    void onConfirmedSquish()
    {
        dead = true;
        onDeath();
    }

    void onDeath()
    {
        //Deal With Player Death ect.
        //We need to let go of the magnet, alter our colour option, move our magnet, stop our death state 
        if(playerCarryScript.carryingAnObject == true)
        {
            playerCarryScript.dropObject();
        }

        //So the effects stop mid air, we turn off our motion 
        myRB.velocity = Vector2.zero;

        spriteLayer.SetActive(false);
        pickUpLayer.SetActive(false);

        //we alter our colour options, when there is a Manager to hold them
        if (buttonScript != null)
        {
            buttonScript.loseMagnet();
        }

        //now we alter effects 
        deathParticles.Play();

        // A tween used only as a delay of timeUntilReload seconds.
        DOTween.To(
            () => timeSinceDeath, 
            x => timeSinceDeath = x, 
            timeUntilReload,
            timeUntilReload).OnComplete(() => respawnMagnet());


    }

    void respawnMagnet()
    {
        //We remove our magnet, and respawn a magnet in our spawn position 
        Destroy(this.gameObject);
        spawnPoint.spawnNewMagnet();
    }

    private void OnDrawGizmos()
    {
        if(beingSquashed == true)
        {
            Gizmos.color = Color.green;
        }
        else
        {
            Gizmos.color = Color.red;
        }

        Gizmos.DrawLine(transform.position, transform.position + (Vector3.down * downCheck)); //Down 
        Gizmos.DrawLine(transform.position, transform.position + (Vector3.up * upCheck)); //Up 
    }
}
