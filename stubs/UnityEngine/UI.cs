// Unity engine stand-in: the UI components the game uses (Text, Image, InputField).
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public float fillAmount = 1;
        public Sprite sprite;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}
