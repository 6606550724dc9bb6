/*
 * Trigger that makes a tutorialTextScript show tutorialNumber while a layer-10 collider is inside,
 * and clears shouldShow when it leaves.
 */
using UnityEngine;

public class zoneManager : MonoBehaviour
{
    [SerializeField] tutorialTextScript textScript;
    [SerializeField] int tutorialNumber;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 10)
        {
            textScript.shouldShow = true;
            textScript.tutorialToShow = tutorialNumber;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving clears shouldShow even if the collider is still inside another overlapping zone,
        // so the text hides.
        if (collision.gameObject.layer == 10)
        {
            textScript.shouldShow = false;
        }
    }
}
