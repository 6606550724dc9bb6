using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Interactions;
using UnityEngine.UI;
using DG.Tweening;

namespace Character {
  public class Throw : MonoBehaviour {

    [Header("Throwing")]
    [SerializeField, Tooltip("Force we throw the magnet when aiming")] private float aimThrowForce = 20f;
    [SerializeField, Tooltip("Force we throw the magnet on a quick throw")] private float quickThrowForce = 10f;
    [SerializeField, Tooltip("Time buffer after throwing magnet")] private float justThrownBuffer = .15f;
    /// <summary>
    /// This is the largest one-frame drop in stick magnitude that is still treated as a misread
    /// rather than a release.
    /// </summary>
    private float ax_misreadFilter = .01f;

    [Header("Components")]
    [SerializeField, Tooltip("Script for handling drawing of trajectory points")] private Points pointsScript;
    [SerializeField, Tooltip("Script for drawing arms and hands")] private Arms armScript;
    private Camera currentCamera;
    private HingeJoint2D myJoint;
    private Carry carryScript;
    private Move moveScript;

    [Header("Aiming Arrow")]
    [SerializeField, Tooltip("Aimer GameObject")] private GameObject aimer;
    [SerializeField, Tooltip("Aimer Sprite Renderer")] private SpriteRenderer aimerSpriteR;
    [SerializeField, Tooltip("Aimer Sprite")] private Transform aimerSprite;

    [Header("Directions")]
    [SerializeField, Tooltip("Direction to use when first aiming, set by me")] private Vector2 dir_Default;
    [Tooltip("Direction to use when first aiming, used in code")] private Vector2 dir_DefaultToUse;
    [Tooltip("Direction, read from analogue stick or mouse")] private Vector2 dir_fromStick;
    [Tooltip("Direction with sensitivity, from previous frame, in late update")] private Vector2 dir_lastFrame;
    [Tooltip("Direction with sensitivity, from the current frame, in update")] private Vector2 dir_currentFrame;
    [HideInInspector, Tooltip("The final direction, used for calculating actual throw physics")] public Vector2 dir_Actual;
    [Tooltip("Distance between stick and centre of stick")] public float stickDistance;
    [HideInInspector] public bool currentlyAiming;

    [Header("Trajectory")]
    [SerializeField, Tooltip("Where the starting point of the trajectory is")] public Transform trajectoryStartingPoint;
    private bool stickTouched;
    [SerializeField, Tooltip("How often the trajectory updates")] private float wibbleFilter;
    [SerializeField, Tooltip("What layers will block the object from being thrown")] private LayerMask collisionCheck;
    private bool pickupConfirmed;

    [Header("Cooldowns and Cancels")]
    [HideInInspector] public bool justThrown;
    private float justThrownBufferCounter;
    [SerializeField, Tooltip("The size of the cancel zone")] private float cancelZone;
    public bool cancelTheThrow;
    public bool standStill;
    public bool tooWeak;

    [Header("Magnet Juice")]
    [SerializeField, Tooltip("How close the stick can be to stop animation")] private float weakZone = .4f;
    private Juice juiceScript;

    public float throwForce;

    private bool desireThrow;

    [Header("Options")]
    private optionsManagement optionsManagementScript;
    [SerializeField, Tooltip("How much the direction changes upon movement")] private float sensitivity;
    private bool ax_ControlTypeToggle;
    private bool ax_ControlTypeStay;
    private bool ax_showQuickArrow;

    [Header("Other Controls")]
    public bool usingGamepad;
    private float ax_tinyCooldown;
    private bool ax_returnedToCentre;

    void Start() {
      GameObject theManager = GameObject.FindGameObjectWithTag("Manager");

      //store scripts
      if (theManager != null) {
        optionsManagementScript = theManager.GetComponentInChildren<optionsManagement>();
      }
      myJoint = GetComponent<HingeJoint2D>();
      carryScript = GetComponent<Carry>();
      moveScript = GetComponent<Move>();
      juiceScript = GetComponentInChildren<Juice>();
      aimerSpriteR = aimer.GetComponentInChildren<SpriteRenderer>();
      currentCamera = Camera.main;
      // Every throw starts from the quick force; aiming raises it, and cancelling or finishing a
      // throw restores it.
      throwForce = quickThrowForce;

    }

    public void OnMovement(InputAction.CallbackContext value) {
        if (usingGamepad) {
          dir_fromStick = value.ReadValue<Vector2>();
          if (currentlyAiming == true) {
            stickTouched = true;
          }
        }
    }

