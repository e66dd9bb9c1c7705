// Stand-in for UnityEngine's Rect: position and size, with its centre.
namespace UnityEngine
{
    /// <summary>
    /// Position and size; center adds half the width and height.
    /// </summary>
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public Vector2 center
        {
            get { return new Vector2(x + width / 2f, y + height / 2f); }
        }
    }
}
