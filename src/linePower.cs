/*
 * Colours a tilemap line for power on or off. Toggling tweens the colour over 0.1 seconds in play
 * mode and sets it at once in the editor, and OnValidate keeps the colour matching the flag when
 * it is edited.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.Experimental.Rendering.Universal;

public class linePower : MonoBehaviour
{
    public bool powerIsOn = false;

    /// <summary>
    /// Hidden but serialized, so it must already be assigned on the object.
    /// </summary>
    [HideInInspector] [SerializeField] private Tilemap myLine;

    [SerializeField] private Color onColour;
    [SerializeField] private Color offColour;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Keeps the tilemap colour matching powerIsOn while editing.
    /// </summary>
    void OnValidate()
    {

        if (powerIsOn == true)
        {
            myLine.color = onColour;
        }
        else
        {
            myLine.color = offColour;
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

        // Tween reads and writes the tilemap colour directly.
        if (Application.isPlaying == true)
        {
            DOTween.To(() => myLine.color, x => myLine.color = x, onColour, 0.1f);
        }
        else
        {
            myLine.color = onColour;
        }
    }

    public void powerOff()
    {
        powerIsOn = false;

        if (Application.isPlaying == true)
        {
            DOTween.To(() => myLine.color, x => myLine.color = x, offColour, 0.1f);
        }
        else
        {
            myLine.color = offColour;
        }
    }
}
