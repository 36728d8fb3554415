// Stand-in for Unity's UI components (not Unity's code): they keep their state; nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public float fillAmount = 1;
    }

    public class GridLayoutGroup : MonoBehaviour
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    // Stand-in: GameController imports this namespace but calls nothing in it.
    public interface ILocalUser
    {
    }
}
