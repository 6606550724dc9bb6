using UnityEngine;

namespace Character
{
    /// <summary>
    /// Handles a buffered, variable-height jump with coyote time. Gravity scale changes with
    /// vertical direction and with whether jump is held.
    /// </summary>
    public class Jump : MonoBehaviour
    {
        [Header("Jumping Stats")]
        [SerializeField] [Range(0f, 10f)] [Tooltip("Maximum jump height")] private float jumpHeight = 7.3f;
        [SerializeField] [Range(0f, 100f)] [Tooltip("Maximum jump height")] private float jumpHeightWithMagnet = 7.3f;
        [SerializeField] [Range(0f, 5f)] [Tooltip("Gravity to apply when going up")] private float upwardMovementMultiplier = 3.0f;
        [SerializeField] [Range(0f, 10f)] [Tooltip("Gravity to apply when coming down")] private float downwardMovementMultiplier = 6.17f;
        [SerializeField] [Range(0f, 0.3f)] [Tooltip("How long should coyote time last?")] private float coyoteTime = 0.15f;
        [SerializeField] [Range(0f, 0.3f)] [Tooltip("How far from ground should we cache your jump?")] private float jumpBuffer = 0.15f;
        // static definitions
        private float jumpSpeed;
        [HideInInspector] public Rigidbody2D body;
        private Ground ground;
        private Carry carry;
        private Throw throwScript;
        [HideInInspector] public Vector2 velocity;
        private Juice juice;

        // storage variables for stat changes
        private float defaultGravityScale;
        private bool desiredJump;
        private float jumpBufferCounter;
        private bool pressingJump;
        private bool onGround;
        private bool onMoving;
        [HideInInspector] public bool onSlope;
        [HideInInspector] public float lastVelocity;
        private bool currentlyJumping;
        private float coyoteTimeCounter;

        void Awake()
        {
            body = GetComponent<Rigidbody2D>();
            ground = GetComponent<Ground>();
            juice = GetComponentInChildren<Juice>();
            carry = GetComponent<Carry>();
            throwScript = GetComponent<Throw>();

            // The default scale is fixed at 1, not read from the Rigidbody2D.
            defaultGravityScale = 1f;
        }

        //get our inputs
        public void OnJump(UnityEngine.InputSystem.InputAction.CallbackContext context)
        {
            // While a connected magnet is held, the jump button drops or throws instead.
            // pressingJump is left unchanged here.
            if(carry.holdingAConnectedMagnet)
            {
                if (context.performed){
                    throwScript.interaction_dropOrThrow();
                }
            }
            else
            {
                if(context.started)
                {
                    desiredJump = true;
                    pressingJump = true;
                }
                // Releasing jump while rising switches gravity to downwardMovementMultiplier,
                // which cuts the jump short.
                if(context.canceled)
                {
                    pressingJump = false;
                }
            }
        }

        private void Update()
        {
            // store basic ground checks as local bools for use in physics loop
            onGround = ground.GetOnGround();
            onSlope = ground.GetOnSlope();
            onMoving = ground.GetOnMoving();

            // buffer the jump action only for a period of time
            if(desiredJump)
            {
                // While desiredJump stays set, FixedUpdate tries a jump every physics step until
                // jumpBuffer seconds have passed.
                jumpBufferCounter += Time.deltaTime;
                if(jumpBufferCounter > jumpBuffer){
                    desiredJump = false;
                    jumpBufferCounter = 0;
                }
            }

            // if not on ground and haven't just jumped, coyote time counter goes up, otherwise it will always be zero unless this is reached
            if(!currentlyJumping && !onGround)
            {
                coyoteTimeCounter += Time.deltaTime;
            } 
            else{
                coyoteTimeCounter = 0;
            }
        }

        // Apply Y force for jumps, calculate gravity and jump time based on Y velocity
        // for this header elements that don't need to be fixed pass down to the update function
        private void FixedUpdate()
        {
            //this is real boilerplate but for some reason this way works
            velocity = body.velocity;
            if(velocity.y != 0)
            {
                // Zero is skipped so the landing frame still reports the impact speed.
                lastVelocity = velocity.y;
            }
            
            if(desiredJump)
            {
                DoAJump();
                // DoAJump changes only the local copy, so it must be written back here. On this
                // step the gravity scale is left as it was.
                body.velocity = velocity;   // carry over the velocity value from DoAJump
            }
            else
            {
                calculateGravity();
            }
        }

