/*
 * Draws a character's two arms as one four-point line that runs from the front hand through both
 * shoulders to the back hand, and refreshes it in LateUpdate. holdObject and dropObject switch
 * between the free hands and the holding hands through changeHands and set the held object. While
 * an object is held, the holding hands are moved onto it each frame. When the front hand ends up
 * farther than armMaxLength from its shoulder, the Throw component in a parent is told to let go.
 */
using System;
using UnityEngine;

namespace Character
{
    public class Arms : MonoBehaviour
    {
        [Header("Arm")]

        [SerializeField] LineRenderer robotArm;

        [Header("Front Hand")]

        [SerializeField] Transform frontHand;
        [SerializeField] public Transform frontHandHolding;
        [SerializeField] Transform frontShoulder;

        [Header("Back Hand")]

        [SerializeField] Transform backHand;
        [SerializeField] public Transform backHandHolding;
        [SerializeField] Transform backShoulder;

        [Header("Carrying an Object")]

        [SerializeField] GameObject normalHands;
        [SerializeField] GameObject holdingHands;
        [SerializeField] Transform theCharacter;
        [SerializeField] Vector3 hand1holdingOffset;
        [SerializeField] Vector3 hand2holdingOffset;

        [Header("Limits")]

        [SerializeField] float armMaxLength = 2.0f;

        Transform frontHandToDraw;
        Transform backHandToDraw;
        GameObject objectToHold;

        float armLength;

        Throw throwScript;

        /// <summary>
        /// Order is front hand, front shoulder, back shoulder, back hand, so the line bends at the
        /// two shoulders.
        /// </summary>
        public Vector3[] positions = new Vector3[4];

        void Start()
        {
            frontHandToDraw = frontHand;
            backHandToDraw = backHand;

            throwScript = GetComponentInParent<Throw>();
        }

        void LateUpdate()
        {
            // Holding hands are placed before the positions are read, so the line uses this
            // frame's grip points and not last frame's.
            if (objectToHold != null)
            {
                drawHoldingHands();
            }

            positions[0] = frontHandToDraw.position;
            positions[1] = frontShoulder.position;
            positions[2] = backShoulder.position;
            positions[3] = backHandToDraw.position;

            robotArm.positionCount = 4;
            robotArm.SetPositions(positions);

            // Vector2.Distance ignores z, and only the front arm is measured. A hand at (3,0) and
            // a shoulder at (0.5,0) give 2.5, which is over the default 2.0 and triggers a
            // release.
            armLength = Vector2.Distance(positions[0], positions[1]);

            if (armLength > armMaxLength)
            {
                // The release path depends on whether the Throw component reports aiming.
                if (throwScript.currentlyAiming)
                {
                    throwScript.interaction_dropOrThrow();
                }
                else
                {
                    throwScript.throwObject(false);
                }
            }
        }

        /// <summary>
        /// The current state is inferred from which front transform is drawn, so each call flips
        /// the state. holdObject and dropObject each call it once, so they must alternate or the
        /// visible hands fall out of step with objectToHold.
        /// </summary>
        public void changeHands()
        {
            if (frontHandToDraw == frontHand)
            {
                normalHands.SetActive(false);
                holdingHands.SetActive(true);

                frontHandToDraw = frontHandHolding;
                backHandToDraw = backHandHolding;
            }
            else
            {
                holdingHands.SetActive(false);
                normalHands.SetActive(true);

                frontHandToDraw = frontHand;
                backHandToDraw = backHand;
            }
        }

        void drawHoldingHands()
        {
            // A negative x scale means the character is mirrored. The two offsets then swap hands,
            // so each hand stays on the same side of the object on screen.
            if (theCharacter.localScale.x > 0.0f)
            {
                // TransformDirection rotates the offset with the held object but does not scale
                // it, so the grip turns with the object.
                frontHandHolding.position = objectToHold.transform.position + objectToHold.transform.TransformDirection(hand1holdingOffset);
                backHandHolding.position = objectToHold.transform.position + objectToHold.transform.TransformDirection(hand2holdingOffset);
            }
            else
            {
                frontHandHolding.position = objectToHold.transform.position + objectToHold.transform.TransformDirection(hand2holdingOffset);
                backHandHolding.position = objectToHold.transform.position + objectToHold.transform.TransformDirection(hand1holdingOffset);
            }

            // Only the z angle is copied, which keeps the hands flat in the 2D plane.
            frontHandHolding.transform.rotation = Quaternion.Euler(0.0f, 0.0f, objectToHold.transform.rotation.eulerAngles.z);
            backHandHolding.transform.rotation = Quaternion.Euler(0.0f, 0.0f, objectToHold.transform.rotation.eulerAngles.z);
        }

        public void holdObject(GameObject objectFromCarry)
        {
            changeHands();
            objectToHold = objectFromCarry;
        }

        public void dropObject()
        {
            changeHands();
            objectToHold = null;
        }
    }
}
