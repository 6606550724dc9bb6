using UnityEngine;

public class buttonColliderPass : MonoBehaviour
{
    private rockerButton buttonParent;

    // Start is called before the first frame update
    void Start()
    {

        buttonParent = GetComponentInParent<rockerButton>();

    }

    /// <summary>
    /// Every trigger entry is forwarded with the entering object; no filtering happens here.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("Hit");
        buttonParent.buttonPressed(collision.gameObject);
    }

}
