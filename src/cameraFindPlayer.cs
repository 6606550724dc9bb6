using UnityEngine;

using Cinemachine;

public class cameraFindPlayer : MonoBehaviour
{

    private Transform thePlayer;
    private CinemachineVirtualCamera myCamera;

    // Start is called before the first frame update
    void Start()
    {
        // The player must exist and be tagged "Player" at Start, or .transform throws. A player
        // spawned later is not picked up.
        thePlayer = GameObject.FindGameObjectWithTag("Player").transform;
        myCamera = GetComponent<CinemachineVirtualCamera>();
        myCamera.Follow = thePlayer;

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
