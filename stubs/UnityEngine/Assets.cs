// Stand-ins for UnityEngine's asset types, as plain data holders: Texture/Texture2D and Sprite
// (named placeholders; a sprite is one world unit square), Shader (a name), Material (its shader
// and main texture), AudioClip (a name and a length) and TextAsset (text and bytes of a file).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
        public Bounds bounds
        {
            get { return new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f)); }
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();

        private Shader()
        {
        }

        public static Shader Find(string name)
        {
            if (!known.TryGetValue(name, out Shader shader))
            {
                shader = new Shader { name = name };
                known[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        internal Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Shader shader { get; }

        public Texture mainTexture { get; set; }
    }

    public class AudioClip : Object
    {
        // Seconds of sound; a placeholder loaded from Resources has none.
        public float length { get; private set; }
    }

    public class TextAsset : Object
    {
        private readonly byte[] data;

        internal TextAsset(string text, byte[] bytes)
        {
            this.text = text;
            data = bytes;
        }

        public string text { get; }

        public byte[] bytes
        {
            get { return (byte[])data.Clone(); }
        }

        public override string ToString()
        {
            return text;
        }
    }
}
