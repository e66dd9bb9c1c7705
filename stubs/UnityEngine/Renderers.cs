// Stand-ins for UnityEngine's rendering components, as plain data holders (nothing is drawn):
// Renderer (enabled), SpriteRenderer (sprite), TrailRenderer, MeshFilter and TextMesh (text).
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            enabled = ((Renderer)source).enabled;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            sprite = ((SpriteRenderer)source).sprite;
        }
    }

    public class TrailRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            text = ((TextMesh)source).text;
        }
    }
}
