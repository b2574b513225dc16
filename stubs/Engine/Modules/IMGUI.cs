// Stand-in for the engine's immediate-mode GUI (UnityEngine.GUI, GUILayout, GUIStyle): nothing is
// drawn; the labels of the last frame's OnGUI pass are kept for the player's `show` command.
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
        internal static readonly System.Collections.Generic.List<string> drawn = new System.Collections.Generic.List<string>();

        public static void Label(string text)
        {
            drawn.Add(text);
        }
    }
}
