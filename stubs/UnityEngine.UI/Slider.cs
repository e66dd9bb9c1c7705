// Stand-in for UnityEngine.UI's Slider: a value kept between minValue and maxValue (0..1 by
// default).
namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        private float min;
        private float max = 1f;
        private float current;

        public float minValue
        {
            get { return min; }
            set
            {
                min = value;
                current = Mathf.Clamp(current, min, max);
            }
        }

        public float maxValue
        {
            get { return max; }
            set
            {
                max = value;
                current = Mathf.Clamp(current, min, max);
            }
        }

        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp(value, min, max); }
        }

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            Slider other = (Slider)source;
            min = other.min;
            max = other.max;
            current = other.current;
        }
    }
}
