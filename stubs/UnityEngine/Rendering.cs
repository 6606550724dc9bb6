// Stand-in for the engine's renderers, sprites, materials, animator and camera: plain holders, nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    // Blank art: a sprite, a material and a sound clip are a name only.
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>
        /// Unity's renderer.material getter hands back a per-renderer copy of the shared material;
        /// here it is a plain field, so the same instance is shared.
        /// </summary>
        public Material material;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Vector2 size = Vector2.one;
    }

    public class TrailRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        public float startWidth = 1f;
        public float endWidth = 1f;
        Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get { return positions.Length; }
            set { System.Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }

        public Vector3 GetPosition(int index) { return positions[index]; }

        public void SetPositions(Vector3[] values)
        {
            for (int i = 0; i < values.Length && i < positions.Length; i++)
            {
                positions[i] = values[i];
            }
        }
    }

    // Keeps its parameters; a trigger is a bool that stays set until reset (nothing consumes it here).
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools;
        Dictionary<string, float> floats;

        public void SetBool(string name, bool value) { (bools ??= new Dictionary<string, bool>())[name] = value; }

        public void SetFloat(string name, float value) { (floats ??= new Dictionary<string, float>())[name] = value; }

        public void SetTrigger(string name) { SetBool(name, true); }

        public void ResetTrigger(string name) { SetBool(name, false); }

        public bool GetBool(string name) { return bools != null && bools.TryGetValue(name, out bool v) && v; }

        public float GetFloat(string name) { return floats != null && floats.TryGetValue(name, out float v) ? v : 0f; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        // The first active, enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.scene)
                {
                    if (go != null && go.activeInHierarchy && go.tag == "MainCamera")
                    {
                        Camera cam = go.GetComponent<Camera>();
                        if (cam != null && cam.enabled)
                        {
                            return cam;
                        }
                    }
                }
                return null;
            }
        }

        // Orthographic: the screen's height spans twice orthographicSize, centred on the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Every camera is treated as orthographic and unrotated, with position.z added to the
            // camera's z; Unity follows the camera's rotation and projection.
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                p.y + (position.y - Screen.height / 2f) * unitsPerPixel, p.z + position.z);
        }
    }

    public class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        public int sortingOrder;
    }
}

namespace UnityEngine.Rendering.Universal
{
    // The game only names this namespace in a using directive.
    internal static class NamespaceHolder
    {
    }
}

namespace UnityEngine.Experimental.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
        [SerializeField] Vector2 m_ShapeLightFalloffOffset = Vector2.zero;

        public Vector2 shapeLightFalloffOffset { get { return m_ShapeLightFalloffOffset; } }
    }
}
