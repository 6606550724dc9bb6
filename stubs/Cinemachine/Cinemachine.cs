// Stand-in for the camera rig package (Cinemachine): a virtual camera that moves to its Follow target.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform Follow;

        // Moves this object and the main camera to the target's x and y, keeping their z.
        void LateUpdate()
        {
            if (Follow == null)
            {
                return;
            }
            Vector3 target = Follow.position;
            transform.position = new Vector3(target.x, target.y, transform.position.z);
            Camera main = Camera.main;
            if (main != null && main.gameObject != gameObject)
            {
                main.transform.position = new Vector3(target.x, target.y, main.transform.position.z);
            }
        }
    }
}
