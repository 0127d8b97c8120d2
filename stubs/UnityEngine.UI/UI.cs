// Stand-in for Unity's uGUI (UnityEngine.UI): Graphic, Text, Image, Selectable, Button, Slider, InputField; nothing is drawn.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        string content = "";
        public virtual string text { get => content; set => content = value ?? ""; }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
        // The button's own Image.
        public Image image => GetComponent<Image>();
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        float current;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public bool wholeNumbers { get; set; }
        // Setting clamps to Unity's default range 0..1 (and rounds for whole numbers); a changed value
        // raises onValueChanged, as Unity does.
        public float value
        {
            get => wholeNumbers ? Mathf.Round(current) : current;
            set
            {
                var v = Mathf.Clamp(value, 0f, 1f);
                if (wholeNumbers) v = Mathf.Round(v);
                if (current == v) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        string content = "";
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        // Setting a different text raises onValueChanged (the same text does nothing), as Unity's setter does;
        // the host's `type` command goes through here.
        public string text { get => content; set => SetText(value); }
        void SetText(string v)
        {
            v ??= "";
            if (content == v) return;
            content = v;
            onValueChanged.Invoke(v);
        }
    }
}
