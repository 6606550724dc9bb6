/*
 * Sticks this rigidbody to objects whose tag matches attatchTo: on collision it turns kinematic,
 * so physics stops moving it, and becomes a child of that object, following it from then on.
 */
using Character;
using DG.Tweening;
using UnityEngine;

public class MagnetConnection2 : MonoBehaviour
{
    [SerializeField] public string attatchTo = "Metallic Red";




    private GameObject targetObject;
    private Rigidbody2D myRB;

    // Start is called before the first frame update
    void Start()
    {
        myRB = GetComponent<Rigidbody2D>();

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void connectMagnet(GameObject collision)
    {
        targetObject = collision;
        
        myRB.isKinematic = true;
        transform.parent = targetObject.transform;
    }




    private void OnCollisionEnter2D(Collision2D collision)
    {
        // The tag test is an exact, case-sensitive string comparison.
        if (collision.gameObject.tag == attatchTo)
        {
            myRB.isKinematic = true;
            transform.parent = collision.transform;
        }
    }
}
