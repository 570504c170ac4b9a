// Stand-in for Unity's UI (UnityEngine.UI): the controls and their members that the scripts call.
// Nothing is drawn; setting a value or isOn to a new value fires onValueChanged, as in Unity, and a
// click reaches a control through the event system only while it is active and interactable.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public enum Type
        {
            Simple
        }

        public Sprite sprite;
        public Type type;
        public float alphaHitTestMinimumThreshold;

        public void SetNativeSize()
        {
            if (sprite != null)
            {
                ((RectTransform)transform).sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
            }
        }
    }

    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
        public Color pressedColor;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors;

        protected bool Clickable
        {
            get { return isActiveAndEnabled && interactable; }
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (Clickable)
            {
                onClick.Invoke();
            }
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        bool on = true;

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on != value)
                {
                    on = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (Clickable)
            {
                isOn = !isOn;
            }
        }
    }

    /// <summary>
    /// A control whose value, set to a new one, fires onValueChanged.
    /// </summary>
    public class ValueSelectable<T> : Selectable
    {
        public UnityEvent<T> onValueChanged = new UnityEvent<T>();
        T current;

        public T value
        {
            get { return current; }
            set
            {
                if (!EqualityComparer<T>.Default.Equals(current, value))
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class Slider : ValueSelectable<float>
    {
    }

    public class Dropdown : ValueSelectable<int>
    {
    }

    public class HorizontalLayoutGroup : MonoBehaviour
    {
        public float spacing;
    }
}
