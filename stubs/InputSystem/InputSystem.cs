// Stand-in for the input package's settings and update (UnityEngine.InputSystem.InputSystem) and the device: the device
// presses, changes and releases actions as a keyboard, mouse or gamepad would.
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public static class InputSystem
    {
        public static InputSettings settings { get; set; } = new InputSettings();

        // Actions pressed with a hold interaction, waiting for their hold time.
        internal static readonly List<InputAction> holds = new List<InputAction>();
        // The scheme the device last switched to; null until a switch.
        internal static string scheme;

        // At the start of each frame: a hold held long enough (unscaled time, less float drift) is performed.
        internal static void Tick()
        {
            foreach (InputAction action in holds.ToArray())
            {
                if (Time.realtimeSinceStartup - action.pressTime >= action.holdTime - 1e-4f)
                {
                    holds.Remove(action);
                    action.Raise(InputActionPhase.Performed);
                }
            }
        }

        internal static void Clear()
        {
            holds.Clear();
            scheme = null;
            settings = new InputSettings();
        }
    }

    public class InputSettings
    {
        public float defaultHoldTime { get; set; } = 0.4f;
    }

    // The device's part, for the example and the tests: a player pressing, moving and releasing
    // the controls bound to an action, and picking up another kind of device.
    public static class Device
    {
        public static void Press(InputAction action, float value = 1f) => action.Press(value);
        public static void Press(InputAction action, Vector2 value) => action.Press(value);
        public static void Release(InputAction action) => action.Release();

        // Every player in the scene now uses this control scheme and hears about it.
        public static void SwitchScheme(string controlScheme)
        {
            InputSystem.scheme = controlScheme;
            foreach (PlayerInput pi in PlayerInput.Live())
            {
                PlayerInput.Call(() => pi.controlsChangedEvent.Invoke(pi));
            }
        }
    }
}
