// Stand-ins for UnityEngine.UI's Graphic base and its Text and Image (nothing is drawn): Text
// holds its string and colour; Image holds its sprite, colour and fill amount (kept in 0..1).
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            color = ((Graphic)source).color;
        }
    }

    public class Text : Graphic
    {
        private string value = "";

        public string text
        {
            get { return value; }
            set { this.value = value ?? ""; }
        }

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            value = ((Text)source).value;
        }
    }

    public class Image : Graphic
    {
        private float fill = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            Image other = (Image)source;
            sprite = other.sprite;
            fill = other.fill;
        }
    }
}