    public void OnMouseMovement(InputAction.CallbackContext value) {
        if (Camera.main != null) {
          var mouseOffset = ((Vector2)currentCamera.ScreenToWorldPoint(value.ReadValue<Vector2>()) - new Vector2 (trajectoryStartingPoint.position.x, trajectoryStartingPoint.position.y));
          // The offset is divided by 4 and clamped to 1, so a cursor 4 units from the hand gives
          // full strength, and 2 units gives 0.5.
          dir_fromStick = Vector2.ClampMagnitude(mouseOffset/4, 1);
        }
    }

    //draw the points last to aviod them showing single frame artefacts and checking collisions after the player has moved
    void LateUpdate () {
      //run the points script to draw points in the late update
      pointsScript.placePoints();

      //only use the previous last aim direction if aiming
      if (currentlyAiming) {
        // This is set after Update has used it, so during Update it still holds the previous
        // frame's direction.
        dir_lastFrame = dir_fromStick;
      }

      if (currentlyAiming) {
        aimer.transform.rotation = Quaternion.LookRotation(Vector3.forward, dir_Actual);
      }
      else {
        aimer.transform.rotation = Quaternion.LookRotation(Vector3.forward, dir_fromStick);
      }
    }

    void Update () {
      //store the default direction every update to stop it from freezing on incorrect values
      dir_DefaultToUse = new Vector2(dir_Default.x * transform.localScale.x, dir_Default.y);

      aimThrow();

      //check if thrown recently to restart mechanic
      if (justThrown) {
        justThrownBufferCounter += Time.deltaTime;
        // After justThrownBuffer (0.15 s by default) the aim state is cleared, ready for the next
        // throw.
        if (justThrownBufferCounter > justThrownBuffer) {
          stickTouched = false;
          justThrown = false;
          justThrownBufferCounter = 0;
          throwForce = quickThrowForce;

          //reset aiming directions
          dir_Actual = Vector2.zero;
          dir_lastFrame = Vector2.zero;
          dir_currentFrame = Vector2.zero;
        }
      }

      getOptions();

      // Connected magnets cannot be aimed, so any aim in progress is dropped.
      if (carryScript.holdingAConnectedMagnet == true && currentlyAiming == true) {
        interaction_cancelThrow();
      }
    }

    //with this just make the direction the arrow
    public void aimThrow() {
      if (usingGamepad) {
        if (currentlyAiming == true && stickTouched == false) {
          // An untouched stick counts as full distance, so the arrow starts fully extended at the
          // default direction.
          stickDistance = 1f;
        }
        else {
          stickDistance = Vector2.Distance(Vector2.zero, dir_fromStick);
        }
      }
      else {
        stickDistance = Vector2.Distance(Vector2.zero, dir_fromStick);
      }

      //if carrying an object stretch out the aimer arrow, fade it depending on stick distance
      if (carryScript.carryingAnObject == true && stickDistance > cancelZone) {
        if (currentlyAiming == true) {
          aimerSpriteR.enabled = true;
        }
        else {
          aimerSpriteR.enabled = ax_showQuickArrow;
        }
      }
      else {
        aimerSpriteR.enabled = false;
      }

      //check if on the toggle setting
      if (ax_ControlTypeStay == false) {
        // In stay mode the arrow is positioned only in ax_calculateAimStay, so it holds the last
        // aim while the stick is released.
        aimerSprite.transform.localPosition = new Vector3(0, stickDistance, 0);
      }

      //aiming throw thrown - calculate with sensitivity
      if (currentlyAiming == true) {

        //if not touched just re-draw
        if (stickTouched == false && dir_fromStick == Vector2.zero) {
          dir_Actual = dir_DefaultToUse;
        }
        else {
          //change to current direction
          dir_currentFrame = dir_fromStick;

          //check if the new stay method is used
          if (ax_ControlTypeStay == true && usingGamepad == true) {
            ax_calculateAimStay();
          }
          //use normal calculations if using mouse
          else {
            calculateAim();
          }
        }
      }

      //NON AIMING THROW - just store the direction as is for the throw
      else {
        if (justThrown == false) {
          if (usingGamepad) {
            //checks to make sure the x can be 0 if coming into the just thrown buffer, instead of clamping it
            if (dir_fromStick.y > -.4f) {
              // The vertical part is pushed at least 0.4 away from zero, so a resting stick
              // quick-throws at (0, .4), the value checked before throw effects.
              dir_Actual = new Vector2(dir_fromStick.x, Mathf.Clamp(dir_fromStick.y, .4f, 1));
            }
            else {
              dir_Actual = new Vector2(dir_fromStick.x, Mathf.Clamp(dir_fromStick.y, -1, -.4f));
            }
          }
          else {
            dir_Actual = dir_fromStick;
          }
        }
      }
    }

