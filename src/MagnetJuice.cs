using System.Collections;
using System.Collections.Generic;
using Character;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using Cinemachine;


//This script manages part of the juice of our mechanic of the sake of a better experience 
public class MagnetJuice : MonoBehaviour
{
    #region Variables 
    //A bunch of values are stored here that are used by pretty much every function. My reasoning is that it makes the code a lot more harder to get confused in, and it's far easier to 
    //Find out exactly what a function is doing since all large variables are stored here at the start. I usually make a 'HeaderAttribute' so that it's all sorted nicely and neatly 
    #region Colours
    //These values are for controlling the trail/noodle effect when attracted towards the blue and red areas, so that the trail uses the colour appropriate.
    [SerializeField] private ParticleSystem trailParticles;
    #endregion
    #region Colours
    [SerializeField] private Color redTrail;
    [SerializeField] private Color blueTrail;
    //This bool is used when checking if I should update the colours all of the time - which is done when testing and allows me to view the changes live via the editor (that's it really!)
    #endregion
    [SerializeField] private bool updateColoursAlways;



    //This bool is used when checking if I should show the symbols for the colours or not, this is grabbed from the prefs (stored bool value / like a string ID)
    private bool showSymbols;
    [SerializeField] private Material plusTrail;
    [SerializeField] private Material minusTrail;
    [SerializeField] private Material blankTrail;
    //These two renderers are for the different coloured sprites of the magnet, so we can replace them with the right colours
    [SerializeField] private SpriteRenderer redSprite;
    [SerializeField] private SpriteRenderer blueSprite;
    [SerializeField] private GameObject plusAX;
    [SerializeField] private GameObject minusAX;


    //Animations //This is the same script, but implemented for each use of it! That way we can have two animations playing at the same times.
    public GameObject characterHolder;
    private JuiceBlink myFlash;
    [SerializeField] private GameObject changeStateParticles;
    private ParticleSystem stateParticles;

    [SerializeField] private ParticleSystem impactParticles;
    [SerializeField] private Animator anim;
    private Coroutine attractedSqueeze;



    //This event is invoked as a shake when connecting to a platform, if screen shake is enabled in the options
    [SerializeField] private UnityEvent onCollide = new UnityEvent();
    private bool canShake = true;
    private bool landCooldownIsOver = true;
    private optionsManagement optionsManagementScript;
    [SerializeField] private GameObject trailParent;
    [SerializeField] private GameObject particlesParent;
    private float landCooldown;
    #endregion

    // Start is called before the first frame update
    void Start()
    {
        myFlash = GetComponent<JuiceBlink>();
        stateParticles = changeStateParticles.GetComponent<ParticleSystem>();

        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if (manager != null)
        {
            optionsManagementScript = manager.GetComponentInChildren<optionsManagement>();
        }

        
        //We get the local settings from the last save data if there is any 
        getColourOptions();
        getOtherOptions();
    }

    // Update is called once per frame
    void Update()
    {
        //We rotate our state effect when needed
        changeStateParticles.transform.rotation = Quaternion.Euler(0, 0, 0);



        //We manage our landing cooldown so that we aren't spammed with the landing effect. I'll probably just replace this with an animation. So technically I should better it or rebuild it, but it takes resources and time better for other things!
        if(Time.time >= landCooldown)
        {
            landCooldownIsOver = true;
        }

        if(updateColoursAlways == true)
        {
            getColourOptions();
        }

        // Read every frame, so toggling symbols, trails, particles or shake in options applies at
        // once.
        getOtherOptions();
    }

    public void changeState(bool BecomeRed, bool runTime)
    {
        var main = trailParticles.main;
        Renderer rend = trailParticles.GetComponent<Renderer>();
        if(BecomeRed == true)
        {
            main.startColor = redTrail;
            // Both colours use blankTrail; the plus and minus materials are never applied here.
            rend.material = blankTrail;
            
        }
        else
        {
            main.startColor = blueTrail;
            rend.material = blankTrail;
        }
        //Effects
        if (runTime == true)
        {
            myFlash.Flash();
            stateParticles.Play();
        }
    }

    public void startParticles()
    {
        trailParticles.Play();
    }
    public void stopParticles()
    {
        trailParticles.Stop();
    }

