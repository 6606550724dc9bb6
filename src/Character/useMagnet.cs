using UnityEngine;
using UnityEngine.InputSystem;

namespace Character {
  public class UseMagnet : MonoBehaviour {

    public GameObject currentMagnet;
    private MagnetState currentMagnetsActionScript;

    //uses magnet state
    public void storeMagnet(GameObject theMagnet) {
      //only add it if has an action
      if (theMagnet.GetComponent<MagnetState>().magnetType == MagnetState.Type.Switcher) {
        currentMagnet = theMagnet;
        currentMagnetsActionScript = theMagnet.GetComponent<MagnetState>();

        currentMagnetsActionScript.isAwake = true;
      }

      //regardless of it having an action, add it to the UI
      GameObject theManager = GameObject.FindGameObjectWithTag("Manager");
      if (theManager != null) {
        uiMagnetButton magnetUIScript = theManager.GetComponentInChildren<uiMagnetButton>();
        magnetUIScript.addMagnet(theMagnet);
      }
    }

    public void OnAction(InputAction.CallbackContext context) {
      // currentMagnetsActionScript is set together with currentMagnet, so this check covers both.
      if (currentMagnet != null) {    //if magnet exists
        currentMagnetsActionScript.doAction();
      }
    }
  }
}
