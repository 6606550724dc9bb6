// Stand-in for the input package's actions (InputActionAsset, InputActionMap, InputAction, InputBinding): actions raise
// started, performed and canceled as the device presses, changes and releases them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine.InputSystem.Interactions;

namespace UnityEngine.InputSystem
{
    public enum InputActionPhase { Disabled, Waiting, Started, Performed, Canceled }

    public interface IInputInteraction { }

    public class InputActionAsset : ScriptableObject
    {
        readonly List<InputActionMap> maps = new List<InputActionMap>();

        public IReadOnlyList<InputActionMap> actionMaps => maps;

        public InputActionMap AddActionMap(string name)
        {
            var map = new InputActionMap { name = name, asset = this };
            maps.Add(map);
            return map;
        }

        public InputActionMap FindActionMap(string name)
        {
            return maps.Find(m => m.name == name);
        }

    }

    public class InputActionMap
    {
        readonly List<InputAction> list = new List<InputAction>();

        public string name { get; internal set; }
        public InputActionAsset asset { get; internal set; }
        public IReadOnlyList<InputAction> actions => list;

        // interactions: "hold" or "hold(duration=0.5)".
        public InputAction AddAction(string name, string binding = null, string interactions = null)
        {
            var action = new InputAction { name = name, actionMap = this };
            // Only a hold interaction is read here, and only its duration parameter; the package
            // also parses other interactions and their parameters, which this stub ignores.
            if (interactions != null && interactions.StartsWith("hold"))
            {
                var hold = new HoldInteraction();
                int at = interactions.IndexOf("duration=");
                if (at >= 0)
                {
                    hold.duration = float.Parse(interactions.Substring(at + 9).Split(',', ')')[0], CultureInfo.InvariantCulture);
                }
                action.interaction = hold;
            }
            if (binding != null)
            {
                action.AddBinding(binding);
            }
            list.Add(action);
            return action;
        }

        public InputAction FindAction(string name)
        {
            return list.Find(a => a.name == name);
        }
    }

    public class InputAction
    {
        readonly List<InputBinding> list = new List<InputBinding>();

        public string name { get; internal set; }
        public Guid id { get; } = Guid.NewGuid();
        public InputActionMap actionMap { get; internal set; }
        public IReadOnlyList<InputBinding> bindings => list;
        public InputActionPhase phase { get; private set; } = InputActionPhase.Waiting;

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        internal IInputInteraction interaction;
        internal object value = 0f;
        internal float pressTime;

        internal float holdTime
        {
            get
            {
                float duration = ((HoldInteraction)interaction).duration;
                return duration > 0 ? duration : InputSystem.settings.defaultHoldTime;
            }
        }

        public void AddBinding(string path)
        {
            list.Add(new InputBinding { path = path });
        }

        public void ApplyBindingOverride(int bindingIndex, string path)
        {
            InputBinding binding = list[bindingIndex];
            binding.overridePath = path;
            list[bindingIndex] = binding;
        }

        public string GetBindingDisplayString(InputBinding.DisplayStringOptions options = 0)
        {
            // Only the first binding is shown here; the package's display string covers every
            // binding of the action, not just the first.
            return list.Count > 0 ? list[0].ToDisplayString(options) : "";
        }

        internal void Press(object newValue)
        {
            value = newValue;
            pressTime = Time.realtimeSinceStartup;
            Raise(InputActionPhase.Started);
            if (interaction is HoldInteraction)
            {
                InputSystem.holds.Add(this);
            }
            else
            {
                Raise(InputActionPhase.Performed);
            }
        }

        internal void Release()
        {
            if (phase == InputActionPhase.Waiting)
            {
                return;
            }
            InputSystem.holds.Remove(this);
            value = value is Vector2 ? Vector2.zero : 0f;
            Raise(InputActionPhase.Canceled);
            phase = InputActionPhase.Waiting;
        }

        // Tells the action's listeners, then every player whose current map holds this action.
        internal void Raise(InputActionPhase newPhase)
        {
            phase = newPhase;
            var context = new CallbackContext(this, newPhase, value);
            (newPhase == InputActionPhase.Started ? started : newPhase == InputActionPhase.Performed ? performed : canceled)?.Invoke(context);
            foreach (PlayerInput pi in PlayerInput.Live())
            {
                pi.Send(context);
            }
        }

        public struct CallbackContext
        {
            readonly object value;

            internal CallbackContext(InputAction action, InputActionPhase phase, object value)
            {
                this.action = action;
                this.phase = phase;
                this.value = value;
            }

            public InputAction action { get; }
            public InputActionPhase phase { get; }
            public bool started => phase == InputActionPhase.Started;
            public bool performed => phase == InputActionPhase.Performed;
            public bool canceled => phase == InputActionPhase.Canceled;
            public IInputInteraction interaction => action.interaction;

            public TValue ReadValue<TValue>() where TValue : struct
            {
                // A value of another type gives default here, while the package throws when the
                // requested type does not match the value.
                return value is TValue v ? v : default;
            }
        }
    }

    public class InputActionReference : ScriptableObject
    {
        public InputAction action { get; private set; }

        public static InputActionReference Create(InputAction action)
        {
            var reference = ScriptableObject.CreateInstance<InputActionReference>();
            reference.action = action;
            return reference;
        }
    }

    public struct InputBinding
    {
        public enum DisplayStringOptions { DontIncludeInteractions = 1 << 2 }

        public string path { get; set; }
        public string overridePath { get; set; }
        public string effectivePath => overridePath ?? path;

        public string ToDisplayString(DisplayStringOptions options = 0)
        {
            // The options are ignored in this stub; the package honours them, for example by
            // leaving out interactions.
            return InputControlPath.ToHumanReadableString(effectivePath);
        }
    }

    public static class InputControlPath
    {
        public enum HumanReadableStringOptions { None = 0, UseShortNames = 1 << 2 }

        // The last segment in words: "<Keyboard>/leftShift" gives "Left Shift".
        public static string ToHumanReadableString(string path, HumanReadableStringOptions options = HumanReadableStringOptions.None)
        {
            // Only the last path segment is turned into words, and the options are ignored; the
            // package's string also names the device by default, as in "Left Shift [Keyboard]".
            int slash = path.LastIndexOf('/');
            if (slash < 0)
            {
                return path;
            }
            var text = new StringBuilder();
            string control = path.Substring(slash + 1);
            for (int i = 0; i < control.Length; i++)
            {
                if (i > 0 && char.IsUpper(control[i]))
                {
                    text.Append(' ');
                }
                text.Append(i == 0 ? char.ToUpperInvariant(control[i]) : control[i]);
            }
            return text.ToString();
        }
    }
}

namespace UnityEngine.InputSystem.Interactions
{
    public class HoldInteraction : IInputInteraction
    {
        public float duration;
    }
}

namespace UnityEngine.InputSystem.LowLevel
{
    // src/ only names this namespace in a using directive.
    internal static class InputState
    {
    }
}
