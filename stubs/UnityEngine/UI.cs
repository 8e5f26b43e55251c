// Stand-in for the Unity engine API: the UI components that the scripts use.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }
}
