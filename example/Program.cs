// The engine's part: starts the game and turns typed commands into device input, clicks and frames.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Commands and scene setup meet here: Start builds the game once, then each typed line goes
    /// through Run, which calls Click, State or the device and engine helpers.
    /// </summary>
    public static class Game
    {
        // Builds the assets and prefabs, registers the scenes and loads the first one.
        public static void Start(string firstScene)
        {
            Engine.Reset();
            Inputs.Build();
            Engine.Build(Prefabs.BuildAll);
            Scenes.Register();
            // Scenes.Register must run before this load, so that Scenes.Loaded is subscribed when
            // sceneLoaded is raised for the first scene and builds its objects.
            SceneManager.LoadScene(firstScene);
            Engine.Frame();
        }

        // A click on an active, interactable button with this name.
        public static bool Click(string name)
        {
            // The first object in the array's order that matches wins, so when two buttons share a
            // name only one of them is clicked.
            foreach (GameObject go in GameObject.scene.ToArray())
            {
                Button button = go.GetComponent<Button>();
                if (button != null && go.name == name && button.interactable && go.activeInHierarchy)
                {
                    button.onClick.Invoke();
                    return true;
                }
            }
            return false;
        }

        // Runs one typed command; false once the game should stop.
        public static bool Run(string line)
        {
            // Only spaces separate words, and runs of spaces give no empty words; a blank line
            // does nothing and keeps the game running.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            // The rest is everything after the command word, with its inner spaces kept, so "click
            // Next Hub" gives "Next Hub".
            string rest = line.Trim().Substring(words[0].Length).Trim();
            switch (words[0])
            {
                case "press":
                case "release":
                    InputAction action = words.Length > 1 ? Inputs.Find(words[1]) : null;
                    if (action == null)
                    {
                        Console.WriteLine("No action " + rest);
                    }
                    else if (words[0] == "release")
                    {
                        Device.Release(action);
                    }
                    else if (words.Length > 3)
                    {
                        Device.Press(action, new Vector2(Number(words[2]), Number(words[3])));
                    }
                    else
                    {
                        Device.Press(action, words.Length > 2 ? Number(words[2]) : 1f);
                    }
                    break;
                case "scheme":
                    Device.SwitchScheme(rest);
                    break;
                case "click":
                    if (!Click(rest)) Console.WriteLine("No button " + rest);
                    break;
                case "wait":
                    // A count that is not an integer makes int.Parse throw here, and the call is
                    // not guarded.
                    Engine.Frames(words.Length > 1 ? int.Parse(words[1]) : 1);
                    break;
                case "state":
                    State(rest);
                    break;
                case "quit":
                    return false;
                default:
                    Console.WriteLine("Commands: press <action> [x [y]], release <action>, scheme <KBM|Gamepad>, click <button name>, wait <frames>, state [name], quit");
                    break;
            }
            // Every command except quit ends here, so a command that makes the engine request a
            // quit also stops the input loop.
            return !Engine.QuitRequested;
        }

        static float Number(string word)
        {
            // The invariant culture makes "0.5" parse with a dot whatever the machine's locale is.
            return float.Parse(word, CultureInfo.InvariantCulture);
        }

        // Each matching object's position, rotation, scale, layer, active flag and its components' public fields and enabled
        // flags; without a name, the root objects.
        static void State(string name)
        {
            Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name + ", time " + Time.time.ToString("F2", CultureInfo.InvariantCulture));
            foreach (GameObject go in GameObject.scene.ToArray())
            {
                // With no name only root objects pass. With a name, a match is either the exact
                // name or that name with "(Clone)" added, so instantiated prefab copies are found
                // too.
                if (name == "" ? go.transform.parent != null : go.name != name && go.name != name + "(Clone)") continue;
                Console.WriteLine(go.name + " at " + go.transform.position + " rotation " + go.transform.eulerAngles.z.ToString("F1", CultureInfo.InvariantCulture)
                    + " scale " + go.transform.lossyScale + " layer " + go.layer + (go.activeInHierarchy ? " active" : " inactive"));
                // Root listings stop at the transform line, and only named objects have their
                // components listed.
                if (name == "") continue;
                foreach (Component c in go.GetComponents<Component>())
                {
                    // The transform is skipped because its position, rotation and scale were
                    // already printed above.
                    if (c is Transform) continue;
                    Console.Write("  " + c.GetType().Name + ":" + (c is Behaviour b ? " enabled=" + b.enabled : ""));
                    // Only public instance fields are read, so properties and private serialized
                    // fields never appear.
                    foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    {
                        Console.Write(" " + f.Name + "=" + Show(f.GetValue(c)));
                    }
                    Console.WriteLine();
                }
            }
        }

        static string Show(object value)
        {
            // A destroyed Unity object compares equal to null through Unity's overloaded ==, so it
            // prints "null"; a live one prints its name rather than its ToString.
            if (value is UnityEngine.Object o) return o == null ? "null" : o.name;
            return value == null ? "null" : value.ToString();
        }
    }

    static class Program
    {
        static void Main()
        {
            Game.Start("Title Screen");
            Console.WriteLine("Ready. Type a command (press, release, scheme, click, wait, state, quit).");
            string line;
            // The loop ends at the end of input, when ReadLine returns null, or when Run returns
            // false.
            while ((line = Console.ReadLine()) != null)
            {
                if (!Game.Run(line)) break;
            }
        }
    }
}
