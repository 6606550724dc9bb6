/*
 * Runs in the editor and in play mode, drawing a chain as one line through the movers and pulleys.
 */
using UnityEngine;

[ExecuteAlways]
public class PulleySystem : MonoBehaviour
{

    [SerializeField] private bool onlyUseLeft;

    [SerializeField] private Transform rightPulley;
    [SerializeField] private Transform leftPulley;
    [SerializeField] private Transform rightMover;
    [SerializeField] private Transform leftMover;

    [SerializeField] private LineRenderer theChain;

    void Start()
    {
        theChain.startWidth = 0.3f;
        theChain.endWidth = 0.3f;
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame the chain runs left mover, left pulley, then right pulley and right mover;
        // the line renderer needs four positions when both sides are used.
        theChain.SetPosition(0, leftMover.position);
        theChain.SetPosition(1, leftPulley.position);
        // With only the left side, positions 2 and 3 are not updated.
        if (onlyUseLeft == false)
        {
            theChain.SetPosition(2, rightPulley.position);
            theChain.SetPosition(3, rightMover.position);
        }
    }
}
