// Stand-in for the engine's 2D rigid body (UnityEngine.Rigidbody2D): plain physics: gravity, forces and drag move it each fixed step.
namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public float gravityScale = 1f;
        public bool isKinematic;
        public bool freezeRotation;
        public PhysicsMaterial2D sharedMaterial;

        Vector2 force;
        // The velocity after this step's moves, before contacts took speed away.
        internal Vector2 stepVelocity;

        // The body's place is its object's world position.
        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public void SetRotation(float angle)
        {
            transform.rotation = Quaternion.Euler(0f, 0f, angle);
        }

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic)
                return;
            if (mode == ForceMode2D.Impulse)
                velocity += f / mass;
            else
                force += f;
        }

        // One fixed step: a dynamic body takes gravity, forces and drag; then it moves by its velocity.
        internal void Integrate(float dt)
        {
            if (!isKinematic)
            {
                velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
                velocity *= 1f / (1f + dt * drag);
                angularVelocity *= 1f / (1f + dt * angularDrag);
                if (!freezeRotation && angularVelocity != 0f)
                    SetRotation(transform.eulerAngles.z + angularVelocity * dt);
            }
            force = Vector2.zero;
            if (velocity.sqrMagnitude > 0f)
                position += velocity * dt;
            stepVelocity = velocity;
        }
    }
}