        private void calculateGravity()
        {
            // Speeds within ±0.01 are treated as resting.
            if(body.velocity.y > 0.01f)             //if we're going up
            {
                if(onGround && onMoving)            // oh and if we're trying to go up on a moving platform i have no idea why but stop gravity
                {
                    body.gravityScale = defaultGravityScale;
                }
                else if(pressingJump && currentlyJumping)           //if we're still holding the jump key, apply less gravity
                {
                    body.gravityScale = upwardMovementMultiplier;
                }
                else                //if we've released it, cancel the jump with heavier gravity
                {
                    body.gravityScale = downwardMovementMultiplier;
                }
            }
            else if(body.velocity.y < -0.01f)       //if we're going down
            {
                if(onGround && onMoving)            //jump you goddamn fool
                {
                    body.gravityScale = defaultGravityScale;
                }
                else                                //else apply heavier gravity going down
                {
                    body.gravityScale = downwardMovementMultiplier;
                }
            }
            else                                    //if basically neither of these we're grounded
            {
                // currentlyJumping is cleared only when at rest on the ground.
                if(onGround){
                    currentlyJumping = false;
                }
                
                body.gravityScale = defaultGravityScale;
            }

            body.velocity = velocity;
        }

        private void DoAJump()
        {
            // don't want to jump unless grounded or unless half coyo passed, because otherwise pressing jump in mid air surely counts for something
            if(onGround || (coyoteTimeCounter > 0.03f && coyoteTimeCounter < coyoteTime))
            {
                // reset key variables
                desiredJump = false;
                jumpBufferCounter = 0;
                coyoteTimeCounter = 0;
                
                // no idea what this sqrt stuff is man, just dont touch it
                // however if we're holding something we want to jump slightly higher so \/ accommodate that here
                if(carry.carryingAnObject)
                {
                    // Uses v = sqrt(-2gh). With g -9.81 and h 7.3, v is about 11.97. The raw
                    // gravity is used, so at a constant gravityScale of s the peak is about h / s.
                    jumpSpeed = Mathf.Sqrt(-2f * Physics2D.gravity.y * jumpHeightWithMagnet);
                }
                else
                {
                    jumpSpeed = Mathf.Sqrt(-2f * Physics2D.gravity.y * jumpHeight);
                }

                // if going up already, simulate more upwards force to jump faster
                if (velocity.y > 0f)
                {
                    // Tops the speed up to jumpSpeed, or adds nothing if already faster. With
                    // jumpSpeed 12 and y 5, it adds 7.
                    jumpSpeed = Mathf.Max(jumpSpeed - velocity.y, 0f);
                }
                // or if going down, add the current falling speed to jumpspeed, this mostly affects jumps on moving platforms
                else if (velocity.y < 0f)
                {
                    // Cancels the fall first. Falling at -4 with jumpSpeed 12 adds 16, which ends
                    // at 12.
                    jumpSpeed += Mathf.Abs(body.velocity.y);
                }

                velocity.y += jumpSpeed;

                // boolean switch for gravity calculator
                currentlyJumping = true;

                if(juice != null)
                {
                    juice.jumpEffects();
                }
            }
        }

        // public setter functions for gravity tweakers
        public void tweakUpmulti(float value)
        {
            upwardMovementMultiplier = value;
        }
        
        public void tweakDownmulti(float value)
        {
            downwardMovementMultiplier = value;
        }
        public void tweakCoyoto(float value)
        {
            coyoteTime = value;
        }

        // default setter
        public void applyDefaults()
        {
            // These values differ from the field initializers, which are 7.3 and 3.0.
            // jumpHeightWithMagnet and jumpBuffer are not reset.
            jumpHeight = 6.03f;
            downwardMovementMultiplier = 6.17f;
            upwardMovementMultiplier = 2.48f;
            coyoteTime = 0.15f;
        }
    }
}