    void ax_calculateAimStay() {
      float currentMisReadOffCentre = Vector2.Distance(Vector2.zero, dir_currentFrame);
      //sharp vector change? return to centre
      if ((Vector2.Distance(Vector2.zero, dir_lastFrame) - currentMisReadOffCentre) > ax_misreadFilter) {
        ax_returnedToCentre = true;
        ax_tinyCooldown = Time.time + .2f;
      }
      //if new direction has been read, no longer are we at the centre
      if (ax_returnedToCentre == true && Vector2.Distance(dir_currentFrame, dir_lastFrame) > 0 && ax_tinyCooldown <= Time.time) {
        ax_returnedToCentre = false;
      }

      //if not returned to centre
      if (ax_returnedToCentre == false) {
        // Rounding snaps to steps of 1/sensitivity, e.g. at 5, 0.73 becomes 0.8.
        dir_Actual = new Vector2(Mathf.Round(dir_lastFrame.x * sensitivity) / sensitivity, Mathf.Round(dir_lastFrame.y * sensitivity) / sensitivity);
        aimerSprite.transform.localPosition = new Vector3(0f, stickDistance, 0f);
      }

      float stickDistanceSticky = Vector2.Distance(Vector2.zero, dir_Actual);
      // Stay mode measures the kept direction, not the live stick, so a released stick does not
      // cancel the throw.
      tooWeak = (stickDistanceSticky < weakZone);
      cancelTheThrow = (stickDistanceSticky < cancelZone);
    }

    void calculateAim() {
      //if using gamepad
      if (usingGamepad) {

      //if not about to snap (only dangerous on lower plateaus)
        if (stickDistance < .95f && sensitivity > 999) {
          //if on really low sensitivity, always lerp
          dir_Actual = Vector2.Lerp(dir_Actual, dir_currentFrame, Time.deltaTime*5);
        }
        else {
          //if not about to snap, check the wibble filter
          if (Vector2.Distance(dir_lastFrame, dir_currentFrame) > wibbleFilter) {
            dir_Actual = new Vector2(Mathf.Round(dir_currentFrame.x * sensitivity) / sensitivity, Mathf.Round(dir_currentFrame.y * sensitivity) / sensitivity);
          }
        }
      }
      //mouse controls it's sensitivity per pixel moved
      else {
        dir_Actual = new Vector2(Mathf.Round(dir_currentFrame.x * sensitivity) / sensitivity, Mathf.Round(dir_currentFrame.y * sensitivity) / sensitivity);
      }

      //send variable to check if throw is too weak
      tooWeak = (stickDistance < weakZone);
      cancelTheThrow = (stickDistance < cancelZone);
    }

    //what to do when trigger is pressed
    public void OnThrow(InputAction.CallbackContext context) {
      if (context.interaction is HoldInteraction) {

        //START
        if (context.started) {
            //pickup the object if not carrying one
            if (carryScript.carryingAnObject == false)
            {
                carryScript.desiredPickup = true;
            }

            //if carrying an object
            else {
            //only stand still if they aren't currently trying to move, AND
            //currently can't find sticky aim
            if (moveScript.velocity.x == 0 && ax_ControlTypeToggle == false) {
                // The player only stands still when not moving and when in hold mode, not toggle
                // mode.
                standStill = true;
            }


            // From here on, releasing the button throws or drops the carried object.
            pickupConfirmed = true;
            }
        }

        //PERFORMED
        if (context.performed) {
          //if carrying a magnet an aiming option is enabled, aim instead of just releasing
          if (carryScript.carryingAnObject == true && ax_ControlTypeToggle == false && carryScript.holdingAThrowableMagnet == true) {
            pickupConfirmed = true;
            interaction_aimThrow();
          }
        }

        //CANCELLED
        if (context.canceled) {
          standStill = false;
          if (pickupConfirmed == true) {
            interaction_dropOrThrow();
          }

          //if carrying and releases too early
          else {
            // A release before the hold completes, right after a pickup, does not throw. It only
            // arms the next release to throw.
            if (carryScript.carryingAnObject == true) {
              pickupConfirmed = true;
            }
          }
        }
      }
    }

    public void OnToggleAim (InputAction.CallbackContext context) {
      if (ax_ControlTypeToggle == true && carryScript.carryingAnObject == true) {
        //performed trigger - started button press
        if (context.performed) {
          //if not aiming, aim
          if (currentlyAiming == false) {
            interaction_aimThrow();
          }
          //if aiming, cancel
          else {
            interaction_cancelThrow();
          }
        }
      }
      //doesn't get called is the control type toggle is not enabled and the player is carrying
      else {
        if (context.performed) {
          interaction_cancelThrow();
        }
      }
    }

