// Stand-in for the engine's 2D joints (UnityEngine.HingeJoint2D, FixedJoint2D): plain physics: the hinge
// ties its body and its connected body by mass before the contacts and keeps its angle limits; the fixed joint holds values.
namespace UnityEngine
{
    public struct JointAngleLimits2D
    {
        public float min;
        public float max;
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class FixedJoint2D : Joint2D
    {
    }

    public class HingeJoint2D : Joint2D
    {
        // Anchors are local points of this object and of the connected body's object.
        public Vector2 anchor;
        public Vector2 connectedAnchor;
        public JointAngleLimits2D limits;

        // Before the contacts: brings the two anchors together and gives both bodies one velocity, each side moving
        // by the other's share of the mass (a kinematic side leads, the other follows). Then the connected body's
        // angle relative to this body is kept between the limits, in either order, and stops turning there.
        internal void Hold()
        {
            Rigidbody2D own = GetComponent<Rigidbody2D>();
            if (connectedBody == null || !connectedBody.gameObject.activeInHierarchy || own == null)
                return;
            Vector2 gap = (Vector2)transform.TransformPoint(anchor) - (Vector2)connectedBody.transform.TransformPoint(connectedAnchor);
            // The connected body's share of the gap and of the velocity it gives up.
            float share = connectedBody.isKinematic ? 0f : own.isKinematic ? 1f : own.mass / (own.mass + connectedBody.mass);
            Vector2 velocity = own.velocity * share + connectedBody.velocity * (1f - share);
            own.position -= gap * (1f - share);
            connectedBody.position += gap * share;
            own.velocity = connectedBody.velocity = velocity;

            float angle = Mathf.Repeat(connectedBody.transform.eulerAngles.z - transform.eulerAngles.z + 180f, 360f) - 180f;
            float held = Mathf.Clamp(angle, Mathf.Min(limits.min, limits.max), Mathf.Max(limits.min, limits.max));
            if (held != angle && !connectedBody.isKinematic)
            {
                connectedBody.SetRotation(transform.eulerAngles.z + held);
                connectedBody.angularVelocity = 0f;
            }
        }
    }
}
