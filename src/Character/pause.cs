/*
 * Relays input-system callbacks for pausing, option tabs, control-scheme UI and level resets to
 * scripts found under the object tagged "Manager". Awake caches those scripts and hands them this
 * object's PlayerInput. When no manager exists, it marks the scene as a test level and caches
 * nothing. The pause and reset handlers then reload the active scene instead. The canUsePause and
 * canUseTabs flags gate most handlers and are switched through allowPause and allowTabs.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Interactions;
using UnityEngine.SceneManagement;

namespace Character {
  public class Pause : MonoBehaviour {
      private uiManagement uiManagementScript;
      private rebindSaveLoad rebindSaveLoadScript;
      private transitionManager transitionScript;
      private UIButtonManager uiButtonsScript;
      private uiTabScript TabScript;
      private tutorialPopup tutorialScript;
      private resetLevel resetLevelScript;
      private PlayerInput pi;
      /// <summary>
      /// Awake overwrites this, so the inspector value only matters before Awake runs.
      /// </summary>
      [SerializeField] private bool testLevel = true;
      [SerializeField] private bool canUseTabs;
      [SerializeField] private bool canUsePause;

      //find ui management script in manager
      private void Awake () {
        if (GameObject.FindGameObjectWithTag("Manager") == null) {
          testLevel = true;
          return;
        }

        GameObject theManager = GameObject.FindGameObjectWithTag("Manager");
        pi = GetComponent<PlayerInput>();
        testLevel = false;
        uiManagementScript = theManager.GetComponentInChildren<uiManagement>();
        // uiManagement and rebindSaveLoad receive this PlayerInput here rather than finding it
        // themselves.
        uiManagementScript.pi = GetComponent<PlayerInput>();
        rebindSaveLoadScript = theManager.GetComponentInChildren<rebindSaveLoad>();
        rebindSaveLoadScript.pi = GetComponent<PlayerInput>();
        uiButtonsScript = theManager.GetComponentInChildren<UIButtonManager>();
        tutorialScript = theManager.GetComponentInChildren<tutorialPopup>();
        transitionScript = theManager.GetComponentInChildren<transitionManager>();
        resetLevelScript = theManager.GetComponentInChildren<resetLevel>();
        TabScript = theManager.GetComponentInChildren<uiTabScript>();
      }

      /// <summary>
      /// In a normal level, the pause menu opens only on the performed phase and only while no
      /// transition is running. In a test level, the scene reloads on whichever phase invokes this,
      /// since no phase is checked there.
      /// </summary>
      public void uiPassThroughPause(InputAction.CallbackContext context) {
        if (canUsePause == true) {
          if (testLevel == false) {
            if (transitionScript.transitionActive == false) {
              if (context.performed == true) {
                uiManagementScript.openPauseMenu();
              }
            }
          }
          else {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
          }
        }
      }

      public void uiPassThroughUnPause(InputAction.CallbackContext context) {
        if (canUsePause == true) {
          if (testLevel == false) {
            if (context.performed == true) {
              uiManagementScript.closePauseMenu(true, true);
            }
          }
        }
      }

      /// <summary>
      /// Acts on the started phase. With tabs enabled, it closes the options screen; otherwise it
      /// closes the pause menu.
      /// </summary>
      public void uiPassThroughBack(InputAction.CallbackContext context) {
        if (context.started == true && testLevel == false) {
          if (canUseTabs == true) {
            uiManagementScript.closeOptions();
          }
          else {
            uiManagementScript.closePauseMenu(true, true);
          }
        }
      }

      /// <summary>
      /// Only the started phase moves the tab, so one press moves it exactly once.
      /// </summary>
      public void uiPassThroughLeftBumper(InputAction.CallbackContext context) {
        if (canUseTabs == true) {
          if (context.started == true) {
            TabScript.previousTab();
          }
        }
      }

      public void uiPassThroughRightBumper(InputAction.CallbackContext context) {
        if (canUseTabs == true) {
          if (context.started == true) {
            TabScript.nextTab();
          }
        }
      }

      public void allowTabs(bool enableThem) {
        canUseTabs = enableThem;
      }

      public void allowPause(bool enableThem) {
        canUsePause = enableThem;
      }

      /// <summary>
      /// Keyboard layout is chosen only when the current scheme name equals "KBM". Any other scheme
      /// gets the gamepad layout for both the tutorial popup and the button manager.
      /// </summary>
      public void updateUI() {
        if (testLevel == false) {
          if (uiButtonsScript != null) {
            bool useKeyboard;
            if (pi.currentControlScheme.Equals("KBM")) {
              useKeyboard = true;
            }
            else {
              useKeyboard = false;
            }
            tutorialScript.swapControlType(useKeyboard);
            uiButtonsScript.swapControlType(useKeyboard);
          }
        }
      }

      public void quickResetHold(InputAction.CallbackContext context) {
        // Only the hold interaction is handled: started begins the reset indicator, performed
        // resets the level once the hold completes, and canceled stops the indicator. A test level
        // has no indicator, so only the reset itself runs there.
        if (context.interaction is HoldInteraction) {
          if (context.started && testLevel == false) {
            resetLevelScript.startReset();
          }
          if (context.performed) {
            quickReset();
          }
          if (context.canceled && testLevel == false) {
            resetLevelScript.stopReset();
          }
        }
      }

      public void quickReset2(InputAction.CallbackContext context) {

      }

      /// <summary>
      /// Shared by the hold handler. Without a manager, it reloads the scene by name; otherwise
      /// resetLevel performs the reset.
      /// </summary>
      public void quickReset() {
        if (testLevel == true) {
          SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        else {
          resetLevelScript.Reset();
        }
      }
  }
}
