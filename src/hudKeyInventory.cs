using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// The hub's key HUD: shows the keys collected, sliding in and out like the button HUD.
public class hudKeyInventory : MonoBehaviour
{
    [SerializeField] private RectTransform rect;
    [SerializeField] private Text keyCountText;
    [SerializeField] private float popInSpeed = 0.5f;
    [SerializeField] private Ease easeInType;
    [SerializeField] private Ease easeOutType;

    progressManager progressScript;

    void Start()
    {
        progressScript = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<progressManager>();
    }

    public void displayHUD()
    {
        keyCountText.text = progressScript.totalKeysCollected.ToString();
        rect.DOAnchorPosY(0f, popInSpeed).SetEase(easeInType);
    }

    public void hideHUD()
    {
        // 170 is out of view, as for the button HUD.
        rect.DOAnchorPosY(170f, popInSpeed).SetEase(easeOutType);
    }
}
