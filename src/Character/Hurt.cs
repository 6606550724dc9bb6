/*
 * Kills the character when it is squeezed. Each frame a ray goes down and a ray goes up from its
 * position against squishLayer, and a hit on both means death, once. Death disables input, hides
 * the sprite, plays particles and, after a one-second tween, reloads the active scene. The reload
 * is direct when Start found no "Manager" object, otherwise it goes through transitionManager with
 * a Reset transition.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using DG.Tweening;

namespace Character
{
    public class Hurt : MonoBehaviour
    {
        [SerializeField] private float downCheck = 0.5f;
        [SerializeField] private float upCheck = 0.5f;
        public PlayerInput myInput;
        public bool beingSquashed;
        public bool dead;
        private transitionManager transitionScript;
        private bool testLevel;
        [SerializeField] private LayerMask squishLayer;
        private float timeSinceDeath;
        [SerializeField] private float timeUntilReload;
        [SerializeField] private GameObject spriteLayer;
        [SerializeField] private ParticleSystem deathParticles;


        // Start is called before the first frame update
        void Start()
        {
            // With no Manager object, testLevel is set and transitionScript stays unset.
            if (GameObject.FindGameObjectWithTag("Manager") == null)
            {
                testLevel = true;
            }
            else
            {
                testLevel = false;
                transitionScript = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<transitionManager>();
            }
            myInput = GetComponentInChildren<PlayerInput>();
        }

        // Update is called once per frame
        void Update()
        {
            // Both rays must hit; with the default 0.5 lengths, squashing means solid squishLayer
            // geometry within 0.5 above and below.
            beingSquashed = Physics2D.Raycast(transform.position, Vector2.down, downCheck, squishLayer) 
            && Physics2D.Raycast(transform.position, Vector2.up, upCheck, squishLayer);

            // dead latches, so onDeath runs only once.
            if(beingSquashed && !dead)
            {
                dead = true;
                onDeath();
            }
        }

        void OnDrawGizmos()
        {
            // set the colour based on whether we're being squashed
            if (beingSquashed)
                Gizmos.color = Color.green;
            else
                Gizmos.color = Color.red;

            // also draw it on screen
            Gizmos.DrawLine(transform.position, transform.position + Vector3.down * downCheck);
            Gizmos.DrawLine(transform.position, transform.position + Vector3.up * upCheck);
        }

        void onDeath()
        {
            myInput.enabled = false;
            // The tween works only as a one-second timer: its duration is fixed at 1, and
            // timeUntilReload is just the counter's end value.
            DOTween.To(()=> timeSinceDeath, x=> timeSinceDeath = x, timeUntilReload, 1).OnComplete(()=>reloadScene());
            spriteLayer.SetActive(false);
            deathParticles.Play();
        }
        void reloadScene()
        {
            var currentScene = SceneManager.GetActiveScene();

            if (testLevel)
            {
                SceneManager.LoadScene(currentScene.name);
            }
            else
            {
                transitionScript.loadNewLevel(currentScene.name, transitionManager.TransitionType.Reset);
            }
            
        }
    }
}
