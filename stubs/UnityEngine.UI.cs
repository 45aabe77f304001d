// Stand-in for the Unity engine's UI (UnityEngine.UI): only the members that the game's scripts
// call. Nothing is drawn; the host reads what a text or image would show.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }
}
