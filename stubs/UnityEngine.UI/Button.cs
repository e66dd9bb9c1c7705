// Stand-in for UnityEngine.UI's Button: whether it is enabled, and the Graphic
// it tints. The host performs clicks by calling the handler the editor would have wired.
namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public Graphic targetGraphic { get; set; }

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            Button other = (Button)source;
            targetGraphic = cloner.Map(other.targetGraphic);
        }
    }
}
