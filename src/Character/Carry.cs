/*
 * Lets the character pick up a nearby object and hold it on its HingeJoint2D. Trigger callbacks
 * fill nearbyPickups with the parents of layer-9 colliders, and each removal is delayed by
 * pickupCoyote. While empty-handed, Update targets the candidate nearest the eye, moves an
 * indicator onto it and, while desiredPickup is set, tries to grab it within a pickupBuffer
 * window. While carrying, Update retunes the joint's angle limits and copies the held magnet's
 * MagnetAttraction flags into public bools. Only false is assigned to desiredPickup here; dropping
 * goes through Throw.throwObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace Character
{
    public class Carry : MonoBehaviour
    {
        [Header("Components")]
        [SerializeField] [Tooltip("Transform on character's eye for detecting nearby objects")] private Transform eye;
        [SerializeField] [Tooltip("Indicator Prefab")] private GameObject indicatorPrefab;
        /// <summary>
        /// Created once in Start from indicatorPrefab; shown over the current target and hidden
        /// when the list empties or an object is picked up.
        /// </summary>
        private GameObject theObjectIndicator;
        [SerializeField] [Tooltip("Script for drawing arms and hands")] private Arms armScript;
        private Throw throwScript;
        private HingeJoint2D myJoint;
        private Juice juiceScript;
        private UseMagnet useMagnetScript;

        [Header("Cooldowns")]
        [SerializeField] [Tooltip("Time buffer before entering pickup zone")] private float pickupBuffer = 0.15f;
        [SerializeField] [Tooltip("Time buffer after leaving pickup zone")] private float pickupCoyote = 0.1f;
        /// <summary>
        /// Cleared on pickup and set again by Update once Time.time reaches justPickedUp.
        /// </summary>
        [Tooltip("Stops us immediately throwing the magnet on pickup")] public bool pickUpTimePassed = true;
        /// <summary>
        /// Seconds a pickup request has been pending; zeroed when it passes pickupBuffer or when a
        /// pickup succeeds.
        /// </summary>
        private float pickupBufferCounter;
        /// <summary>
        /// Absolute time, not a duration: pickup time plus the Input System's default hold time.
        /// </summary>
        private float justPickedUp;

        [Header("Juice")]
        [SerializeField] public Vector2 angleLimits;
        [SerializeField] public Vector2 aimLimits;
        [SerializeField] public Vector2 bufferLimits;

        [Header("Pickups")]
        public List<GameObject> nearbyPickups;
        public GameObject theObject;
        public bool carryingAnObject = false;
        public bool desiredPickup = false;

        [Header("The Magnet I'm Holding")]
        public Vector2 theObjectGravity;
        public MagnetAttraction magnetData;
        public bool holdingAnAttractedMagnet;
        public bool holdingAConnectedMagnet = false;
        public bool holdingAThrowableMagnet = false;
        /// <summary>
        /// Starts true and keeps its last value when magnetData is null.
        /// </summary>
        public bool holdingARedMagnet = true;

        /// <summary>
        /// Holds only the latest removal coroutine; earlier ones keep running.
        /// </summary>
        IEnumerator coroutine;

        void Start()
        {
            // The lookups expect HingeJoint2D, Throw and UseMagnet on this object and Juice on a
            // child.
            theObjectIndicator = Instantiate(indicatorPrefab);

            myJoint = GetComponent<HingeJoint2D>();
            throwScript = GetComponent<Throw>();
            juiceScript = GetComponentInChildren<Juice>();
            useMagnetScript = GetComponent<UseMagnet>();
        }

        /// <summary>
        /// Empty; pickup requests reach this class through desiredPickup.
        /// </summary>
        public void OnPickup(UnityEngine.InputSystem.InputAction.CallbackContext context)
        {
            // just for the sake of having this event in the event system />
        }

        void Update()
        {
            // No target is chosen or grabbed while carrying or while throwScript.justThrown holds.
            if(!carryingAnObject && !throwScript.justThrown)
            {
                findNearestObject();

                if(desiredPickup)
                {
                    pickupBufferCounter += Time.deltaTime;
                    // The outer check already makes this true, so pickupObject is retried every
                    // frame of the request and succeeds once theObject is non-null.
                    if(!carryingAnObject){
                        pickupObject();
                    }
                    
                    // The request expires after about nine or ten frames at 60 fps with
                    // pickupBuffer 0.15.
                    if(pickupBufferCounter > pickupBuffer){
                        desiredPickup = false;
                        pickupBufferCounter = 0;
                    }
                }
            }
            else
            {
                // Reached while carrying or while justThrown is set.
                setLimits();

                if(magnetData != null)
                {
                    holdingAConnectedMagnet = magnetData.currentlyConnected;
                    holdingAnAttractedMagnet = magnetData.beingAttracted;
                    holdingARedMagnet = magnetData.magnetIsRed;
                }
                else
                {
                    // With no magnet held, connection and attraction are cleared but the red flag
                    // is kept.
                    holdingAConnectedMagnet = false;
                    holdingAnAttractedMagnet = false;
                }
            }

            // Runs every frame, whichever branch ran above.
            if(Time.time >= justPickedUp)
            {
                pickUpTimePassed = true;
            }
        }

        void setLimits()
        {

            JointAngleLimits2D jointLimits = myJoint.limits;

            Vector2 goalLimits = Vector2.zero;

            if(magnetData != null && magnetData.beingAttracted)
            {
                goalLimits = bufferLimits;
            }
            else if(throwScript.currentlyAiming && !throwScript.tooWeak)
            {
                goalLimits = aimLimits;
            }
            else
            {
                goalLimits = angleLimits;
            }

            // Limits are mirrored by facing. With angleLimits (30, 45): facing right gives min 30,
            // max -45; facing left gives min -30, max 45.
            if (transform.localScale.x > 0f)
            {
                jointLimits.min = goalLimits.x;
                jointLimits.max = -goalLimits.y;
            }
            else
            {
                jointLimits.min = -goalLimits.x;
                jointLimits.max = goalLimits.y;
            }

            myJoint.limits = jointLimits;
        }

        /// <summary>
        /// With one candidate no distance is measured. Otherwise the strict comparison keeps the
        /// earlier entry on a tie.
        /// </summary>
        void findNearestObject()
        {
            if(!carryingAnObject)
            {
                if(nearbyPickups.Count > 0)
                {
                    if(nearbyPickups.Count == 1)
                    {
                        theObject = nearbyPickups[0];
                    }
                    else
                    {
                        float shortestDistance = 100000;
                        foreach(GameObject i in nearbyPickups)
                        {
                            float distance = Vector2.Distance(eye.position, i.transform.position);
                            if(shortestDistance > distance)
                            {
                                theObject = i;
                                shortestDistance = distance;
                            }
                        }
                    }

                    // The indicator follows the target every frame, so it tracks moving pickups.
                    if(theObject != null)
                    {
                        theObjectIndicator.SetActive(true);
                        theObjectIndicator.transform.position = theObject.transform.position;
                    }
                }
                else
                {
                    // An empty list clears the target, so a later pickup request finds nothing.
                    theObject = null;
                    theObjectIndicator.SetActive(false);
                }
            }
        }

        void pickupObject()
        {
            if(theObject != null)
            {
                pickUpTimePassed = false;   //this stops us from immediately throwing
                // If defaultHoldTime is 0.4 and the pickup happens at t = 10, throwing is allowed
                // again from t = 10.4.
                justPickedUp = Time.time + UnityEngine.InputSystem.InputSystem.settings.defaultHoldTime;

                armScript.holdObject(theObject);
                juiceScript.grabEffects();
                // Rotation is zeroed before the body is attached to the joint, so the held object
                // starts upright.
                theObject.GetComponent<Rigidbody2D>().SetRotation(0f);
                
                myJoint.connectedBody = theObject.GetComponent<Rigidbody2D>();
                myJoint.enabled = true;

                // Magnets are registered with MagnetAttraction.PickUp and UseMagnet; any other
                // pickup needs an otherPickupScript component.
                if(theObject.GetComponent<MagnetAttraction>() != null)
                {

                    magnetData = theObject.GetComponent<MagnetAttraction>();
                    magnetData.PickUp("Character", 2);
                    useMagnetScript.storeMagnet(theObject);
                    holdingAThrowableMagnet = true;

                }
                else
                {
                    //just for making magnets fall on death or scene change
                    theObject.GetComponent<otherPickupScript>().grabbed();
                    holdingAThrowableMagnet = false;
                }

                // Gravity as this object feels it; e.g. gravity.y -9.81 with gravityScale 2 gives
                // (0, -19.62).
                theObjectGravity = new Vector2(0f, Physics2D.gravity.y * theObject.GetComponent<Rigidbody2D>().gravityScale);


                //state changes for character
                carryingAnObject = true;
                desiredPickup = false;
                //state changes for object pickup system
                theObjectIndicator.SetActive(false);
                // Cleared because Update stops searching while carrying; trigger stays refill the
                // list afterward.
                nearbyPickups.Clear();
                pickupBufferCounter = 0;
            }
        }

        public void dropObject()
        {
            // Only acts when theObject is non-null, and then always passes false to throwObject.
            if(theObject != null){
                throwScript.throwObject(false);
            }
        }

        public void OnTriggerStay2D(Collider2D collision)
        {
            // Stay fires every physics step, so the Contains check keeps each parent listed once.
            if(collision.gameObject.layer == 9 && !nearbyPickups.Contains(collision.gameObject.transform.parent.gameObject))
            {
                nearbyPickups.Add(collision.gameObject.transform.parent.gameObject);
            }
        }

        public void OnTriggerExit2D(Collider2D collision)
        {
            // Removal waits pickupCoyote seconds, so an object just out of reach stays grabbable
            // briefly; re-entering doesn't cancel the wait, but the next stay callback re-adds it.
            if(collision.gameObject.layer == 9 && nearbyPickups.Contains(collision.gameObject.transform.parent.gameObject))
            {
                coroutine = waitAndThenRemove(collision.gameObject.transform.parent.gameObject);
                StartCoroutine(coroutine);
            }
        }

        private IEnumerator waitAndThenRemove(GameObject toRemove)
        {
            yield return new WaitForSeconds(pickupCoyote);
            nearbyPickups.Remove(toRemove);
        }
    }
}
