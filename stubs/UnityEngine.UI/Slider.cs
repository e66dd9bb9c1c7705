// Stand-in for UnityEngine.UI's Slider: a value kept between 0 and 1.
namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        private float current;

        public float value
        {
            get { return current; }
            // The range is fixed at 0..1 here, whereas Unity clamps to minValue..maxValue.
            set { current = Mathf.Clamp(value, 0f, 1f); }
        }

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            Slider other = (Slider)source;
            current = other.current;
        }
    }
}
