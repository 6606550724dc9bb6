/*
 * Switches an object between a lit and an unlit look: each toggle flips lightIsOn, swaps the
 * sprite, and activates or deactivates the linked light object together.
 */
using UnityEngine;

public class ObjectLight : MonoBehaviour
{
    private SpriteRenderer mySR;
    public Sprite lightOn;
    public Sprite lightOff;
    public GameObject myLight;

    public bool lightIsOn;

    void Start()
    {
        mySR = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        
    }
    /// <summary>
    /// The choice comes from lightIsOn, so the flag must match what is shown.
    /// </summary>
    public void toggleLight() 
    {
        if (lightIsOn)
        {
            turnLightOff();
        }
        else 
        {
            turnLightOn();
        }
    }
    public void turnLightOn()
    {
        lightIsOn = true;
        mySR.sprite = lightOn;
        myLight.SetActive(true);
    }
    public void turnLightOff()
    {
        lightIsOn = false;
        mySR.sprite = lightOff;
        myLight.SetActive(false);
    }
}
