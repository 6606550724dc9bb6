// Stand-in for the engine's 2D physics queries and step (UnityEngine.Physics2D): box casts, and a fixed
// step that moves the bodies, holds the joints, pushes dynamic bodies out of solids and sends the contact messages.
using System.Collections.Generic;

namespace UnityEngine
{
    // The nearest hit of a cast; true when something was hit.
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        // Solid colliders this close count as touching.
        const float Skin = 0.01f;
        // The contacts of the last step, each pair once, with whether it was a trigger contact.
        static Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return CircleCast(origin, 0f, direction, distance, layerMask);
        }

        // A start that touches a box hits it at distance 0, so distance 0 is an overlap test.
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D best = default;
            float bestT = float.MaxValue;
            Vector2 d = direction.normalized;
            Vector2 r = new Vector2(radius, radius);
            foreach (Collider2D c in Live<Collider2D>())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Box(out Vector2 min, out Vector2 max))
                    continue;
                Vector2 near = new Vector2(Mathf.Clamp(origin.x, min.x, max.x), Mathf.Clamp(origin.y, min.y, max.y));
                float t0 = 0f, t1 = distance;
                bool hit = (near - origin).sqrMagnitude <= radius * radius
                    || (Slab(origin.x, d.x, min.x - r.x, max.x + r.x, ref t0, ref t1) && Slab(origin.y, d.y, min.y - r.y, max.y + r.y, ref t0, ref t1));
                if (hit && t0 < bestT)
                {
                    bestT = t0;
                    best = new RaycastHit2D { collider = c, point = origin + d * t0, distance = t0 };
                }
            }
            return best;
        }

        // Narrows [t0, t1] to where the ray is between min and max on one axis.
        static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Mathf.Abs(d) < 1e-8f)
                return o >= min && o <= max;
            float a = (min - o) / d, b = (max - o) / d;
            t0 = Mathf.Max(t0, Mathf.Min(a, b));
            t1 = Mathf.Min(t1, Mathf.Max(a, b));
            return t0 <= t1;
        }

        // Components of T on active objects, enabled ones only for behaviours.
        static List<T> Live<T>() where T : Component
        {
            List<T> list = new List<T>();
            foreach (GameObject go in GameObject.scene)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t && !(c is Behaviour b && !b.enabled))
                            list.Add(t);
            return list;
        }

        // How far two boxes overlap on each axis (negative: the gap).
        static bool Overlap(Collider2D a, Collider2D b, out float ox, out float oy)
        {
            ox = oy = 0f;
            if (!a.Box(out Vector2 a0, out Vector2 a1) || !b.Box(out Vector2 b0, out Vector2 b1))
                return false;
            ox = Mathf.Min(a1.x, b1.x) - Mathf.Max(a0.x, b0.x);
            oy = Mathf.Min(a1.y, b1.y) - Mathf.Max(a0.y, b0.y);
            return true;
        }

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            List<Collider2D> cols = Live<Collider2D>();
            Rigidbody2D[] owner = new Rigidbody2D[cols.Count];
            for (int i = 0; i < cols.Count; i++)
                owner[i] = cols[i].attachedRigidbody;

            // Effectors push the bodies of the colliders inside their triggers.
            foreach (AreaEffector2D e in Live<AreaEffector2D>())
            {
                Vector2 push = new Vector2(Mathf.Cos(e.forceAngle * Mathf.Deg2Rad), Mathf.Sin(e.forceAngle * Mathf.Deg2Rad)) * e.forceMagnitude;
                foreach (Collider2D zone in cols)
                {
                    if (zone.gameObject != e.gameObject || !zone.isTrigger)
                        continue;
                    for (int i = 0; i < cols.Count; i++)
                        if (owner[i] != null && cols[i] != zone && (e.colliderMask & (1 << cols[i].gameObject.layer)) != 0
                            && Overlap(zone, cols[i], out float ox, out float oy) && ox > 0f && oy > 0f)
                            owner[i].AddForce(push);
                }
            }

            foreach (Rigidbody2D rb in Live<Rigidbody2D>())
                rb.Integrate(dt);

            // Joints hold their bodies together before the contacts, which may then hold one away;
            // joined bodies do not collide.
            List<(Rigidbody2D, Rigidbody2D)> joined = new List<(Rigidbody2D, Rigidbody2D)>();
            foreach (HingeJoint2D j in Live<HingeJoint2D>())
            {
                j.Hold();
                joined.Add((j.GetComponent<Rigidbody2D>(), j.connectedBody));
            }

            // A dynamic body's solid colliders leave solid colliders without a body or with a kinematic one
            // along the shortest axis, and lose their speed into them.
            for (int i = 0; i < cols.Count; i++)
            {
                Rigidbody2D rb = owner[i];
                if (rb == null || rb.isKinematic || cols[i].isTrigger)
                    continue;
                for (int pass = 0; pass < 4; pass++)
                {
                    bool moved = false;
                    for (int j = 0; j < cols.Count; j++)
                    {
                        if (cols[j].isTrigger || (owner[j] != null && !owner[j].isKinematic)
                            || !Overlap(cols[i], cols[j], out float ox, out float oy) || ox <= 0f || oy <= 0f)
                            continue;
                        cols[i].Box(out Vector2 a0, out Vector2 a1);
                        cols[j].Box(out Vector2 b0, out Vector2 b1);
                        Vector2 n = ox < oy
                            ? new Vector2(a0.x + a1.x < b0.x + b1.x ? -1f : 1f, 0f)
                            : new Vector2(0f, a0.y + a1.y < b0.y + b1.y ? -1f : 1f);
                        rb.position += n * Mathf.Min(ox, oy);
                        float into = Vector2.Dot(rb.velocity, n);
                        if (into < 0f)
                        {
                            rb.velocity -= n * into;
                            // Friction takes at most its share of the lost speed from the sliding speed.
                            Vector2 t = new Vector2(-n.y, n.x);
                            float slide = Vector2.Dot(rb.velocity, t);
                            float friction = Mathf.Sqrt(Friction(cols[i]) * Friction(cols[j]));
                            rb.velocity += t * (Mathf.MoveTowards(slide, 0f, -into * friction) - slide);
                        }
                        moved = true;
                    }
                    if (!moved)
                        break;
                }
            }

            // Contacts: overlapping or touching pairs with a body on at least one side.
            Dictionary<(Collider2D, Collider2D), bool> now = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Rigidbody2D ra = owner[i], rb = owner[j];
                    bool trigger = cols[i].isTrigger || cols[j].isTrigger;
                    // Solid contacts need a dynamic body: kinematic ones don't touch static or kinematic colliders.
                    bool dynamic = (ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic);
                    if ((ra == null && rb == null) || ra == rb || (!trigger && (!dynamic || joined.Contains((ra, rb)) || joined.Contains((rb, ra))))
                        || !Overlap(cols[i], cols[j], out float ox, out float oy) || ox < -Skin || oy < -Skin)
                        continue;
                    bool first = cols[i].GetInstanceID() < cols[j].GetInstanceID();
                    now[first ? (cols[i], cols[j]) : (cols[j], cols[i])] = trigger;
                }
            Dictionary<(Collider2D, Collider2D), bool> before = contacts;
            contacts = now;
            foreach (KeyValuePair<(Collider2D, Collider2D), bool> c in now)
                Tell(c.Key.Item1, c.Key.Item2, c.Value, before.ContainsKey(c.Key) ? "Stay" : "Enter");
            foreach (KeyValuePair<(Collider2D, Collider2D), bool> c in before)
                if (!now.ContainsKey(c.Key))
                    Tell(c.Key.Item1, c.Key.Item2, c.Value, "Exit");
        }

        static float Friction(Collider2D c)
        {
            PhysicsMaterial2D m = c.sharedMaterial ?? (c.attachedRigidbody != null ? c.attachedRigidbody.sharedMaterial : null);
            return m != null ? m.friction : 0.4f;
        }

        // Sends a contact message to both sides that are still in the scene.
        static void Tell(Collider2D a, Collider2D b, bool trigger, string phase)
        {
            Send(a, b, trigger, phase);
            Send(b, a, trigger, phase);
        }

        // To the collider's object and to its body's object when that is another.
        static void Send(Collider2D self, Collider2D other, bool trigger, string phase)
        {
            if (self == null || !self.gameObject.activeInHierarchy)
                return;
            Rigidbody2D body = self.attachedRigidbody;
            object arg = other;
            if (!trigger)
            {
                Rigidbody2D ob = other.attachedRigidbody;
                arg = new Collision2D(other, (ob != null ? ob.stepVelocity : Vector2.zero) - (body != null ? body.stepVelocity : Vector2.zero));
            }
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            Engine.Send(self.gameObject, message, arg, false);
            if (body != null && body.gameObject != self.gameObject)
                Engine.Send(body.gameObject, message, arg, false);
        }

        internal static void Clear()
        {
            contacts.Clear();
            gravity = new Vector2(0f, -9.81f);
        }
    }
}
