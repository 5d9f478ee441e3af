// Stand-in for the Unity engine (not the engine itself): the UI images and texts, which only keep
// what they are told to show; the host prints them.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Graphic
    {
        /// <summary>A blank placeholder, known by its name.</summary>
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }
}
