// Stand-in for the Unity engine's UnityEngine.UI, not the engine: the members that src/ calls.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color;
        public int fontSize;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class InputField : Component
    {
        public string text = "";
        public Text textComponent = new Text();
    }
}
