/*
 * Moves a box's Rigidbody2D between two transforms with DOTween on the fixed update, either as one
 * move at a time or as an endless back-and-forth sequence. Each move switches the box collider to
 * the moving physics material and plays the start and loop sounds. When a move finishes, the
 * static material comes back and the stop sound plays. FixedUpdate works out the box's velocity
 * from how far it moved each physics step. In edit mode, Update pins position1 to the box and
 * draws the chain between the two points.
 */
using UnityEngine;
using DG.Tweening;

[ExecuteAlways]
public class movingBox : MonoBehaviour {
    [HideInInspector]
    public movingState curentState;
    [HeaderAttribute("Set up")]
    [SerializeField] private GameObject box;
    private Collider2D boxCollider;
    [SerializeField] private Transform position1;
    [SerializeField] private Transform position2;
    [SerializeField] private Vector2 debugSize;
    [HeaderAttribute("Options")]
    [SerializeField, Tooltip("Is duration for sequences")] public float speedToMove;
    [SerializeField, Tooltip("Set to 0 to be same both ways")] public float speedToMoveBack;
    [SerializeField] public float howLongToWait;
    [SerializeField] public Ease easeType;
    [SerializeField] public float easeIntensity = 0.05f;
    [SerializeField] public LayerMask canStopMover;
    [SerializeField] PhysicsMaterial2D staticMaterial;
    [SerializeField] PhysicsMaterial2D movingMaterial;
    /// <summary>
    /// Start sets this to false when both materials are the same object, and then no material swap
    /// happens.
    /// </summary>
    bool moverBecomesFrictonless = true;
    [HeaderAttribute("Visuals")]
    [SerializeField] bool showChain;
    [SerializeField] LineRenderer theChain;

    //private refs
    private Rigidbody2D myRB;
    private Sequence sequence;
    private Tween curentTween;
    private Vector2 lastPosition;
    /// <summary>
    /// The box's movement over the last physics step divided by Time.deltaTime. For example, 0.1
    /// units in a 0.02 s step gives 5 units per second.
    /// </summary>
    [HideInInspector] public Vector2 calculatedVelocity;

    //sfx
    [SerializeField] AudioSource sfx_Start;
    [SerializeField] AudioSource sfx_Stop;
    [SerializeField] AudioSource sfx_Moving;

    [HeaderAttribute("Events")]
    [SerializeField] UnityEngine.Events.UnityEvent onStartedMoving = new UnityEngine.Events.UnityEvent();
    [SerializeField] UnityEngine.Events.UnityEvent onFinishedMoving = new UnityEngine.Events.UnityEvent();
    [SerializeField] UnityEngine.Events.UnityEvent onSceneStart = new UnityEngine.Events.UnityEvent();

    public enum movingState {
            One,
            Two,
        }
    private void Awake() {
        myRB = this.GetComponentInChildren<Rigidbody2D>();

    }
    private void Start() {
        if(staticMaterial == movingMaterial){
            moverBecomesFrictonless = false;
        } else {
            moverBecomesFrictonless = true;
        }
        boxCollider = box.GetComponent<Collider2D>();
        // The first physics step measures its velocity from here, not from the world origin.
        lastPosition = box.transform.position;
        onSceneStart?.Invoke();
    }

    //swap pos1 and pos2
    [ContextMenu("Swap 1 and 2")]
    void swap() {
        // The box goes to position2, and position2 takes position1's old spot. In edit mode Update
        // then pins position1 to the box, so the two ends trade places.
        Vector3 placeholder = position1.position;
        box.transform.position = position2.position;
        position2.position = placeholder;
    }

    void FixedUpdate() {
        //get current movement
        if (Application.isPlaying) {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step length.
            calculatedVelocity = (new Vector2(box.transform.position.x, box.transform.position.y) - lastPosition) / Time.deltaTime;
            lastPosition = box.transform.position;
        }
    }
    private void Update() {
        if (!Application.isPlaying) {
            //keep pos1 in line with the box if in edit mode
            position1.position = box.transform.position;
            if (showChain) {
                theChain.SetPosition(0, position1.position);
                theChain.SetPosition(1, position2.position);
                theChain.startWidth = 0.3f;
                theChain.endWidth = 0.3f;
            }
        }
    }

