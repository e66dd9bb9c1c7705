// Stand-in for UnityEngine's immediate-mode GUI: labels drawn during OnGUI are recorded, and
// EngineHost.GuiLabels holds those of the last frame.
namespace UnityEngine
{
    public static class GUI
    {
        public static void Label(Rect position, string text)
        {
            Engine.guiDrawing.Add(text);
        }
    }
}
