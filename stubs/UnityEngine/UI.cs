// Stand-in for the Unity engine's UI types (UnityEngine.UI): plain components holding the texts,
// values and states that src/ reads and writes, and the change events that the scene wires.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class Graphic : UIBehaviour
    {
        public Color color;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Graphic { public string text = ""; }

    public class Image : Graphic { public Sprite sprite; }

    public class RawImage : Graphic { public Texture texture; }

    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors;
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class ToggleGroup : UIBehaviour
    {
        internal List<Toggle> lToggles = new List<Toggle>();
    }

    /// <summary>
    /// A change of isOn raises onValueChanged; in a group, switching one on switches the others
    /// off, and the one that is on stays on.
    /// </summary>
    public class Toggle : Selectable
    {
        bool bOn;
        ToggleGroup tgGroup;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public ToggleGroup group
        {
            get { return tgGroup; }
            // Unity moves the toggle out of its former group and accepts null. This stub only adds
            // the toggle to the new group's list.
            set { tgGroup = value; value.lToggles.Add(this); }
        }

        public bool isOn
        {
            get { return bOn; }
            set
            {
                if (bOn == value) return;
                if (!value && null != tgGroup && !tgGroup.lToggles.Exists(t => t != this && t.isOn)) return;
                bOn = value;
                if (bOn && null != tgGroup)
                    foreach (Toggle t in tgGroup.lToggles)
                        if (t != this) t.isOn = false;
                onValueChanged.Invoke(bOn);
            }
        }
    }

    public class InputField : Selectable
    {
        string sText = "";
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();

        public string text
        {
            get { return sText; }
            set
            {
                if (sText == (value ?? "")) return;
                sText = value ?? "";
                onValueChanged.Invoke(sText);
            }
        }
    }

    public class Slider : Selectable
    {
        float fValue;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get { return fValue; }
            // Unity clamps the value to minValue and maxValue and rounds it when wholeNumbers is
            // set; this stub stores any float.
            set
            {
                if (fValue == value) return;
                fValue = value;
                onValueChanged.Invoke(fValue);
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public float horizontalNormalizedPosition;
        public float verticalNormalizedPosition;
    }
}
