// Stand-in for UnityEngine's Camera (nothing is rendered): Camera.main is the first enabled camera
// on an active object tagged "MainCamera"; pixelRect covers the whole Screen.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5f;

        public Rect pixelRect
        {
            get { return new Rect(0f, 0f, Screen.width, Screen.height); }
        }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    foreach (Camera camera in go.GetComponents<Camera>())
                    {
                        if (camera.enabled)
                        {
                            return camera;
                        }
                    }
                }
                return null;
            }
        }

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            Camera other = (Camera)source;
            orthographic = other.orthographic;
            orthographicSize = other.orthographicSize;
        }
    }
}
