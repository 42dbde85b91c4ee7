/*
 * Shows which key or pad button cancels, as a UI Image background with an optional text label.
 * SetItems reads the current CANCEL binding. With a pad connected, it shows the Xbox cancel sprite
 * and hides the text. On keyboard, it sizes the background and picks an image sprite, or a long or
 * short key sprite with a label. SetAllActive toggles visibility and refreshes content only when
 * turning on. OnEnable always refreshes and then hides the box unless b_DefaultActive is set.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class KeyExplainBox_Skip : MonoBehaviour
{
    public Image sprr_background;
    public TextMeshProUGUI txt_Key;

    public bool b_DefaultActive;
    /// <summary>
    /// Holds the last visibility set through SetAllActive or SetAllFalse, so repeat calls with the
    /// same value do nothing.
    /// </summary>
    public bool b_isActive;

    #region KeySize

    // txt RectSize
    Vector2 TextVect = new Vector2(80f, 40f);

    // sprr buffer size
    Vector2 shortBackVect = new Vector2(50f, 50f);
    /// <summary>
    /// Same height as the short box but twice as wide, for keys whose label needs more room.
    /// </summary>
    Vector2 longBackVect = new Vector2(100f, 50f);
    Vector2 xboxBaseVect = new Vector2(50f, 50f);

    int fontsize = 20;

    #endregion

    private void OnEnable()
    {
        SetItems();

        if (!b_DefaultActive)
            SetAllFalse();
    }

    void SetFontSize(int _Size)
    {
        txt_Key.fontSize = _Size;
    }

    public void SetItems()
    {
        KeyCode keycode = Singleton<KeyResource>.Instance.GetCurrentKeyCode(KEY.CANCEL);

        txt_Key.text = string.Empty;
        txt_Key.rectTransform.sizeDelta = TextVect;

        SetFontSize(fontsize);

        if (Singleton<KeyMappingManager>.Instance.ConnectPad())
        {
            sprr_background.rectTransform.sizeDelta = xboxBaseVect;
            sprr_background.rectTransform.localPosition = Vector2.zero;

            txt_Key.enabled = false;
            sprr_background.sprite = Singleton<KeyResource>.Instance.spr_XBox_Cancel;
        }
        else // Keyboard
        {
            SetFontSize(fontsize);
            txt_Key.enabled = true;
            // Exclaim and None count as no usable binding: the background keeps its previous
            // sprite and size, and the text stays empty from the reset above.
            if (keycode != KeyCode.Exclaim && keycode != KeyCode.None)
            {
                sprr_background.rectTransform.sizeDelta = shortBackVect;

                // Image keys show only a sprite, so the label stays empty.
                if (Singleton<KeyResource>.Instance.IsImgKey(keycode))
                {
                    sprr_background.sprite = Singleton<KeyResource>.Instance.GetImgKeySprite(keycode);
                }
                else if (Singleton<KeyResource>.Instance.IsLongKey(keycode))
                {
                    sprr_background.rectTransform.sizeDelta = longBackVect;

                    sprr_background.sprite = Singleton<KeyResource>.Instance.spr_Key_Long;
                    txt_Key.text = Singleton<KeyResource>.Instance.GetLongKeyString(keycode);
                }
                else if (Singleton<KeyResource>.Instance.IsShortKey(keycode))
                {
                    sprr_background.sprite = Singleton<KeyResource>.Instance.spr_Key_Short;
                    txt_Key.text = Singleton<KeyResource>.Instance.GetShortKeyString(keycode);
                }
                else
                {
                    // A key outside all three groups keeps the short size set above and its
                    // previous sprite.
                    Debug.Log(keycode.ToString());
                    Debug.LogError("사용불가능한 키입니다!!!!!!");
                }
            }
        }

        // Font and colour are applied on both the pad path and the keyboard path, using the
        // current language option.
        txt_Key.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Key.color = Singleton<FontManager>.Instance.GetUIFontColor_White();

    }

    void SetAll(bool _active)
    {
        sprr_background.enabled = _active;
        // The text is hidden through its whole GameObject, so enabling the text component in
        // SetItems does not show it while the box is off.
        txt_Key.gameObject.SetActive(_active);
    }

    public void SetAllActive(bool _active)
    {
        // Only a real change does anything. Turning on re-runs SetItems, so a binding or pad
        // change made since the last show is picked up.
        if (b_isActive != _active)
        {
            b_isActive = _active;

            SetAll(_active);

            if (_active)
                SetItems();
            else
            { }
        }
    }

    public void SetAllFalse()
    {
        // Sets the hidden state without the change check. After this, the first SetAllActive(true)
        // always passes that check.
        b_isActive = false;
        SetAll(false);
    }

}
