/*
 * Casts two parallel downward rays each frame from position ± colliderOffset against four layer
 * masks and keeps whether either ray hit. The results are read through the getters. The
 * moving-platform ray grows to movingLengthMax while a moving platform is below but no other
 * ground is, and shrinks back to groundLength otherwise. Gizmos draw both ray lengths, green when
 * grounded.
 */
using UnityEngine;

namespace Character
{
    public class Ground : MonoBehaviour
    {
        // do stuff with raycasting to see whether we're on the groundfaf
        // obviously this class is used to prevent the jump if not grounded

        [Header("Collider Settings")]
        [SerializeField] [Tooltip("Length of the ground-checking collider")] float groundLength = 0.95f;
        /// <summary>
        /// Target length for the moving-platform rays while the stretch is active.
        /// </summary>
        [SerializeField] [Tooltip("Length of the moving-checking collider when active")] float movingLengthMax = 3f;
        /// <summary>
        /// Overwritten with groundLength in Start, then switched between the two lengths each
        /// Update.
        /// </summary>
        private float movingLength = 0.95f;
        private bool onGround;
        private bool onMoving;
        private bool onSlope;
        /// <summary>
        /// Used only to decide the moving-ray length, not exposed.
        /// </summary>
        private bool onGroundSansMoving;
        /// <summary>
        /// Half the spacing of the rays: an offset of (0.3, 0, 0) puts them 0.6 units apart.
        /// </summary>
        [SerializeField] [Tooltip("Distance between the ground-checking colliders")] private Vector3 colliderOffset;

        [Header("Layer Masks")]
        [SerializeField] [Tooltip("Which layers are read as the ground")] private LayerMask groundLayer;
        /// <summary>
        /// If this mask still includes moving layers, onGroundSansMoving is true on platforms and
        /// the stretch never happens.
        /// </summary>
        [SerializeField] [Tooltip("This needs to be same as above, but without moving")] private LayerMask groundLayerWithoutMoving;
        [SerializeField] [Tooltip("Which layers are read as moving platforms")] private LayerMask movingLayer;
        [SerializeField] [Tooltip("Which layers are read as slopes")] private LayerMask slopeLayer;

        // Start is called before the first frame update
        void Start()
        {
            movingLength = groundLength;
        }

        // Update is called once per frame
        void Update()
        {
            // check if we're grounded
            // outer boolean ones prevent jumping, inner boolean ones prevent cyote time and more
            onGround = 
                Physics2D.Raycast(transform.position + colliderOffset, Vector2.down, groundLength, groundLayer) 
                || 
                Physics2D.Raycast(transform.position - colliderOffset, Vector2.down, groundLength, groundLayer);

            // Same rays as onGround but with moving platforms excluded.
            onGroundSansMoving = 
                Physics2D.Raycast(transform.position + colliderOffset, Vector2.down, groundLength, groundLayerWithoutMoving) 
                || 
                Physics2D.Raycast(transform.position - colliderOffset, Vector2.down, groundLength, groundLayerWithoutMoving);

            // Uses the length set at the end of the previous Update, so a stretch takes effect one
            // frame later.
            onMoving =
                Physics2D.Raycast(transform.position + colliderOffset, Vector2.down, movingLength, movingLayer) 
                || 
                Physics2D.Raycast(transform.position - colliderOffset, Vector2.down, movingLength, movingLayer);

            onSlope = 
                Physics2D.Raycast(transform.position + colliderOffset, Vector2.down, groundLength, slopeLayer) 
                || 
                Physics2D.Raycast(transform.position - colliderOffset, Vector2.down, groundLength, slopeLayer);

            // for making offscreen check all layers
            if(onMoving && !onGroundSansMoving){
                // With groundLength 0.95 and movingLengthMax 3, standing only on a platform lets
                // it stay detected up to 3 units below, for example while it moves downward.
                movingLength = movingLengthMax;
            }
            else {
                movingLength = groundLength;
            }
        }

        void OnDrawGizmos()
        {
            // set the colour based on whether we're grounded
            if (onGround)
                Gizmos.color = Color.green;
            else
                Gizmos.color = Color.red;

            // also draw it on screen
            Gizmos.DrawLine(transform.position + colliderOffset, transform.position + colliderOffset + Vector3.down * groundLength);
            Gizmos.DrawLine(transform.position - colliderOffset, transform.position - colliderOffset + Vector3.down * groundLength);
            // When no stretch is active these lines overlap the ground lines drawn above.
            Gizmos.DrawLine(transform.position + colliderOffset, transform.position + colliderOffset + Vector3.down * movingLength);
            Gizmos.DrawLine(transform.position - colliderOffset, transform.position - colliderOffset + Vector3.down * movingLength);
        }

        /// <summary>
        /// Each getter returns the value from the latest Update, not a fresh cast.
        /// </summary>
        public bool GetOnGround()
        {
            return onGround;
        }

        public bool GetOnSlope()
        {
            return onSlope;
        }

        public bool GetOnMoving()
        {
            return onMoving;
        }
    }
}
