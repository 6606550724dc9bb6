// Stand-in for the input package's player component (UnityEngine.InputSystem.PlayerInput): sends its current
// map's actions to its action events while enabled.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.InputSystem
{
    public class PlayerInput : MonoBehaviour
    {
        [SerializeField] InputActionAsset m_Actions;
        [SerializeField] string m_DefaultActionMap;
        [SerializeField] string m_DefaultControlScheme;
        [SerializeField] ActionEvent[] m_ActionEvents = new ActionEvent[0];
        [SerializeField] ControlsChangedEvent m_ControlsChangedEvent = new ControlsChangedEvent();
        string currentMap;

        public InputActionAsset actions { get => m_Actions; set => m_Actions = value; }
        public string defaultActionMap { get => m_DefaultActionMap; set => m_DefaultActionMap = value; }
        public string defaultControlScheme { get => m_DefaultControlScheme; set => m_DefaultControlScheme = value; }
        public ActionEvent[] actionEvents { get => m_ActionEvents; set => m_ActionEvents = value; }
        public ControlsChangedEvent controlsChangedEvent => m_ControlsChangedEvent;

        // The default map until a switch.
        public InputActionMap currentActionMap => m_Actions?.FindActionMap(currentMap ?? m_DefaultActionMap);

        // The device's scheme once it switched, else the default one.
        public string currentControlScheme => InputSystem.scheme ?? m_DefaultControlScheme;

        public void SwitchCurrentActionMap(string mapName)
        {
            currentMap = mapName;
        }

        // The players that hear the device: enabled, on active objects in the scene.
        internal static List<PlayerInput> Live()
        {
            var list = new List<PlayerInput>();
            foreach (GameObject go in GameObject.scene.ToArray())
            {
                foreach (PlayerInput pi in go.GetComponents<PlayerInput>())
                {
                    if (pi != null && pi.isActiveAndEnabled)
                    {
                        list.Add(pi);
                    }
                }
            }
            return list;
        }

        internal void Send(InputAction.CallbackContext context)
        {
            if (context.action.actionMap != currentActionMap || !isActiveAndEnabled)
            {
                return;
            }
            string id = context.action.id.ToString();
            foreach (ActionEvent ev in m_ActionEvents)
            {
                if (ev.actionId == id)
                {
                    Call(() => ev.Invoke(context));
                }
            }
        }

        // As the input system does, an exception in a callback is printed and the rest go on.
        internal static void Call(Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                Engine.Report(e);
            }
        }

        [Serializable]
        public class ActionEvent : UnityEvent<InputAction.CallbackContext>
        {
            [SerializeField] string m_ActionId;

            public string actionId => m_ActionId;

            public ActionEvent()
            {
            }

            public ActionEvent(InputAction action)
            {
                m_ActionId = action.id.ToString();
            }
        }

        [Serializable]
        public class ControlsChangedEvent : UnityEvent<PlayerInput>
        {
        }
    }
}
