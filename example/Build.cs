// The engine's part: small helpers that lay objects out as the game's scene data would, and the input actions asset.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;

namespace Example
{
    public static class Make
    {
        public static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, string tag = null, int layer = -1)
        {
            GameObject go = new GameObject(name);
            return Place(go, parent, x, y, tag, layer);
        }

        // A UI object, with a RectTransform.
        public static GameObject UI(string name, GameObject parent, float x = 0f, float y = 0f)
        {
            return Place(new GameObject(name, typeof(RectTransform)), parent, x, y, null, Layers.UI);
        }

        static GameObject Place(GameObject go, GameObject parent, float x, float y, string tag, int layer)
        {
            if (parent != null) go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = new Vector3(x, y, 0f);
            if (tag != null) go.tag = tag;
            if (layer >= 0) go.layer = layer;
            return go;
        }

        // Adds a component and sets its fields, private ones included: pairs of name and value.
        public static T Add<T>(GameObject go, params object[] fields) where T : Component
        {
            T c = go.AddComponent<T>();
            return Set(c, fields);
        }

        public static T Set<T>(T target, params object[] fields)
        {
            for (int i = 0; i < fields.Length; i += 2) Engine.Set(target, (string)fields[i], fields[i + 1]);
            return target;
        }

        public static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false, float offsetX = 0f, float offsetY = 0f)
        {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.offset = new Vector2(offsetX, offsetY);
            box.isTrigger = trigger;
            return box;
        }

        public static SpriteRenderer Sprite(GameObject go, string art)
        {
            SpriteRenderer sr = go.AddComponent<SpriteRenderer>();
            sr.sprite = new Sprite(art);
            return sr;
        }

        // A persistent listener, as wired in the scene: target and method name, with an optional fixed argument.
        public static void On(UnityEventBase ev, Object target, string method)
        {
            ev.AddPersistentListener(target, method);
        }

        public static void On(UnityEventBase ev, Object target, string method, object argument)
        {
            ev.AddPersistentListener(target, method, argument);
        }

        public static int Mask(params int[] layers)
        {
            int mask = 0;
            foreach (int layer in layers) mask |= 1 << layer;
            return mask;
        }
    }

    // The layers the scripts name by number, and the ones the scenes add.
    public static class Layers
    {
        public const int IgnoreRaycast = 2;
        public const int UI = 5;
        public const int Magnet = 6;
        public const int MovingTrigger = 7;
        public const int Ground = 8;
        public const int Pickup = 9;
        public const int Character = 10;
        public const int ActiveField = 11;
        public const int MovingPlatform = 12;
        public const int RedPoles = 13;
        public const int BluePoles = 14;
        // A stolen magnet's step; 15 is the game's own layer for a magnet stuck to a panel.
        public const int MagnetPlatform = 16;
    }

    // The game's input actions: a gameplay map and a menu map, a gamepad binding first and a keyboard one second.
    public static class Inputs
    {
        public static InputActionAsset Asset;

        public static InputActionAsset Build()
        {
            Asset = ScriptableObject.CreateInstance<InputActionAsset>();
            Asset.name = "Controls";
            InputActionMap player = Asset.AddActionMap("Player Input");
            Action(player, "Movement", null, "<Gamepad>/leftStick/x", "<Keyboard>/a");
            Action(player, "Aim", null, "<Gamepad>/rightStick", "<Keyboard>/arrows");
            Action(player, "Mouse", null, "<Mouse>/position", "<Mouse>/position");
            Action(player, "Jump", null, "<Gamepad>/a", "<Keyboard>/space");
            Action(player, "Throw", "hold", "<Gamepad>/rightTrigger", "<Mouse>/leftButton");
            Action(player, "ToggleAim", null, "<Gamepad>/leftTrigger", "<Mouse>/rightButton");
            Action(player, "Action", null, "<Gamepad>/x", "<Keyboard>/leftShift");
            Action(player, "Pause", null, "<Gamepad>/start", "<Keyboard>/escape");
            Action(player, "Reset", "hold(duration=1)", "<Gamepad>/y", "<Keyboard>/r");
            InputActionMap menu = Asset.AddActionMap("Menu Controls");
            Action(menu, "UnPause", null, "<Gamepad>/start", "<Keyboard>/escape");
            Action(menu, "Back", null, "<Gamepad>/b", "<Keyboard>/backspace");
            Action(menu, "LeftBumper", null, "<Gamepad>/leftShoulder", "<Keyboard>/q");
            Action(menu, "RightBumper", null, "<Gamepad>/rightShoulder", "<Keyboard>/e");
            return Asset;
        }

        static void Action(InputActionMap map, string name, string interactions, string gamepad, string keyboard)
        {
            InputAction action = map.AddAction(name, gamepad, interactions);
            action.AddBinding(keyboard);
        }

        // An action by name in either map, ignoring case.
        public static InputAction Find(string name)
        {
            foreach (InputActionMap map in Asset.actionMaps)
            {
                foreach (InputAction action in map.actions)
                {
                    if (string.Equals(action.name, name, System.StringComparison.OrdinalIgnoreCase)) return action;
                }
            }
            return null;
        }

        public static InputActionReference Reference(string name)
        {
            return InputActionReference.Create(Find(name));
        }
    }
}
