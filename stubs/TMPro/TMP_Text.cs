// Stand-in for TextMesh Pro's TMP_Text, TextMeshPro, TextMeshProUGUI, TMP_TextInfo and TMP_FontAsset: the text
// and its look are data. The rendered size follows a plain rule from the text last laid out (rich-text tags
// left out): width = longest line's length x fontSize x 0.5, height = number of lines x fontSize.
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        string m_text = "";
        string laidOut = "";

        public virtual string text { get { return m_text; } set { m_text = value; laidOut = value; } }
        public TMP_FontAsset font { get; set; }
        public float fontSize { get; set; } = 36f;
        public bool enableAutoSizing { get; set; }
        public float fontSizeMin { get; set; } = 18f;
        public float fontSizeMax { get; set; } = 72f;

        /// <summary>Lays out the given text (the text property stays as it is) and returns the text info.</summary>
        public TMP_TextInfo GetTextInfo(string text)
        {
            laidOut = text;
            return new TMP_TextInfo(this);
        }

        public float renderedWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in Lines()) if (line.Length > longest) longest = line.Length;
                return longest * fontSize * 0.5f;
            }
        }

        public float renderedHeight { get { return Lines().Length * fontSize; } }

        string[] Lines()
        {
            string shown = Regex.Replace(laidOut ?? "", "<[^>]*>", "");
            return shown.Length == 0 ? new string[0] : shown.Split('\n');
        }
    }

    public class TextMeshPro : TMP_Text { }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_TextInfo
    {
        public TMP_Text textComponent;
        public TMP_TextInfo(TMP_Text textComponent) { this.textComponent = textComponent; }
    }

    public class TMP_FontAsset : ScriptableObject { }
}
