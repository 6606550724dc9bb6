/*
 * Plays the plain reset transition with no icon. The overlay wipes in and reports that the old
 * level has exited, then wipes back out and reports that the new level has loaded. Each way takes
 * 0.4 s by default.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class transitionReset : MonoBehaviour
{
    [SerializeField] transitionManager transitonManagerScript;

    [SerializeField] RectTransform blackOverlay;
    [SerializeField] float wipeDuration = 0.4f;
    [SerializeField] Ease easeType;

    public void exitTransitionReset()
    {
        // Width restarts at zero so the wipe always begins from an uncovered screen.
        blackOverlay.localScale = new Vector2(0.0f, blackOverlay.localScale.y);
        transitonManagerScript.setCanvas(true);
        blackOverlay.DOScaleX(19.2f, wipeDuration).SetEase(easeType).OnComplete(() => transitonManagerScript.oldLevelHasExited());
    }

    public void enterTransitionReset()
    {
        blackOverlay.DOScaleX(0.0f, wipeDuration).SetEase(easeType).OnComplete(() => transitonManagerScript.newLevelHasLoaded());
    }
}
