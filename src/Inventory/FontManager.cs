/*
 * Each getter reads one slot with no caching or fallback, so every font array needs a slot for
 * every LangType, in enum order.
 */
using UnityEngine;
using TMPro;

// The fonts of each language (arrays indexed by LangType) and the UI text colours, as the inspector sets them.
public class FontManager : Singleton<FontManager>
{
    /// <summary>
    /// Slot n serves the language whose LangType value is n; a value past the array's end throws
    /// IndexOutOfRangeException.
    /// </summary>
    public TMP_FontAsset[] font_NormalSDF;
    public TMP_FontAsset[] font_BoldSDF;
    public TMP_FontAsset[] font_UIBoldSDF;
    public TMP_FontAsset[] font_UIExtraBoldSDF;
    public TMP_FontAsset font_Arrow;

    public Color color_UIFont_Black = Color.black;
    public Color color_UIFont_White = Color.white;

    public TMP_FontAsset GetNormalFontSDF(LangType _langType)
    {
        return font_NormalSDF[(int)_langType];
    }

    public TMP_FontAsset GetBoldFontSDF(LangType _langType)
    {
        return font_BoldSDF[(int)_langType];
    }

    public TMP_FontAsset GetUIBoldFontSDF(LangType _langType)
    {
        return font_UIBoldSDF[(int)_langType];
    }

    public TMP_FontAsset GetUIExtraBoldFontSDF(LangType _langType)
    {
        return font_UIExtraBoldSDF[(int)_langType];
    }

    public TMP_FontAsset GetArrowFont()
    {
        return font_Arrow;
    }

    public Color GetUIFontColor_Black()
    {
        return color_UIFont_Black;
    }

    public Color GetUIFontColor_White()
    {
        return color_UIFont_White;
    }
}
