/*
 * Moves the character horizontally. Update flips facing toward the aim direction while Throw is
 * aiming, or toward the input otherwise, and sets a target velocity and air acceleration.
 * FixedUpdate reads the Ground state and steps a privately tracked x velocity toward that target.
 * It then writes the result to the Rigidbody2D, adding the velocity of a movingBox when standing
 * on one. Trigger callbacks on layer 7 set and clear that box. Awake must cache the Throw and
 * Carry components before Update first reads them.
 */
using UnityEngine;
using UnityEngine.InputSystem;

namespace Character {
  [SelectionBase]
  public class Move : MonoBehaviour {

    [Header("Movement Stats")]
    [SerializeField, Range(0f, 100f), Tooltip("Maximum movement speed")] private float maxSpeed = 10f;
    [SerializeField, Range(0f, 100f), Tooltip("How fast to reach max speed")] private float maxAcceleration = 52f;
    [SerializeField, Range(0f, 100f), Tooltip("Amount of air control")] private float maxAirAcceleration = 50f;
    [SerializeField, Range(0f, 100f), Tooltip("Amount of air control when in magnetic field")] private float magnetAirAcceleration = 2f;
    [SerializeField, Tooltip("Friction to apply against movement on stick")] private float friction;

    public Vector2 direction;
    public float directionX;
    private Vector2 desiredVelocity;
    [HideInInspector] public Vector2 velocity;
    [HideInInspector] public float internalXVelocity;
    private float maxSpeedChange;
    private float acceleration;
    [SerializeField] private float airAccelToUse;
    private Ground ground;
    [HideInInspector] public bool onGround;
    [HideInInspector] public bool onMoving;
    private bool onSlope;

    private Rigidbody2D body;
    private movingBox boxScript;
    private Throw throwScript;
    private Carry carryScript;

    void Awake () {
        body = GetComponent<Rigidbody2D>();
        ground = GetComponent<Ground>();
        throwScript = GetComponent<Throw>();
        carryScript = GetComponent<Carry>();
    }

    public void OnMovement(InputAction.CallbackContext context) {
      // Only the horizontal axis is stored; Update and FixedUpdate read it on later frames.
      directionX = context.ReadValue<float>();
    }

    void Update () {
      if (throwScript.currentlyAiming) {
        if (throwScript.dir_Actual.x != 0f) {
          transform.localScale = new Vector3(throwScript.dir_Actual.x > 0f ? 1 : -1, 1f, 1f);
        }
      }
      else if (directionX != 0f) {
        transform.localScale = new Vector3(directionX > 0f ? 1 : -1, 1f, 1f);
      }

      if (!throwScript.standStill) {
        // Friction lowers the speed cap, clamped at zero. For example, maxSpeed 10, friction 3 and
        // directionX 1 give a target of 7; friction 12 gives 0.
        desiredVelocity = new Vector2(directionX, 0f) * Mathf.Max(maxSpeed - friction, 0f);
      }
      else {
        desiredVelocity = Vector2.zero;
      }

      if (carryScript.holdingAnAttractedMagnet) {
        airAccelToUse = magnetAirAcceleration;
      }
      else {
        airAccelToUse = maxAirAcceleration;
      }
    }

    void FixedUpdate () {
      onGround = ground.GetOnGround();
      onMoving = ground.GetOnMoving();
      onSlope = ground.GetOnSlope();
      velocity = body.velocity;

      // internalXVelocity excludes the box velocity added below, so carrying is not compounded
      // each step. It is pulled down to the body's speed when something slowed the body, such as a
      // wall turning 8 into 0, but not on slopes or moving boxes.
      if (!onSlope && !onMoving && Mathf.Abs(velocity.x) < Mathf.Abs(internalXVelocity)) {
        internalXVelocity = velocity.x;
      }

      acceleration = onGround ? maxAcceleration : airAccelToUse;

      // In FixedUpdate, Time.deltaTime is the fixed step, so 52 × 0.02 allows 1.04 of change per
      // step.
      maxSpeedChange = acceleration * Time.deltaTime;
      velocity.x = Mathf.MoveTowards(internalXVelocity, desiredVelocity.x, maxSpeedChange);
      internalXVelocity = velocity.x;

      if (boxScript != null && onMoving == true) {
        body.velocity = new Vector2(velocity.x + boxScript.calculatedVelocity.x, velocity.y);
      }
      else {
        body.velocity = velocity;
      }
    }

    void OnTriggerEnter2D(Collider2D collision) {
      if (collision.gameObject.layer == 7) {
        boxScript = collision.gameObject.GetComponentInParent<movingBox>();
      }
    }

    void OnTriggerExit2D(Collider2D collision) {
      // The box is kept while still standing on it, even after leaving its trigger.
      if (collision.gameObject.layer == 7 && !onMoving) {
        boxScript = null;
      }
    }

    public void tweakMaxSpeed (float value) {
      maxSpeed = value;
    }
    public void tweakMaxAccel (float value) {
      maxAcceleration = value;
    }
    public void tweakMaxAirAccel (float value) {
      maxAirAcceleration = value;
    }

    /// <summary>
    /// Restores the same values as the field initializers, not any values set in the inspector.
    /// </summary>
    public void applyDefaults () {
      maxSpeed = 10f;
      maxAcceleration = 52f;
      maxAirAcceleration = 50f;
    }
  }
}
