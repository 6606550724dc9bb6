// Stand-in for the engine's 2D area effector (UnityEngine.AreaEffector2D): plain physics: the physics step
// pushes the body of each collider inside its trigger whose layer is in colliderMask.
namespace UnityEngine
{
    // Pushes what is inside the trigger colliders of its object; Physics2D.Step applies it.
    public class AreaEffector2D : Behaviour
    {
        public int colliderMask = -1;
        // World angle in degrees.
        public float forceAngle;
        public float forceMagnitude;
    }
}
