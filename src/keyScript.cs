/*
 * Runs a collectible key. At start it takes its keyID from the scene name unless overridden, finds
 * the HUD, progress and transition managers under the Manager object, and hides itself if that key
 * is already recorded as collected. When a layer 10 object touches it, a tween sequence lifts and
 * punches the key. pickupRoutineFinished then records the key and either loads the world's hub
 * scene or shows the HUD.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class keyScript : MonoBehaviour
{
    private bool testScene;
    private hudKeyInventory hudScript;
    private transitionManager transitionScript;
    private progressManager progressScript;

    [Header("Options")]
    [SerializeField] private bool overrideKeyID;
    [SerializeField] private bool returnToHub = true;
    [SerializeField] public int keyID;
    private Sequence pickupSequence;

    [Header("Juice Settings")]
    [SerializeField] private float riseHeight;
    [SerializeField] private float riseDuration;
    [SerializeField] private Ease easeType;
    [SerializeField] private Vector3 punchVector;
    [SerializeField] private float punchDuration;
    [SerializeField] private int punchVibration;
    [SerializeField] private float punchElascitity = 0.5F;
    [SerializeField] private ParticleSystem collectParticles;
    [SerializeField] private ParticleSystem sparkleParticles;
    
    private SpriteRenderer mySprite;
    private BoxCollider2D myCollider;

    void Start()
    {
        if(!overrideKeyID)
        {
            string currentScene = SceneManager.GetActiveScene().name;
            // Uses the last character of the scene name, so a name ending in "3" gives keyID 3.
            // Int32.Parse throws if that character is not a digit, so such scenes need
            // overrideKeyID.
            string sceneNumber = currentScene.Substring(currentScene.Length - 1);
            keyID = Int32.Parse(sceneNumber);
        }
        if (GameObject.FindGameObjectWithTag("Manager") != null)
        {
            GameObject manager = GameObject.FindGameObjectWithTag("Manager");
            hudScript = manager.GetComponentInChildren<hudKeyInventory>();
            progressScript = manager.GetComponentInChildren<progressManager>();
            transitionScript = manager.GetComponentInChildren<transitionManager>();
        }
        else 
        {
            //this is a test scene, so we just want to show the pickup magnet
            // the hud and saving won't work at all in this case
            testScene = true;
        }
        mySprite = GetComponent<SpriteRenderer>();
        myCollider = GetComponent<BoxCollider2D>();

        if (progressScript != null && progressScript.keysCollected[keyID] == true)
        {
            this.gameObject.SetActive(false);
        }
    }
    void Update()
    {
        
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Test scenes never start a pickup, since the managers it later calls are missing there.
        if (collision.gameObject.layer == 10 && !testScene)
        {
            // Turning the collider off first keeps further contacts from starting the sequence
            // again.
            myCollider.enabled = false;
            startPickupRoutine();
        }
    }
    void startPickupRoutine() 
    {
        pickupSequence = DOTween.Sequence();
        // Append chains the steps, so the punch starts only after the rise has finished.
        pickupSequence.Append(transform.DOMoveY(transform.position.y + riseHeight, riseDuration).SetEase(easeType));
        pickupSequence.Append(transform.DOPunchScale(punchVector, punchDuration,punchVibration,punchElascitity));
        pickupSequence.OnComplete(pickupRoutineFinished);

    }
    
    void pickupRoutineFinished() 
    {
        sparkleParticles.Stop();
        collectParticles.Play();
        progressScript.collectKey(keyID);
        mySprite.enabled = false;
        if (returnToHub)
        {
            // Builds the name from the first two characters of the scene name plus " Hub"; for
            // example, a scene named "W2 Level" gives "W2 Hub".
            string worldName = (SceneManager.GetActiveScene().name.Substring(0, 2) + " Hub");
            transitionScript.loadNewLevel(worldName,transitionManager.TransitionType.Key);
        }
        else 
        {
            hudScript.displayHUD();
        }
    }    
}
