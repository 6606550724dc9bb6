/*
 * Plays the magnet-themed transition. Unlike the key transition, the icon shows on the entering
 * side. Exit only wipes the overlay in, then calls oldLevelHasExited. Enter fades the magnet icon
 * in, holds it, fades it out, and then wipes the overlay away before calling newLevelHasLoaded.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class transitionMagnet : MonoBehaviour
{
    [SerializeField] transitionManager transitonManagerScript;

    [Header("Magnet Transition")]

    [SerializeField] RectTransform blackOverlay;
    [SerializeField] Image magnetIcon;
    [SerializeField] float magnetFadeDuration = 0.25f;
    [SerializeField] float magnetHoldDuration = 0.8f;
    [SerializeField] float wipeDuration = 0.8f;
    [SerializeField] Ease easeType;

    Sequence magSequence;

    public void exitTransitionMagnet()
    {
        // The reset to zero width makes the wipe start from an uncovered screen, whatever state an
        // earlier transition left.
        blackOverlay.localScale = new Vector2(0.0f, blackOverlay.localScale.y);
        transitonManagerScript.setCanvas(true);
        blackOverlay.DOScaleX(19.2f, wipeDuration).SetEase(easeType).OnComplete(() => transitonManagerScript.oldLevelHasExited());
    }

    public void enterTransitionMagnet()
    {
        Color opaque = new Color(255.0f, 255.0f, 255.0f, 1.0f);
        Color transparent = new Color(255.0f, 255.0f, 255.0f, 0.0f);

        magSequence = DOTween.Sequence();

        // With the defaults, 0.25 + 0.8 + 0.25 + 0.8 gives 2.1 s before the manager is told the
        // level has loaded.
        magSequence
            .Append(magnetIcon.DOColor(opaque, magnetFadeDuration))
            .AppendInterval(magnetHoldDuration)
            .Append(magnetIcon.DOColor(transparent, magnetFadeDuration))
            .Append(blackOverlay.DOScaleX(0.0f, wipeDuration).SetEase(easeType).OnComplete(() => transitonManagerScript.newLevelHasLoaded()));
    }
}
