// Stand-in for UnityEngine.UI.Text: the text and how it is set are data (nothing is drawn).
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }
}
