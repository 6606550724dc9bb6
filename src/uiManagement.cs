/*
 * Pauses and resumes play for the menus. Opening freezes time and switches the player's input to
 * the menu action map. Closing restores time and the gameplay map, hides the pause menu,
 * optionally saves rebinds and options, and raises onUnpause. The PlayerInput is looked up under
 * the Player-tagged object.
 */
using UnityEngine;
using Cinemachine;
using UnityEngine.UI;
using UnityEngine.InputSystem;
using UnityEngine.Events;

public class uiManagement : MonoBehaviour
{
    [SerializeField] public UnityEvent onPause = new UnityEvent();
    [SerializeField] public UnityEvent onUnpause = new UnityEvent();
    [SerializeField] public UnityEvent onCloseOptions = new UnityEvent();

    public GameObject pauseMenu;
    [HideInInspector] public PlayerInput pi;
    [SerializeField] private optionsSaveLoad saveLoadScript;
    [SerializeField] private rebindSaveLoad inputScript;

    private void Start() 
    {
        
        pi = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<PlayerInput>();
    }
   
    public void openPauseMenu() 
    {
        
        // A time scale of 0 halts scaled time, so physics and time-scaled motion stop until
        // closePauseMenu sets it back to 1.
        Time.timeScale = 0;
        pi.SwitchCurrentActionMap("Menu Controls");
        onPause.Invoke();
    }

    public void shutPauseMenu() 
    {
        // Closing through this path always saves both the rebinds and the options.
        closePauseMenu(true, true);
    }

    public void closePauseMenu(bool shouldUpdateRebinds, bool shouldUpdateOptions)
    {
        Time.timeScale = 1;
        pi.SwitchCurrentActionMap("Player Input");
        pauseMenu.SetActive(false);
        if (shouldUpdateRebinds)
        {
            updateRebinds();
        }
        if (shouldUpdateOptions)
        {
            updateOptions();
        }
        onUnpause.Invoke();
    }
    public void closeOptions()
    {
        onCloseOptions.Invoke();
    }
    public void updateRebinds() 
    {
        inputScript.saveAllRebinds();
    }
    public void updateOptions() 
    {
        saveLoadScript.SaveData();
    }

    public void getCharacter()
    {
        // Repeats the Start lookup so pi can follow a new Player object.
        pi = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<PlayerInput>();
        
    }
    public void allowTabs(bool allowThem)
    {
        GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Character.Pause>().allowTabs(allowThem);
    }

}
