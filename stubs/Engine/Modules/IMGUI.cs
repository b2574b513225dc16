// Stand-in for the engine's immediate-mode GUI (UnityEngine.GUI, GUILayout, GUIStyle): no-ops, as
// nothing is drawn.
namespace UnityEngine
{
    public class GUIStyle
    {
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            return false;
        }
    }

    public static class GUILayout
    {
        public static void Label(string text)
        {
        }
    }
}
