/*
 * Turns a Rigidbody2D each physics step toward alignment with the poles transform, and exposes
 * grabbed and dropped methods that raise UnityEvents.
 */
using UnityEngine;
using UnityEngine.Events;

public class otherPickupScript : MonoBehaviour
{
    public bool carryable;

    [SerializeField]
    private float upOffSet = 1f;
    [SerializeField]
    private float rotateSpeed = 500f;

    [SerializeField]
    public UnityEvent onGrabbed = new UnityEvent();
    [SerializeField]
    public UnityEvent onDropped = new UnityEvent();

    private Rigidbody2D rb;

    [SerializeField]
    private Transform poles;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    void FixedUpdate()
    {
        // The z of the cross product between the offset point's vector from poles and poles.up
        // gives a signed misalignment. Its sign sets the turn direction, and its size times
        // rotateSpeed sets angularVelocity.
        float direction = Vector3.Cross(new Vector3(transform.position.x, transform.position.y - upOffSet) - poles.transform.position, poles.up).z;
        rb.angularVelocity = (-direction * rotateSpeed);
    }
    

    public void grabbed()
    {
        if (onGrabbed != null)
        {
            onGrabbed.Invoke();
        }
    }

    public void dropped()
    {
        if (onDropped != null)
        {
            onDropped.Invoke();
        }
    }
}
