/*
 * Tells the parent movingBox it has hit something whose layer is in its stop mask, through trigger
 * or collision events as useTrigger chooses.
 */
using UnityEngine;

public class moverCollision : MonoBehaviour
{
    private movingBox myMoverParent;

    LayerMask canStopMover;

    [SerializeField] private bool useTrigger;
    // Start is called before the first frame update
    void Start()
    {

        myMoverParent = GetComponentInParent<movingBox>();
        // Copies the parent's mask at Start; later changes to the parent's mask are not seen.
        canStopMover = myMoverParent.canStopMover;

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D collision)
    {

        // Layer 8 gives bit 256; the AND is non-zero only if that layer is in the mask.
        if (useTrigger == true && ((1 << collision.gameObject.layer) & canStopMover) != 0)
        {
            myMoverParent.moverHasHit();
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {

        if (useTrigger == false && ((1 << collision.gameObject.layer) & canStopMover) != 0)
        {
            myMoverParent.moverHasHit();
        }
    }
}