    //react to aiming throw
    void interaction_aimThrow () {
      //aim the throw if not holding a connected magnet
      if (carryScript.holdingAConnectedMagnet == false) {
        standStill = true;
        throwForce = aimThrowForce;
        currentlyAiming = true;
        stickTouched = false;
        cancelTheThrow = false;
        tooWeak = false;
        juiceScript.aimEffects();
      }
      //cancel aim if otherwise
      else {
        interaction_cancelThrow();
      }
    }

    //react to trigger released
    //checks if currently aiming and throwing from the aimed mode, or is just throwing
    public void interaction_dropOrThrow () {
      //if aiming
      if (currentlyAiming == true) {
        //if in the cancel zone, don't throw, just cancel
        if (cancelTheThrow == true) {
          interaction_cancelThrow();
        }
        //regular aim throw
        else {
          desireThrow = true;
          justThrown = true;
        }
        currentlyAiming = false;
        cancelTheThrow = false;
      }

      //not aiming, just throwing
      else {
        if (cancelTheThrow == true) {
          cancelTheThrow = false;
        }
        else {
          desireThrow = true;
          justThrown = true;
        }
      }
    }

    //react to throw cancel
    void interaction_cancelThrow() {
      throwForce = quickThrowForce;
      currentlyAiming = false;
      standStill = false;

      //if player is swapping into normal mode, check to ensure they weren't cancelling to usee the lower force
      if (ax_ControlTypeToggle == false) {
        // In hold mode the cancel flag makes the coming release clear itself instead of throwing.
        cancelTheThrow = true;
      }
      else {
        cancelTheThrow = false;
      }
    }

    // this is where the throwing happens
    void FixedUpdate() {
        // Throws are applied in the physics step, so the velocity set on the object is not
        // overwritten before it moves.
        if (desireThrow == true) {
          throwObject(true);
          currentlyAiming = false;
          desireThrow = false;
        }
    }

    //only called via control scripts - either as a cancel to hold (so when the player releases the hold, they will not throw)
    //or as a result of a normal throw
    public void throwObject(bool withForce) {
      currentlyAiming = false;
      pickupConfirmed = false;

      //make sure to drop the joint
      myJoint.connectedBody = null;
      // The hinge is released before any velocity is set, so the joint does not hold the object
      // back.
      myJoint.enabled = false;

      //only apply forces to non-connected magnets
      if (carryScript.holdingAThrowableMagnet && !carryScript.theObject.GetComponent<MagnetAttraction>().currentlyConnected) {
        if (withForce == true && carryScript.holdingAnAttractedMagnet == false) {
          // The object is moved to the throw start only if that spot is clear of collisionCheck
          // layers; otherwise it is thrown from where it is.
          if (Physics2D.CircleCast(trajectoryStartingPoint.position, .3f, Vector2.zero, 0, collisionCheck) == false) {
            carryScript.theObject.transform.position = trajectoryStartingPoint.position;
          }
          carryScript.theObject.GetComponent<Rigidbody2D>().velocity = dir_Actual * throwForce;
          // The default quick-throw direction (0, .4) counts as a plain drop and gets no throw
          // effects.
          if (dir_Actual != new Vector2(0, .4f)) {
            juiceScript.throwEffects();
          }
        }
      }

      standStill = false;
      justThrown = true;

      //perform magnet or normal pickup drop
      if (carryScript.holdingAThrowableMagnet == true) {
        // Magnets and other pickups each clean up through their own script before the carry
        // references are cleared.
        carryScript.theObject.GetComponent<MagnetAttraction>().PutDown();
      }
      else {
        carryScript.theObject.GetComponent<otherPickupScript>().dropped();
      }
      //clear object references
      carryScript.theObject = null;
      carryScript.magnetData = null;

      //set all juice effects back to false
      carryScript.carryingAnObject = false;
      carryScript.holdingAThrowableMagnet = false;
      carryScript.holdingAConnectedMagnet = false;

      //turn arms back to normal
      armScript.dropObject();
    }

    void getOptions() {
      if (optionsManagementScript != null) {
        ax_ControlTypeToggle = optionsManagementScript.ax_ControlTypeToggle;
        ax_ControlTypeStay = optionsManagementScript.ax_ControlTypeStay;
        ax_showQuickArrow = optionsManagementScript.ax_showQuickArrow;

        //normal
        if (optionsManagementScript.ax_ControlTypeSnap) {
          // 5 snaps the aim to 0.2 steps; 1000 makes the steps too small to notice.
          sensitivity = 5;
        }
        //feels like no sensitivity
        else {
          sensitivity = 1000;
        }
      }
    }

    public void OnControlsChange(PlayerInput pi) {
      // "Gamepad" must match the control scheme name, otherwise the mouse path is used.
      usingGamepad = (pi.currentControlScheme.Equals("Gamepad")) ? true : false;
    }
  }
}
