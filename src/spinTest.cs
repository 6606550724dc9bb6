/*
 * Rotates the object toward rot over one second in physics-step time and loops forever, each
 * incremental loop adding rot again.
 */
using UnityEngine;
using DG.Tweening;

public class spinTest : MonoBehaviour
{
    private Sequence sequence;

    private Rigidbody2D myRB;

    public Vector3 rot;


    private void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        sequence = DOTween.Sequence().SetUpdate(UpdateType.Fixed);
        sequence.Append(transform.DORotate(rot, 1, RotateMode.FastBeyond360));
        sequence.SetLoops(-1, LoopType.Incremental);
    }

    private void Update()
    {
        
    }
}
