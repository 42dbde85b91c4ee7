/*
 * Sets the five warp-map labels each time the map UI is enabled, so a language change shows up the
 * next time the map opens. Entries 0 to 4 of MapUI/jsonWarpMap go in order to WarpGate, Warp,
 * ZoomInOut, Move and Close, all in the current language's bold UI font and in white.
 */
using UnityEngine;
using TMPro;

/*
 * 파 일 명 : UI_WarpMap_TextSet.cs
 * 개    요 : 워프맵에서 언어에 맞는 텍스트로 변경하는 스크립트
 */
public class UI_WarpMap_TextSet : MonoBehaviour
{
    //경로.
    private const string uiTextPath = "MapUI/jsonWarpMap";

    public TextMeshProUGUI txt_WarpGate;
    public TextMeshProUGUI txt_Warp;
    public TextMeshProUGUI txt_ZoomInOut;
    public TextMeshProUGUI txt_Move;
    public TextMeshProUGUI txt_Close;

    private void OnEnable()
    {

        // These indices must follow the order of entries in the text data; reordering the data
        // swaps the labels here.
        this.txt_WarpGate.text = JsonLoader.GetString(0, uiTextPath);
        this.txt_WarpGate.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        this.txt_WarpGate.color = Singleton<FontManager>.Instance.GetUIFontColor_White();

        this.txt_Warp.text = JsonLoader.GetString(1, uiTextPath);     
        this.txt_Warp.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        this.txt_Warp.color = Singleton<FontManager>.Instance.GetUIFontColor_White();

        this.txt_ZoomInOut.text = JsonLoader.GetString(2, uiTextPath);
        this.txt_ZoomInOut.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        this.txt_ZoomInOut.color = Singleton<FontManager>.Instance.GetUIFontColor_White();

        this.txt_Move.text = JsonLoader.GetString(3, uiTextPath);
        this.txt_Move.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        this.txt_Move.color = Singleton<FontManager>.Instance.GetUIFontColor_White();

        this.txt_Close.text = JsonLoader.GetString(4, uiTextPath);
        this.txt_Close.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        this.txt_Close.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
    }
}
