/*
 * Drives one magnetic panel: it switches the panel between red and blue polarity and between on
 * and off, and keeps the light, particles, sounds, tags and field effectors in step with those two
 * flags. Every state change first refetches child components through GetComponents, so the
 * context-menu and OnValidate paths also work in the editor before Start has run. Switching on or
 * off in play mode runs the fadePanel coroutine, which only changes fadeColour, offSize and the
 * light intensity. Update then pushes fadeColour into both particle gradients and offSize into the
 * off overlay every frame. The field's reach is set by writing the light's falloff offset, which
 * PanelSettings reads back to size the colliders.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.Rendering;

[SelectionBase]
public class PanelFunctions : MonoBehaviour
{
    [Header("Options")]
    [SerializeField, Range(2f, 22f)] public int panelWidth = 3;
    [SerializeField, Range(1f, 35f)] public int panelHeight = 10;

    /// <summary>
    /// Downward falloff offset for the light; negative y makes the field reach below the panel.
    /// </summary>
    private Vector2 panelHeightVector;

    [Header("Further Mechanics")]
    [SerializeField] private bool magnetRisesWithObject;
    /// <summary>
    /// Followed each frame by linkPanelHeight when magnetRisesWithObject is set.
    /// </summary>
    [SerializeField] private Transform theObject;

    [Header("Events")]
    [SerializeField] public UnityEvent onPanelToggleFinish = new UnityEvent();

    [SerializeField] public UnityEvent onMagnetConnect = new UnityEvent();
    [SerializeField] public UnityEvent onMagnetDisconnect = new UnityEvent();

    [HideInInspector] [SerializeField] private GameObject panelObject;
    [HideInInspector] [SerializeField] private SpriteRenderer panelSprite;
    /// <summary>
    /// Found again by GetComponents; supplies both particle systems used for the gradients.
    /// </summary>
    [HideInInspector] [SerializeField] public PanelColour myColour;
    [HideInInspector] public PanelConnectionData myConnectionData;
    [HideInInspector] [SerializeField] private Light2D myLight;
    [HideInInspector] [SerializeField] public Transform offPanel;
    /// <summary>
    /// Current x scale of the off overlay: 0 when fully on, the panel width when fully off; Update
    /// applies it every frame.
    /// </summary>
    [HideInInspector] public float offSize;
    [HideInInspector] [SerializeField] private GameObject myAreaEffectorObject;
    [HideInInspector] public PanelFieldManager myFieldManager;

    [HideInInspector] [SerializeField] private LayerMask redPoles;
    [HideInInspector] [SerializeField] private LayerMask bluePoles;

    private SortingGroup myGroup;
    private int id;

    [HideInInspector] [SerializeField] private Material plusMaterial;
    [HideInInspector] [SerializeField] private Material minusMaterial;

    [HideInInspector] public ParticleSystem myChevronParticles;
    [HideInInspector] public ParticleSystem myDustParticles;

    /// <summary>
    /// Particle modules are handles onto their particle systems, so setting color on these in
    /// Update changes the live particles.
    /// </summary>
    [HideInInspector] public ParticleSystem.ColorOverLifetimeModule col1;
    [HideInInspector] public ParticleSystem.ColorOverLifetimeModule col2;

    /// <summary>
    /// Running fade, kept so a new toggle can stop it before it and a second fade both write
    /// fadeColour and offSize.
    /// </summary>
    private Coroutine fading;

    /// <summary>
    /// Peak particle alpha, from 0 (off) to 1 (on), animated by fadePanel.
    /// </summary>
    [HideInInspector] public float fadeColour;

    [HideInInspector] [SerializeField] public bool panelIsOn = true;
    [HideInInspector] [SerializeField] public bool panelIsRed = true;

    [HideInInspector] [SerializeField] private float fadeDuration = 0.5f;

    [HideInInspector] [SerializeField] private AudioSource sfx_onSound;
    [HideInInspector] [SerializeField] private AudioSource sfx_offSound;
    [HideInInspector] [SerializeField] private AudioSource sfx_humSound;

    private void Start()
    {
        GetComponents();
        // Taken after GetComponents, because myChevronParticles and myDustParticles come from
        // myColour.
        col1 = myChevronParticles.colorOverLifetime;
        col2 = myDustParticles.colorOverLifetime;
    }

    private void GetComponents()
    {
        myLight = GetComponentInChildren<Light2D>();
        myColour = GetComponentInChildren<PanelColour>();
        myConnectionData = GetComponentInChildren<PanelConnectionData>();
        myFieldManager = GetComponentInChildren<PanelFieldManager>();
        myChevronParticles = myColour.myChevrons;
        myDustParticles = myColour.mySymbols;
        myGroup = GetComponentInChildren<SortingGroup>();
    }

    public void togglePanelColour()
    {
        if (panelIsRed == true)
        {
            becomeBlue();
        }
        else
        {
            becomeRed();
        }
    }

    [ContextMenu("becomeRed")]
    private void becomeRed()
    {
        panelIsRed = true;
        GetComponents();
        myColour.setColours(true);
        panelObject.tag = "Metallic Red";
        myFieldManager.changeTheTag("Red Buffer Zone");
        myFieldManager.changeTheColliderMask(bluePoles);
        // Red panels use the minus material and a field mask of blue poles; becomeBlue mirrors all
        // three choices.
        myDustParticles.GetComponent<ParticleSystemRenderer>().material = minusMaterial;
    }

    [ContextMenu("becomeBlue")]
    private void becomeBlue()
    {
        panelIsRed = false;
        GetComponents();
        myColour.setColours(false);
        panelObject.tag = "Metallic Blue";
        myFieldManager.changeTheTag("Blue Buffer Zone");
        myFieldManager.changeTheColliderMask(redPoles);
        myDustParticles.GetComponent<ParticleSystemRenderer>().material = plusMaterial;
    }

    public void togglePanelOnOff()
    {
        if (panelIsOn == true)
        {
            // Passing !Application.isPlaying lets the same call set the end state at once in the
            // editor and fade in play mode.
            turnPanelOff(!Application.isPlaying);
        }
        else
        {
            turnPanelOn(!Application.isPlaying);
        }
    }

    [ContextMenu("turnOff")]
    private void turnOff()
    {
        turnPanelOff(!Application.isPlaying);
    }

    public void setPanelHeight(int height)
    {

        // Height becomes a downward offset: height 10 gives (0, -10).
        panelHeightVector = new Vector2(0, -height);
        SetFalloff(panelHeightVector);

    }

    public void linkPanelHeight(Transform height)
    {
        // Distance from the panel down to theObject: an object at y 2 under a panel at y 8 gives
        // (0, -6), so the field ends at the object.
        panelHeightVector = new Vector2(0, theObject.position.y - transform.position.y);
        SetFalloff(panelHeightVector);
    }

    public void turnPanelOff(bool gameIsNotPlaying)
    {
        panelIsOn = false;

        // In the editor the final off state is written directly and the hum is kept from starting
        // when the scene loads.
        if (gameIsNotPlaying == true)
        {
            GetComponents();
            myLight.intensity = 0f;
            fadeColour = 0f;
            offSize = panelWidth;
            offPanel.localScale = new Vector2(offSize, offPanel.localScale.y);
            sfx_humSound.playOnAwake = false;
        }
        else
        {
            sfx_offSound.Play();
            sfx_humSound.Stop();
            // Stops an unfinished fade so the new one starts from the current intensity, colour
            // and size.
            if (fading != null) { StopCoroutine(fading); }
            fading = StartCoroutine(fadePanel(true));
            myConnectionData.disconnectAllMagnets();
        }
        // Clearing the tag removes the polarity tag while the panel is off; turnPanelOn restores
        // it from panelIsRed.
        panelObject.tag = "Untagged";
        myFieldManager.toggleEffectors(false);
    }

    [ContextMenu("turnOn")]
    private void turnOn()
    {
        turnPanelOn(!Application.isPlaying);
    }

    public void turnPanelOn(bool gameIsNotPlaying)
    {
        panelIsOn = true;

        if (gameIsNotPlaying == true)
        {
            GetComponents();
            myLight.intensity = 1f;
            fadeColour = 1f;
            // Lets the hum start on load in a scene saved with the panel on.
            sfx_humSound.playOnAwake = true;
            offSize = 0f;
            offPanel.localScale = new Vector2(offSize, offPanel.localScale.y);
        }
        else
        {
            sfx_onSound.Play();
            sfx_humSound.Play();
            if (fading != null) { StopCoroutine(fading); }
            fading = StartCoroutine(fadePanel(false));
        }

        if (panelIsRed == true)
        {
            panelObject.tag = "Metallic Red";
        }
        else
        {
            panelObject.tag = "Metallic Blue";
        }

        myFieldManager.toggleEffectors(true);
    }

    void Update()
    {
        Gradient grad = new Gradient();
        // Particles fade in to alpha fadeColour at 10% of their life and out to 0 by the end; with
        // fadeColour 0.5 the peak alpha is 0.5.
        grad.SetKeys(new GradientColorKey[] { new GradientColorKey(Color.white, 0.0f), new GradientColorKey(Color.white, 1.0f) },
            new GradientAlphaKey[] { new GradientAlphaKey(0.0f, 0.0f), new GradientAlphaKey(fadeColour, 0.1f), new GradientAlphaKey(0.0f, 1.0f) });

        col1.color = grad;
        col2.color = grad;

        // Reapplied every frame so fadePanel only has to change offSize.
        offPanel.localScale = new Vector2(offSize, offPanel.localScale.y);

        if (magnetRisesWithObject == true)
        {
            linkPanelHeight(theObject);
        }

    }

    void OnValidate()
    {
        GetComponents();

        panelHeightVector = new Vector2(0, -panelHeight);
        SetFalloff(panelHeightVector);

        // An off panel is fully covered by the overlay, sized to the current width.
        if (panelIsOn == false)
        {
            offSize = panelWidth;
            offPanel.localScale = new Vector2(offSize, offPanel.localScale.y);
        }

        // Each object's instance ID differs, so each panel gets its own sorting order.
        id = gameObject.GetInstanceID();

        myGroup.sortingOrder = id;
    }

    /// <summary>
    /// Looked up once for the type; SetFalloff writes the light's non-public falloff offset through
    /// it.
    /// </summary>
    static FieldInfo m_FalloffField = typeof(Light2D).GetField("m_ShapeLightFalloffOffset", BindingFlags.NonPublic | BindingFlags.Instance);

    public void SetFalloff(Vector2 falloff)
    {
        m_FalloffField.SetValue(myLight, falloff);

    }

    IEnumerator fadePanel(bool fadingOff)
    {
        float initialIntensity = myLight.intensity;
        float initialFade = fadeColour;
        float initialSize = offPanel.localScale.x;

        float targetSize = 0f;
        float targetIntensity = 1f;

        if (fadingOff == true)
        {
            // Off overlay grows to the sprite's width; the light and particle alpha go to 0.
            targetSize = panelSprite.size.x;
            targetIntensity = 0f;
        }

        float elapsedTime = 0f;
        // The ratio can pass 1 on the last frame, but Mathf.Lerp clamps it, so values end on their
        // targets: duration 0.5 with 0.2 steps gives 0.4, 0.8, then 1.2 clamped to 1.
        while (elapsedTime < fadeDuration)
        {
            elapsedTime += Time.deltaTime;

            fadeColour = Mathf.Lerp(initialFade, targetIntensity, elapsedTime / fadeDuration);
            myLight.intensity = Mathf.Lerp(initialIntensity, targetIntensity, elapsedTime / fadeDuration);
            offSize = Mathf.Lerp(initialSize, targetSize, elapsedTime / fadeDuration);
            yield return null;
        }

        if (fadingOff == true)
        {
            // Magnets are released once more after the fade ends, besides the call made when the
            // fade starts.
            myConnectionData.disconnectAllMagnets();
        }
    }

}
