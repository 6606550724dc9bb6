// Stand-in for the engine's 2D colliders, contacts and materials (UnityEngine.Collider2D and kinds): axis-aligned boxes;
// other kinds have no shape.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public PhysicsMaterial2D sharedMaterial;
        public Vector2 offset;

        // The body on this object or the nearest parent.
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null)
                        return rb;
                }
                return null;
            }
        }

        // The world box; kinds without a shape have none.
        internal virtual bool Box(out Vector2 min, out Vector2 max)
        {
            min = max = Vector2.zero;
            return false;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        // The axis-aligned box around the four placed corners (scale, mirroring and quarter turns kept).
        internal override bool Box(out Vector2 min, out Vector2 max)
        {
            min = new Vector2(float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 4; i++)
            {
                Vector2 c = transform.TransformPoint(new Vector3(offset.x + size.x * ((i & 1) - 0.5f), offset.y + size.y * ((i >> 1) - 0.5f), 0f));
                min = new Vector2(Mathf.Min(min.x, c.x), Mathf.Min(min.y, c.y));
                max = new Vector2(Mathf.Max(max.x, c.x), Mathf.Max(max.y, c.y));
            }
            return true;
        }
    }

    public class PolygonCollider2D : Collider2D
    {
    }

    public class CompositeCollider2D : Collider2D
    {
    }

    public class TilemapCollider2D : Collider2D
    {
    }

    public class PhysicsMaterial2D : Object
    {
        public float friction = 0.4f;
    }

    // A contact as one side sees it: the other side and the speed between them.
    public class Collision2D
    {
        public Collider2D collider { get; }
        public Rigidbody2D rigidbody { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Vector2 relativeVelocity { get; }

        internal Collision2D(Collider2D other, Vector2 relative)
        {
            collider = other;
            rigidbody = other.attachedRigidbody;
            relativeVelocity = relative;
        }
    }
}
