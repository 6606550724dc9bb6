/*
 * Stretches a line sprite between the top plug and a moving object each frame and colours it for
 * power on or off.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

public class lineNoTile : MonoBehaviour
{

    [SerializeField] private Transform topPlug;
    [SerializeField] private Transform theObject;
    [SerializeField] private SpriteRenderer lineSprite;
    public bool powerIsOn = false;

    [SerializeField] private Color onColour;
    [SerializeField] private Color offColour;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        linkLineVertical();
    }

    public void linkLineVertical()
    {
        // The absolute value keeps the height positive whether the object is above or below the
        // plug; a distance of -4 gives height 4.
        float linkedDistance = theObject.position.y - topPlug.position.y;
        lineSprite.size = new Vector2(1f, Mathf.Abs(linkedDistance));
    }

    /// <summary>
    /// Applies the colour in the editor whenever the flag or colours change in the Inspector.
    /// </summary>
    void OnValidate()
    {

        if (powerIsOn == true)
        {
            lineSprite.color = onColour;
        }
        else
        {
            lineSprite.color = offColour;
        }

    }

    public void togglePower()
    {
        if (powerIsOn == true)
        {
            powerOff();
        }
        else
        {
            powerOn();
        }
    }

    public void powerOn()
    {
        powerIsOn = true;

        // In play mode the colour tweens over 0.1 seconds; in the editor it is set directly.
        if (Application.isPlaying == true)
        {
            DOTween.To(() => lineSprite.color, x => lineSprite.color = x, onColour, 0.1f);
        }
        else
        {
            lineSprite.color = onColour;
        }
    }

    public void powerOff()
    {
        // The flag changes at once, before the colour tween finishes.
        powerIsOn = false;

        if (Application.isPlaying == true)
        {
            DOTween.To(() => lineSprite.color, x => lineSprite.color = x, offColour, 0.1f);
        }
        else
        {
            lineSprite.color = offColour;
        }
    }
}
