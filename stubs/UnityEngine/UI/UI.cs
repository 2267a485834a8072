// Stand-in for Unity's UI components (UnityEngine.UI): Graphic, Text, Image, Selectable and Button.
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] private Color graphicColor = Color.white;

        public Color color
        {
            get { return graphicColor; }
            set { graphicColor = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class Text : Graphic
    {
        [SerializeField] private string textValue = "";

        public string text
        {
            get { return textValue; }
            set { textValue = value; }
        }
    }

    public class Image : Graphic
    {
    }

    public class Selectable : MonoBehaviour
    {
        [SerializeField] private bool isInteractable = true;

        public bool interactable
        {
            get { return isInteractable; }
            set { isInteractable = value; }
        }
    }

    public class Button : Selectable
    {
        // Listeners are added at run time, so a copy made by Instantiate starts with none.
        private ButtonClickedEvent clickEvent = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return clickEvent; }
            set { clickEvent = value; }
        }

        // Host hook: a tap on the button; it works only if the button is interactable and shown.
        public bool Click()
        {
            if (!interactable || !isActiveAndEnabled)
            {
                return false;
            }
            clickEvent.Invoke();
            return true;
        }

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }
}
