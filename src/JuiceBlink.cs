/*
 * Shows the sprite for duration seconds whenever Flash is called, then hides it; calling again
 * mid-flash stops the running coroutine so the timer starts over.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JuiceBlink : MonoBehaviour
{
    [SerializeField] public SpriteRenderer spriteRenderer;

    [Tooltip("Duration of the flash.")]
    [SerializeField] private float duration;

    private Coroutine flashRoutine;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Flash()
    {
        if (flashRoutine != null)
        {
            StopCoroutine(flashRoutine);
        }

        flashRoutine = StartCoroutine(FlashRoutine());
    }

    private IEnumerator FlashRoutine()
    {
        spriteRenderer.enabled = true;
        yield return new WaitForSeconds(duration);
        spriteRenderer.enabled = false;
        // Cleared so the next Flash call has nothing to stop.
        flashRoutine = null;
    }
}
