// Stand-in for the Unity engine: the UI components (UnityEngine.UI).
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        private float m_FillAmount = 1f;

        public Sprite sprite { get; set; }
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp(value, 0f, 1f); }
        }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    public class Selectable : Behaviour
    {
        private Image m_Image;

        public bool interactable { get; set; } = true;

        // The Image on the same object unless one was set.
        public Image image
        {
            get { return m_Image != null ? m_Image : GetComponent<Image>(); }
            set { m_Image = value; }
        }
    }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        private float m_Value;

        public float minValue { get; set; } = 0f;
        public float maxValue { get; set; } = 1f;
        public float value
        {
            get { return m_Value; }
            // Setting only clamps here; Unity's Slider also raises onValueChanged when the value
            // changes.
            set { m_Value = Mathf.Clamp(value, minValue, maxValue); }
        }
    }
}
