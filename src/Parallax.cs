/*
 * Moves the object horizontally by the camera's x times parallaxAmount, from its starting x.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{
    private float startPos;
    public GameObject cam;
    public float parallaxAmount;
    void Start()
    {
        startPos = transform.position.x;
    }

    void Update()
    {
        float dist = (cam.transform.position.x * parallaxAmount);
        transform.position = new Vector3 (startPos + dist, transform.position.y, transform.position.z);
    }
}
