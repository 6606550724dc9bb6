using UnityEngine;

// The magnet's kind and colour. makeRed and makeBlue set the colour everywhere it is read.
public class MagnetState : MonoBehaviour
{
    public enum Type
    {
        Switcher
    }

    public enum States
    {
        Blue,
        Red
    }

    public Type magnetType;
    public States currentState = States.Red;
    public bool isAwake;

    [Header("Poles")]
    // The panels' fields push only the poles whose layer is in their mask.
    [SerializeField] private GameObject poles;
    [SerializeField] private int redPolesLayer = 13;
    [SerializeField] private int bluePolesLayer = 14;

    MagnetAttraction attractScript;
    MagnetConnection connectScript;
    MagnetJuice juiceScript;

    void Awake()
    {
        attractScript = GetComponent<MagnetAttraction>();
        connectScript = GetComponent<MagnetConnection>();
        juiceScript = GetComponentInChildren<MagnetJuice>();
    }

    void Start()
    {
        if (currentState == States.Red)
        {
            makeRed();
        }
        else
        {
            makeBlue();
        }
    }

    // A red magnet is pulled by blue fields and sticks to blue panels.
    public void makeRed()
    {
        currentState = States.Red;
        attractScript.magnetIsRed = true;
        attractScript.attractTo = "Blue Buffer Zone";
        connectScript.attatchTo = "Metallic Blue";
        poles.layer = redPolesLayer;
    }

    public void makeBlue()
    {
        currentState = States.Blue;
        attractScript.magnetIsRed = false;
        attractScript.attractTo = "Red Buffer Zone";
        connectScript.attatchTo = "Metallic Red";
        poles.layer = bluePolesLayer;
    }

    // Flips the colour; a connected magnet lets go of its panel first (nothing happens if it isn't).
    public void doAction()
    {
        connectScript.DisconnectMagnet(true);
        if (currentState == States.Red)
        {
            makeBlue();
        }
        else
        {
            makeRed();
        }
        juiceScript.changeState(currentState == States.Red, true);
    }
}
