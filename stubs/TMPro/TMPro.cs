// Stand-in for the TextMeshPro package (TMPro): text components as plain state holders.
using UnityEngine;

namespace TMPro
{
    public enum FontStyles { Normal = 0, Bold = 1 }

    public class TMP_FontAsset : Object { }

    public class TMP_Text : MonoBehaviour
    {
        public string text { get; set; } = "";
        public TMP_FontAsset font { get; set; }
        public float fontSize { get; set; } = 36f;
        public FontStyles fontStyle { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class TextMeshPro : TMP_Text { }

    public class TextMeshProUGUI : TMP_Text { }

    /// <summary>Checks each character typed into an input field.</summary>
    public abstract class TMP_InputValidator : Object
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
