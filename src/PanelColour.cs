/*
 * Colours a panel sprite red or blue and, on electro panels, moves its child field effectors onto
 * a layer that depends on the magnet the player is carrying. Start finds the player's
 * Character.Carry and the child PanelFieldManager, but only on electro panels. It then caches the
 * SpriteRenderer, reads optionsManagement from the object tagged Manager and applies it. Update
 * switches the effector layer every frame and reapplies the options when updateColoursAlways is
 * set. setColours writes plain red or blue and the iAmRed flag, and setOptions then replaces that
 * colour with the options' magnet colours and picks the plus or minus symbol.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PanelColour : MonoBehaviour {
    [SerializeField] bool updateColoursAlways;
    [SerializeField] public bool iAmRed;
    [SerializeField] public bool electroPanel = true;
    SpriteRenderer mySprite;
    Character.Carry carryScript;
    optionsManagement optionsManagementScript;
    PanelFieldManager myFieldManager;
    [SerializeField] SpriteRenderer axSymbol;
    [SerializeField] Sprite spritePlus;
    [SerializeField] Sprite spriteMinus;
    [HeaderAttribute("Electro Panel Only")]
    [SerializeField] UnityEngine.Experimental.Rendering.Universal.Light2D myLight;
    [SerializeField] public ParticleSystem myChevrons;
    [SerializeField] public ParticleSystem mySymbols;
    [SerializeField] public GameObject magneticField;
    [SerializeField] public GameObject magneticFieldL;
    [SerializeField] public GameObject magneticFieldR;

    /// <summary>
    /// The colour an electro panel actually shows: it equals iAmRed, or its inverse when
    /// ax_matchColours is on, and only setOptions sets it.
    /// </summary>
    bool iAmRedOverride = false;
    void Start() {
        if (electroPanel) {
            myFieldManager = GetComponentInChildren<PanelFieldManager>();
            carryScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Character.Carry>();
        }
        GetComponents();
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if (manager != null) {
            optionsManagementScript = manager.GetComponentInChildren<optionsManagement>();
            setOptions();
        }
    }

    public void GetComponents() {
        mySprite = GetComponent<SpriteRenderer>();
    }
    private void Update() {
        if (electroPanel) {
            if (carryScript.carryingAnObject == true) {
                // Layer 11 is used when the held magnet's colour differs from the panel's, such as
                // a red magnet near a blue panel. Layer 2 is used when the colours match or
                // nothing is carried.
                if (carryScript.holdingARedMagnet && iAmRed == false || !carryScript.holdingARedMagnet && iAmRed == true) {
                    myFieldManager.changeTheLayer(11);
                } else {
                    myFieldManager.changeTheLayer(2);
                }
            } else {
                myFieldManager.changeTheLayer(2);
            }
        }
        if (updateColoursAlways) {
            setOptions();
        }
    }
    [ContextMenu("becomeRed")]
    void becomeRed() {
        setColours(true);
    }
    [ContextMenu("becomeBlue")]
    void becomeBlue() {
        setColours(false);
    }

    public void setColours(bool red) {
        // Re-fetches the SpriteRenderer so the colour can be set before Start has cached it, for
        // example from the context menu in edit mode.
        GetComponents();
        if (red == true) {
            mySprite.color = Color.red;
            if (electroPanel) {
                myLight.color = Color.red;
            }
            iAmRed = true;
        } else {
            mySprite.color = Color.blue;
            if (electroPanel) {
                myLight.color = Color.blue;
            }
            iAmRed = false;
        }
        // Outside play mode only the plain red or blue is written; the options colours are applied
        // only while playing.
        if (Application.isPlaying) {
            setOptions();
        }
    }


    [ContextMenu("setOptions")]
    void set() {
        setOptions();
    }
    public void setOptions() {
        // Does nothing until Start has found an optionsManagement under the Manager object, so
        // until then the colours stay as setColours left them.
        if (optionsManagementScript != null) {
            if (electroPanel) {
                // With ax_matchColours on, a red panel shows the minus symbol and the blue magnet
                // colour, because iAmRedOverride becomes false. With it off, a red panel shows
                // plus and the red colour.
                if (optionsManagementScript.ax_matchColours) {
                    if (iAmRed) {
                        axSymbol.sprite = spriteMinus;
                    } else {
                        axSymbol.sprite = spritePlus;
                    }
                    iAmRedOverride = !iAmRed;
                } else {
                    if (iAmRed) {
                        axSymbol.sprite = spritePlus;
                    } else {
                        axSymbol.sprite = spriteMinus;
                    }
                    iAmRedOverride = iAmRed;
                }
                //set to billboard mode
                mySymbols.GetComponent<ParticleSystemRenderer>().renderMode = ParticleSystemRenderMode.Billboard;

                //symbols and chevrons
                if (optionsManagementScript.ax_showSymbols) {
                    axSymbol.enabled = true;
                } else {
                    axSymbol.enabled = false;
                }
                var chevronMainModule = myChevrons.main;
                if (iAmRedOverride) {
                    mySprite.color = optionsManagementScript.ax_redMagnetColour;
                    myLight.color = optionsManagementScript.ax_redMagnetColour;
                    // The chevron particles reuse the magnet colour at alpha 0.35, while the
                    // sprite and light use it unchanged.
                    Color col = new Color(optionsManagementScript.ax_redMagnetColour.r, optionsManagementScript.ax_redMagnetColour.g, optionsManagementScript.ax_redMagnetColour.b, 0.35f);
                    chevronMainModule.startColor = col;
                } else {
                    mySprite.color = optionsManagementScript.ax_blueMagnetColour;
                    myLight.color = optionsManagementScript.ax_blueMagnetColour;
                    Color col = new Color(optionsManagementScript.ax_blueMagnetColour.r, optionsManagementScript.ax_blueMagnetColour.g, optionsManagementScript.ax_blueMagnetColour.b, 0.35f);
                    chevronMainModule.startColor = col;
                }
            } else {
                // Non-electro panels ignore ax_matchColours and change only the symbol's
                // visibility and the sprite colour.
                if (optionsManagementScript.ax_showSymbols) {
                    axSymbol.enabled = true;
                } else {
                    axSymbol.enabled = false;
                }
                if (iAmRed == true) {
                    mySprite.color = optionsManagementScript.ax_redMagnetColour;
                } else {
                    mySprite.color = optionsManagementScript.ax_blueMagnetColour;
                }

            }
        }
    }
}
