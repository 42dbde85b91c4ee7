/*
 * Fills a reward panel that has a localized title and two reward rows, one for coins and one for
 * the specific reward. Each name and amount text gets the bold UI font for the current language
 * and the black UI colour. The amounts then decide which rows are visible and where they sit. Each
 * position takes its x from one of three column anchors and its y from one of three row anchors.
 * Two rows use the upper and lower anchors, and a single row uses the middle anchor.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class NPC_SoulGuideReward : MonoBehaviour
{
    /// <summary>
    /// Key passed to JsonLoader.GetString: index 0 gives the title, 1 the coin name and 2 the
    /// specific name.
    /// </summary>
    private const string str_SoulGuideRewardPath = "ETC/jsonSoulGuide";

    public TextMeshProUGUI txt_Title;

    public Image img_Coin;
    public TextMeshProUGUI txt_CoinName;
    public TextMeshProUGUI txt_CoinAmount;

    public Image img_Specific;
    public TextMeshProUGUI txt_SpecificName;
    public TextMeshProUGUI txt_SpecificAmount;

    /// <summary>
    /// Only the x coordinate of these anchors is read, giving the columns for the image, the name
    /// and the amount.
    /// </summary>
    public Transform tr_ImgPos_X;
    public Transform tr_NamePos_X;
    public Transform tr_AmountPos_X;

    /// <summary>
    /// Only the y coordinate is read: YPos0 places a lone row, while YPos1 and YPos2 hold the coin
    /// and specific rows when both are shown.
    /// </summary>
    public Transform tr_YPos0;
    public Transform tr_YPos1;
    public Transform tr_YPos2;
    
    /// <summary>
    /// All texts are filled before visibility is chosen, so a hidden row still holds the latest
    /// values.
    /// </summary>
    public void SetAll(int _CoinAmount, int _SpecificAmount)
    {
        txt_Title.text = JsonLoader.GetString(0, str_SoulGuideRewardPath);

        txt_CoinName.text = JsonLoader.GetString(1, str_SoulGuideRewardPath);
        txt_CoinName.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_CoinName.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();

        txt_CoinAmount.text = _CoinAmount.ToString();
        txt_CoinAmount.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_CoinAmount.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();

        txt_SpecificName.text = JsonLoader.GetString(2, str_SoulGuideRewardPath);
        txt_SpecificName.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_SpecificName.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();

        txt_SpecificAmount.text = _SpecificAmount.ToString();
        txt_SpecificAmount.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_SpecificAmount.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();

        // Traced cases: (5,3) shows both rows, coin on YPos1 and specific on YPos2; (0,3) shows
        // only specific on YPos0; (5,0) shows only coin on YPos0; (0,0) takes the coin-zero branch
        // and shows the specific row with 0.
        if (_CoinAmount > 0 && _SpecificAmount > 0)
        {
            img_Coin.gameObject.SetActive(true);
            txt_CoinName.gameObject.SetActive(true);
            txt_CoinAmount.gameObject.SetActive(true);
            img_Specific.gameObject.SetActive(true);
            txt_SpecificName.gameObject.SetActive(true);
            txt_SpecificAmount.gameObject.SetActive(true);

            // The two-argument Vector3 constructor sets z to 0, so every placed element ends at z
            // = 0.
            img_Coin.transform.position = new Vector3(tr_ImgPos_X.position.x, tr_YPos1.position.y);
            txt_CoinName.transform.position = new Vector3(tr_NamePos_X.position.x, tr_YPos1.position.y);
            txt_CoinAmount.transform.position = new Vector3(tr_AmountPos_X.position.x, tr_YPos1.position.y);

            img_Specific.transform.position = new Vector3(tr_ImgPos_X.position.x, tr_YPos2.position.y);
            txt_SpecificName.transform.position = new Vector3(tr_NamePos_X.position.x, tr_YPos2.position.y);
            txt_SpecificAmount.transform.position = new Vector3(tr_AmountPos_X.position.x, tr_YPos2.position.y);
        }
        else if (_CoinAmount.Equals(0))
        {
            img_Coin.gameObject.SetActive(false);
            txt_CoinName.gameObject.SetActive(false);
            txt_CoinAmount.gameObject.SetActive(false);
            img_Specific.gameObject.SetActive(true);
            txt_SpecificName.gameObject.SetActive(true);
            txt_SpecificAmount.gameObject.SetActive(true);

            img_Specific.transform.position = new Vector3(tr_ImgPos_X.position.x, tr_YPos0.position.y);
            txt_SpecificName.transform.position = new Vector3(tr_NamePos_X.position.x, tr_YPos0.position.y);
            txt_SpecificAmount.transform.position = new Vector3(tr_AmountPos_X.position.x, tr_YPos0.position.y);
        }
        else if (_SpecificAmount.Equals(0))
        {
            img_Coin.gameObject.SetActive(true);
            txt_CoinName.gameObject.SetActive(true);
            txt_CoinAmount.gameObject.SetActive(true);
            img_Specific.gameObject.SetActive(false);
            txt_SpecificName.gameObject.SetActive(false);
            txt_SpecificAmount.gameObject.SetActive(false);

            img_Coin.transform.position = new Vector3(tr_ImgPos_X.position.x, tr_YPos0.position.y);
            txt_CoinName.transform.position = new Vector3(tr_NamePos_X.position.x, tr_YPos0.position.y);
            txt_CoinAmount.transform.position = new Vector3(tr_AmountPos_X.position.x, tr_YPos0.position.y);
        }
        else
            Debug.LogError("- 값 아니면 못들어 올걸");
    }
}
