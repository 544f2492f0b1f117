// Stand-in for the engine's UI package (UnityEngine.UI): plain state holders.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }
}

namespace UnityEngine
{
    /// <summary>The UI size of an object (only its size is used).</summary>
    public class RectTransform : Component
    {
        public Vector2 sizeDelta { get; set; }
    }
}
