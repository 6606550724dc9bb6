/*
 * Drives the character's visuals and sounds from other components' state. Each Update applies the
 * accessibility options, tilts the animator's transform toward an angle from the aim or movement
 * direction, feeds animator parameters and spots takeoff and landing edges to play particles and
 * sounds. Other scripts call the public effect methods; Carry calls grabEffects on pickup. Move,
 * Jump, Throw and the HingeJoint2D are found on parents, so this sits below the character.
 */
using UnityEngine;

namespace Character
{
    public class Juice : MonoBehaviour
    {
        [Header("Components")]
        [SerializeField] private Animator anim;
        [SerializeField] private GameObject mySprite;

        [Header("Visuals")]
        [SerializeField] [Tooltip("How much should the character tilt?")] float maxTilt = 0.1f;
        [SerializeField] [Tooltip("How quickly should the character tilt?")] float tiltSpeed = 1f;
        /// <summary>
        /// Upper end of the "Running" parameter, reached at full horizontal input.
        /// </summary>
        [SerializeField] [Tooltip("What's the maximum amount that running speed will affect wheel and bounce animations?")] [Range(1f,3f)] float maxAnimSpeed = 2f;
        private Vector3 targetRotVector;
        /// <summary>
        /// Landings falling faster than this, i.e. below -10, use the big effects.
        /// </summary>
        [SerializeField] [Tooltip("How fast must character be going to do a splat land?")] float velocityLimit = -10f;
        
        [Header("Particles and Trails")]
        [SerializeField] private GameObject particleParent;
        [SerializeField] private ParticleSystem moveParticles;
        [SerializeField] private ParticleSystem jumpParticles;
        [SerializeField] private ParticleSystem landParticles;
        [SerializeField] private ParticleSystem smallLandParticles;
        [SerializeField] private TrailRenderer myTrail;

        [Header("Sound Effects")]
        [SerializeField] private AudioSource jumpSFX;
        [SerializeField] private AudioSource landSFX;
        [SerializeField] private AudioSource throwSFX;
        [SerializeField] private AudioSource grabSFX;
        [SerializeField] private AudioSource aimSFX;

        private Move player;
        private Throw throwScript;
        private Jump playerJump;
        /// <summary>
        /// Remembers last frame's grounded state so only changes trigger effects.
        /// </summary>
        private bool playerGrounded;
        private HingeJoint2D myJoint;
        
        [Header("Options")]
        // options
        private optionsManagement optionsManagementScript;
        private bool ax_ShowTrails = true;
        private bool ax_ShowParticles = true;

        void Start()
        {
            GameObject manager = GameObject.FindGameObjectWithTag("Manager");

            if(manager != null)
            {
                optionsManagementScript = manager.GetComponentInChildren<optionsManagement>();
            }
            player = GetComponentInParent<Move>();
            playerJump = GetComponentInParent<Jump>();
            throwScript = GetComponentInParent<Throw>();
            myJoint = GetComponentInParent<HingeJoint2D>();
        }

        void Update()
        {
            getOptions();
            // calculate new local rotation vector based on player direction
            if(throwScript.currentlyAiming)
            {
                // InverseLerp maps -1..1 to 0..1 and Lerp to -maxTilt..maxTilt; x = 0.5 with
                // maxTilt 0.1 gives 0.05 degrees.
                targetRotVector = new Vector3(0,0,Mathf.Lerp(-maxTilt, maxTilt, Mathf.InverseLerp(-1, 1, throwScript.dir_Actual.x)));
            }
            else
            {
                targetRotVector = new Vector3(0,0,Mathf.Lerp(-maxTilt, maxTilt, Mathf.InverseLerp(-1, 1, player.directionX)));
            }
    
    
            // change local rotation based on calculations
            if(!myJoint.enabled){
                // The tilt is negated while the joint is off, i.e. nothing held; tiltSpeed is
                // degrees per second.
                anim.transform.rotation= Quaternion.RotateTowards(anim.transform.rotation, Quaternion.Euler(-targetRotVector), tiltSpeed*Time.deltaTime);
            }
            else{
                anim.transform.rotation= Quaternion.RotateTowards(anim.transform.rotation, Quaternion.Euler(targetRotVector), tiltSpeed*Time.deltaTime);
            }

            // animation switch for running and idle
            if(!throwScript.currentlyAiming)
            {
                anim.SetBool("Aiming", false);
                // Absolute input scales the run speed: directionX -0.5 with maxAnimSpeed 2 gives
                // 1.
                anim.SetFloat("Running", Mathf.Lerp(0f, maxAnimSpeed, Mathf.Abs(player.directionX)));
            }
            else
            {
                anim.SetBool("Aiming", true);
                anim.SetFloat("AimVector", throwScript.dir_Actual.y);
                anim.SetFloat("Running", 0f);
            }

            // more animation stuff
            anim.SetFloat("YVelocity", playerJump.body.velocity.y);
            // Horizontal speeds within ±0.09 count as standing still.
            if(playerJump.velocity.x < 0.09f && playerJump.velocity.x > -0.09f)
            {
                anim.SetBool("HorizontalMove", false);

            }
            else
            {
                anim.SetBool("HorizontalMove", true);
            }
            anim.SetBool("onSlope", playerJump.onSlope);
            anim.SetBool("onMoving", player.onMoving);

            // trailing particle and land particle effects

            // if we weren't grounded this frame but we are now
            if(!playerGrounded && player.onGround)
            {
                // Landing edge: grounded now but not last frame.
                playerGrounded = true;
                if(player.onMoving)
                {
                    // Movement particles stay off while on a moving platform.
                    moveParticles.Stop();
                }
                else
                {
                    moveParticles.Play();
                }
                
                // lastVelocity is Jump's last non-zero vertical speed; -12 is below -10, so the
                // big landing plays.
                if(playerJump.lastVelocity < velocityLimit)
                {
                    landSFX.Play();
                    landParticles.Play();
                }
                else{
                    smallLandParticles.Play();
                }
                
                anim.SetTrigger("Landed");
            }

            // if we were grounded but aren't anymore
            else if (playerGrounded && !player.onGround)
            {
                // Takeoff edge: movement particles stop in the air.
                playerGrounded = false;
                moveParticles.Stop();
            }
        }

        // public functions for other scripts to use
        public void jumpEffects()
        {
            // Clearing pending landing triggers stops a stale landing animation firing during the
            // jump.
            anim.ResetTrigger("Landed");
            anim.ResetTrigger("Landed Big");
            jumpParticles.Play();
            anim.SetTrigger("Jump");
            jumpSFX.Play();
            
        }
        public void throwEffects()
        {
            throwSFX.Play();
        }
        public void grabEffects()
        {
            grabSFX.Play();
        }

        public void aimEffects()
        {
            aimSFX.Play();
        }

        // options getter
        private void getOptions()
        {
            // Without a Manager, trails and particles are left as set in the scene.
            if(optionsManagementScript != null)
            {
                ax_ShowTrails = optionsManagementScript.ax_ShowTrails;
                ax_ShowParticles = optionsManagementScript.ax_ShowParticles;

                myTrail.enabled = ax_ShowTrails;
                particleParent.SetActive(ax_ShowParticles);
            }
        }
    }
}
