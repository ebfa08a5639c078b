// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems): the text, scrollbar and button
// state that the app's code reads and writes. Nothing is drawn.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.black;
        public int fontSize = 14;

        /// <summary>The height the text needs: one line of fontSize + 2 per line.</summary>
        public float preferredHeight { get { return text.Split('\n').Length * (fontSize + 2); } }
    }

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, disabledColor;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.white, disabledColor = Color.gray };
        public bool IsInteractable() { return interactable; }
    }

    public class Button : Selectable { }

    public class Scrollbar : Selectable
    {
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;

        /// <summary>Whether the pointer is over a UI element; set by the host or a test.</summary>
        public bool pointer_over_ui;

        public EventSystem() { current = this; }

        public bool IsPointerOverGameObject() { return pointer_over_ui; }
        public bool IsPointerOverGameObject(int pointerId) { return pointer_over_ui; }
    }
}
