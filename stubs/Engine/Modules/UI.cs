// Stand-in for the engine's UI package (UnityEngine.UI): the components are MonoBehaviours holding
// the state the game sets and reads; nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class RawImage : Graphic
    {
    }

    public class Slider : MonoBehaviour
    {
        float current;
        // The scene's On Value Changed list: it runs when the value changes, from code or by the user.
        internal System.Action changed;

        public float value
        {
            get => current;
            set { if (current == value) return; current = value; changed?.Invoke(); }
        }
    }

    public class InputField : MonoBehaviour
    {
        internal bool focused;

        public string text { get; set; } = "";

        public void ActivateInputField()
        {
            focused = true;
        }

        public void DeactivateInputField()
        {
            focused = false;
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public Vector2 normalizedPosition { get; set; }
    }
}
