/*
 * Plays the key-themed scene transition. On exit, a black overlay wipes across the screen by
 * scaling X from 0 to 19.2. The key icon and count then fade in, the count refreshes to the
 * current total, and both fade out before transitionManager hears that the old level has exited.
 * On enter, the overlay shrinks back and reports that the new level has loaded. The count comes
 * from the progressManager found under the object tagged "Manager".
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class transitionKey : MonoBehaviour
{
    [SerializeField] transitionManager transitonManagerScript;
    progressManager progressScript;

    [Header("Key Transition")]

    [SerializeField] RectTransform blackOverlay;
    [SerializeField] Image keyIcon;
    [SerializeField] Text keyCountText;
    [SerializeField] float keyFadeDuration = 0.25f;
    [SerializeField] float textFadeDuration = 0.25f;
    [SerializeField] float intervalBeforeNumber = 0.5f;
    [SerializeField] float intervalAfterNumber = 0.5f;
    [SerializeField] float wipeDuration = 0.8f;
    [SerializeField] Ease easeType;

    Sequence keySequence;

    void Start()
    {
        // A "Manager"-tagged object with a progressManager child must exist, or the lookup throws
        // before updateNumber runs.
        GameObject managerScripts = GameObject.FindGameObjectWithTag("Manager");
        progressScript = managerScripts.GetComponentInChildren<progressManager>();

        updateNumber();
    }

    public void updateNumber()
    {
        keyCountText.text = progressScript.totalKeysCollected.ToString();
    }

    public void exitTransitionKey()
    {
        // X scale is reset to 0 so the wipe always starts from an uncovered screen.
        blackOverlay.localScale = new Vector2(0.0f, blackOverlay.localScale.y);
        transitonManagerScript.setCanvas(true);

        Color opaque = new Color (255.0f, 255.0f, 255.0f, 1.0f);
        Color transparent = new Color(255.0f, 255.0f, 255.0f, 0.0f);

        keySequence = DOTween.Sequence();

        // Append runs each step after the previous one. With the defaults, 0.8 + 0.25 + 0.25 + 0.5
        // + 0.5 + 0.25 + 0.25 gives 2.8 s before oldLevelHasExited fires.
        keySequence
            .Append(blackOverlay.DOScaleX(19.2f, wipeDuration).SetEase(easeType))
            .Append(keyIcon.DOColor(opaque, keyFadeDuration))
            .Append(keyCountText.DOColor(opaque, textFadeDuration))
            .AppendInterval(intervalBeforeNumber)
            .AppendCallback(() => updateNumber())
            .AppendInterval(intervalAfterNumber)
            .Append(keyIcon.DOColor(transparent, keyFadeDuration))
            .Append(keyCountText.DOColor(transparent, textFadeDuration))
            .OnComplete(() => transitonManagerScript.oldLevelHasExited());
    }

    public void enterTransitionKey()
    {
        // Runs only after the new scene is loaded. It reuses the same overlay, which is left at
        // full width by the exit sequence.
        blackOverlay.DOScaleX(0.0f, wipeDuration).SetEase(easeType).OnComplete(() => transitonManagerScript.newLevelHasLoaded());
    }
}
