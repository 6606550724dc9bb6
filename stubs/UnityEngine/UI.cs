// Stand-in for the engine's UI (UnityEngine.UI, UnityEngine.EventSystems): graphics and controls hold their values; nothing drawn.
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;

        // Makes this the event system's selection.
        public void Select()
        {
            if (EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
        }
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    public class Slider : Selectable
    {
        public float value;
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        GameObject selected;

        // The first enabled event system on an active object.
        public static EventSystem current
        {
            get
            {
                foreach (GameObject go in GameObject.scene)
                {
                    EventSystem es = go != null ? go.GetComponent<EventSystem>() : null;
                    if (es != null && es.isActiveAndEnabled)
                    {
                        return es;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Only stores the selection in this stub. Unity's SetSelectedGameObject also sends
        /// deselect and select events to the old and new objects.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected) { this.selected = selected; }
    }
}
