/*
 * Shows the number of keys a door needs as two digit sprites. Once the progress manager's key
 * total reaches that number, it calls turnPanelOn(false) on the door's panel. With openOnUpdate
 * set, this check repeats every frame.
 */
using UnityEngine;

public class nextHubDoor : MonoBehaviour
{
    [SerializeField] private Sprite[] numberSprites;
    [SerializeField] private SpriteRenderer firstNumber;
    [SerializeField] private SpriteRenderer secondNumber;
    private progressManager progressScript;
    [SerializeField] private int keysRequired;
    [SerializeField] private PanelFunctions myPanel;

    [SerializeField] private bool openOnUpdate;
    void Start()
    {
        progressScript = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<progressManager>();
        updateDoor();
    }
    void updateDoor() 
    {
        if (progressScript != null)
        {
            if (progressScript.totalKeysCollected >= keysRequired)
            {
                myPanel.turnPanelOn(false);
            }
        }
        // Single-digit counts get a leading zero sprite: 7 shows 0 and 7, while 12 shows 1 and 2.
        // numberSprites must hold the sprites for digits 0 to 9 in order.
        if (keysRequired < 10)
        {
            firstNumber.sprite = numberSprites[0];
            int digit = int.Parse(keysRequired.ToString()[0].ToString());
            secondNumber.sprite = numberSprites[digit];
        }
        else
        {
            int digit = int.Parse(keysRequired.ToString()[0].ToString());
            firstNumber.sprite = numberSprites[digit];
            digit = int.Parse(keysRequired.ToString()[1].ToString());
            secondNumber.sprite = numberSprites[digit];
        }
    }

    void Update()
    {
        if (openOnUpdate)
        {
            updateDoor();
        }
    }
}
