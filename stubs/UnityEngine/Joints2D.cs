// Stand-in for the engine's 2D joints (UnityEngine.HingeJoint2D, FixedJoint2D): plain physics, see shared/DESIGN.md.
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

        // Brings the two anchors together: the connected body is moved and takes this body's velocity,
        // or, when it is kinematic, this body is moved and takes its velocity.
        internal void Hold()
        {
            Rigidbody2D own = GetComponent<Rigidbody2D>();
            if (connectedBody == null || !connectedBody.gameObject.activeInHierarchy || own == null)
                return;
            Vector2 gap = (Vector2)transform.TransformPoint(anchor) - (Vector2)connectedBody.transform.TransformPoint(connectedAnchor);
            if (connectedBody.isKinematic && !own.isKinematic)
            {
                own.position -= gap;
                own.velocity = connectedBody.velocity;
            }
            else
            {
                connectedBody.position += gap;
                connectedBody.velocity = own.velocity;
            }
        }
    }
}