    public void moveToOtherTarget() {
        // Picks the other end from curentState. That state is set when a move starts, not when it
        // ends, so a second call during a move turns the box back.
        if (curentState == movingState.One) {
            moveToTarget(position2, movingState.Two);
        } else if (curentState == movingState.Two) {
            moveToTarget(position1, movingState.One);
        }
    }


    public void moveToPositionOne() {
        moveToTarget(position1, movingState.One);
    }

    public void moveToPositionTwo() {
        moveToTarget(position2, movingState.Two);
    }

    void moveToTarget(Transform targetPosition, movingState targetState) {
        movementStarted();
        float moveSpeed = speedToMove;
        // speedToMoveBack applies only to moves towards position1, and only when it is non-zero.
        if (targetState == movingState.One && speedToMoveBack != 0) {
            moveSpeed = speedToMoveBack;
        }
        curentState = targetState;
        //kill the previous tween if needed
        if (curentTween != null && curentTween.IsPlaying()) {
            curentTween.Kill();
        }
        // SetSpeedBased makes moveSpeed a speed in units per second, not a duration. For example,
        // 5 over a 10-unit gap takes 2 s.
        curentTween = myRB.DOMove(targetPosition.position, moveSpeed).SetUpdate(UpdateType.Fixed).SetSpeedBased(true).SetEase(easeType, easeIntensity).OnComplete(movementFinished);
    }

    void movementStarted() {
        if (moverBecomesFrictonless) {
            boxCollider.sharedMaterial = movingMaterial;
        }
        onStartedMoving?.Invoke();
        sfx_Start.Play();
        sfx_Moving.Play();
    }

    void movementFinished() {
        if (moverBecomesFrictonless) {
            boxCollider.sharedMaterial = staticMaterial;
        }
        onFinishedMoving?.Invoke();
        sfx_Moving.Pause();
        sfx_Stop.Play();
    }

    public void startSequence() {
        float goingBackSpeed = speedToMoveBack;
        if (speedToMoveBack == 0) {
            goingBackSpeed = speedToMove;
        }
        // Here speedToMove and goingBackSpeed are durations, because SetSpeedBased is not applied
        // to these tweens.
        sequence = DOTween.Sequence().SetUpdate(UpdateType.Fixed);
        sequence.Append(
            myRB.DOMove(position2.position, speedToMove).SetEase(easeType).OnComplete(movementFinished).OnStart(movementStarted)
            );
        sequence.AppendInterval(howLongToWait);
        sequence.Append(
            myRB.DOMove(position1.position, goingBackSpeed).SetEase(easeType).OnComplete(movementFinished).OnStart(movementStarted)
            );
        sequence.AppendInterval(howLongToWait);
        // A loop count of -1 repeats forever, restarting from the move to position2 on each cycle.
        sequence.SetLoops(-1, LoopType.Restart);
    }

    public void togglePause(bool immediateStop) {
        float pauseTime = 0.5f;
        if (immediateStop) {
            pauseTime = 0f;
        }
        // The pause state is read from the sequence timeScale. At 1 it eases to 0 over pauseTime;
        // at 0 it eases back to 1 over a fixed 0.5 s. While the timeScale is easing between the
        // two, neither branch runs.
        if (sequence.timeScale == 1) {
            movementFinished();
            sequence.DOTimeScale(0, pauseTime);
        }
        else if (sequence.timeScale == 0) {
            movementStarted();
            sequence.DOTimeScale(1, 0.5f);
        }
    }

    private void OnDestroy() {
        sequence.Kill();
    }

    /// <summary>
    /// Called when the mover hits something: it halts any sequence at once and kills a single move,
    /// leaving the box where it stopped.
    /// </summary>
    public void moverHasHit() {
        if (sequence != null) {
            togglePause(true);
        }
        curentTween.Kill();
    }
    private void OnDrawGizmos() {
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(position1.position, new Vector3(debugSize.x, debugSize.y));
        Gizmos.DrawWireCube(position2.position, new Vector3(debugSize.x, debugSize.y));
        Gizmos.DrawLine(position1.position, position2.position);
    }
}
