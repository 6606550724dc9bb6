using System;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

// The engine is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Starts the example's game in a scene, with saved data in a fresh folder, and drives it as the example does.
    public abstract class World : IDisposable
    {
        readonly string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected World()
        {
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", data);
        }

        public void Dispose()
        {
            if (Directory.Exists(data)) Directory.Delete(data, true);
        }

        // Starts the game on a scene and lets the first frames settle.
        protected void Start(string scene, int frames = 10)
        {
            Game.Start(scene);
            Engine.Frames(frames);
        }

        protected static GameObject Find(string name)
        {
            foreach (GameObject go in GameObject.scene.ToArray())
            {
                if (go.name == name || go.name == name + "(Clone)") return go;
            }
            return null;
        }

        protected static T Find<T>(string name = null) where T : Component
        {
            foreach (GameObject go in GameObject.scene.ToArray())
            {
                T c = go.GetComponent<T>();
                if (c != null && (name == null || go.name == name || go.name == name + "(Clone)")) return c;
            }
            return null;
        }

        protected static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }

        protected static void Press(string action, float value = 1f) { Device.Press(Inputs.Find(action), value); }
        protected static void Press(string action, float x, float y) { Device.Press(Inputs.Find(action), new Vector2(x, y)); }
        protected static void Release(string action) { Device.Release(Inputs.Find(action)); }

        // Presses, waits, releases, then lets a frame pass.
        protected static void Tap(string action, int frames = 2)
        {
            Press(action);
            Engine.Frames(frames);
            Release(action);
            Engine.Frames(1);
        }

        // Puts an object somewhere, body and all, as if it had got there: what the character holds comes along.
        protected static void Put(GameObject go, float x, float y)
        {
            Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
            HingeJoint2D hand = go.GetComponent<HingeJoint2D>();
            if (hand != null && hand.enabled && hand.connectedBody != null && !hand.connectedBody.isKinematic)
                hand.connectedBody.position += new Vector2(x, y) - (Vector2)go.transform.position;
            go.transform.position = new Vector3(x, y, 0f);
            if (rb != null) rb.velocity = Vector2.zero;
        }

        protected static void NoErrors() { Assert.Empty(Engine.Errors); }
    }
}
