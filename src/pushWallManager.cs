/*
 * Switches a push wall between magnetic and non-magnetic modes. The two magnet objects and the
 * magnetic collider are active only in magnetic mode, and the other collider only in non-magnetic
 * mode. The wall's nonMagnetic flag is set to match, which decides whether its attemptRotate turns
 * the wall.
 */
using UnityEngine;

public class pushWallManager : MonoBehaviour
{
    [SerializeField]
    public bool isMagnetic = false;

    [SerializeField]
    public GameObject topMagnet;
    [SerializeField]
    public GameObject sideMagnet;

    [SerializeField]
    public objPushWall myWallScript;

    [SerializeField]
    public PolygonCollider2D magneticColider;
    [SerializeField]
    public PolygonCollider2D nonMagneticColider;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    [ContextMenu("Toggle")]
    private void toggle()
    {
        toggleMagnetic();
    }

    public void toggleMagnetic()
    {
        if(isMagnetic == true)
        {
            becomeNonMagnetic();
        }
        else
        {
            becomeMagnetic();
        }
    }

    /// <summary>
    /// Start applies nothing, so objects keep their scene setup until the first toggle.
    /// </summary>
    private void becomeMagnetic()
    {
        isMagnetic = true;
        topMagnet.SetActive(true);
        sideMagnet.SetActive(true);
        magneticColider.enabled = true;
        nonMagneticColider.enabled = false;
        myWallScript.nonMagnetic = false;
    }

    private void becomeNonMagnetic()
    {
        isMagnetic = false;
        topMagnet.SetActive(false);
        sideMagnet.SetActive(false);
        magneticColider.enabled = false;
        nonMagneticColider.enabled = true;
        myWallScript.nonMagnetic = true;
    }




}