    #region Character Attraction Alive Code 
    //Character Attraction used to mean the magnet is being attracted to something, we want to make the magnet juice react accordingly to this with easy to call functions 
    public void attractedEffects()
    {
        if (attractedSqueeze != null)
        {
            StopCoroutine(attractedSqueeze);
        }
        // Restarting avoids two squeezes fighting over the scale while the trigger fires every
        // physics step.
        attractedSqueeze = StartCoroutine(attractSqueeze(0.8f, 1.2f, 0.05f));
    }

    public void unattractedEffects()
    {
        // Stops every coroutine on this component, including a running land squeeze, then snaps
        // scale back to one.
        StopAllCoroutines();
        characterHolder.transform.localScale = Vector3.one;
    }
    #endregion

    #region Throw Alive Code
    public void throwEffects(bool thrown)
    {
        if (thrown == true)
        {
            anim.SetTrigger("thrown");
            //We only want to start our trails when we've been thrown, verus just dropping the magnet. 
            startParticles();
        }
        anim.SetBool("held", false);
    }
    #endregion

    #region Land Alive Code
    public void landEffects(bool LargeImpact)
    {
        //We don't need this code to run every frame, so just when there is an impact 
        if (LargeImpact == true && landCooldownIsOver == true)
        {
            landCooldownIsOver = false;
            StartCoroutine(JumpSqueeze(1.25f, 0.8f, 0.05f));
            stopParticles();
            impactParticles.Play();
            landCooldown = Time.time + 0.5f;
        }

        anim.SetTrigger("placedown");
    }
    #endregion

    #region Pickup Alive 
    public void pickupEffects(bool magnetIsRed)
    {
        stopParticles();
        anim.SetTrigger("pickup");
        anim.SetBool("owned", true);
        anim.SetBool("held", true);

        var main = trailParticles.main;

        if(magnetIsRed == true)
        {
            main.startColor = redTrail;
        }
        else
        {
            main.startColor = blueTrail;
        }
    }
    #endregion

    #region Connect JUICE Alive 
    public void connectEffects()
    {
        myFlash.Flash();
        stopParticles();
        anim.SetBool("connected", true);

        //We create a Shake
        Shake();
    }

    public void disconnectEffects()
    {
        anim.SetBool("connected", false);
    }

    private void Shake()
    {
        if (canShake == true)
        {
            // Only runs when the shake option is on.
            onCollide.Invoke();
        }
    }
    #endregion

    IEnumerator JumpSqueeze(float xSqueeze, float ySqueeze, float seconds)
    {
        Vector3 originalSize = Vector3.one;
        Vector3 newSize = new Vector3(xSqueeze, ySqueeze, originalSize.z);
        float t = 0f;
        // t passes 1 slightly before stopping, and Lerp clamps, so each half ends exactly at its
        // size, each lasting about seconds.
        while (t <= 1.0)
        {
            t += Time.deltaTime / seconds;
            characterHolder.transform.localScale = Vector3.Lerp(originalSize, newSize, t);
            yield return null;
        }
        t = 0f;
        while (t <= 1.0)
        {
            t += Time.deltaTime / seconds;
            characterHolder.transform.localScale = Vector3.Lerp(newSize, originalSize, t);
            yield return null;
        }
    }

    IEnumerator attractSqueeze(float xSqueeze, float ySqueeze, float seconds)
    {
        Vector3 originalSize = Vector3.one;
        Vector3 newSize = new Vector3(xSqueeze, ySqueeze, originalSize.z);
        float t = 0f;

        //Once we connect, we go back to normal size 
        while (t <= 1.0)
        {
            t += Time.deltaTime / seconds;
            characterHolder.transform.localScale = Vector3.Lerp(originalSize, newSize, t);
            yield return null;
        }
    }

    private void getColourOptions()
    {
        // With no options manager the inspector colours stay in use.
        if(optionsManagementScript != null)
        {
            redSprite.color = optionsManagementScript.ax_redMagnetColour;
            blueSprite.color = optionsManagementScript.ax_blueMagnetColour;

            redTrail = optionsManagementScript.ax_redMagnetColour;
            blueTrail = optionsManagementScript.ax_blueMagnetColour;
        }
    }

    private void getOtherOptions()
    {
        if (optionsManagementScript != null)
        {
            showSymbols = optionsManagementScript.ax_showSymbols;
            plusAX.SetActive(showSymbols);
            minusAX.SetActive(showSymbols);

            trailParent.SetActive(optionsManagementScript.ax_ShowTrails);
            particlesParent.SetActive(optionsManagementScript.ax_ShowParticles);
            canShake = optionsManagementScript.ax_screenShakeOn;
        }

        

        

    }
}
