/*
 * Shows the binding of one configurable action as a UI Image, a text label and a separate xboxImg.
 * SetItems resolves the action in key to either a pad sprite or a keyboard key sprite. With a pad
 * connected, the switch on key picks the Xbox sprite and hides the label; four actions get a
 * larger box. On keyboard, it picks an image, long or short key sprite and fills the label for
 * text keys. SetAllActive shows or hides everything and refreshes on show. OnEnable refreshes and
 * then hides unless b_DefaultActive is set.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class KeyExplainBox_UI : MonoBehaviour
{
    public Image sprr_background;
    public TextMeshProUGUI txt_Key;
    public Image xboxImg;

    public bool b_DefaultActive;

    /// <summary>
    /// Selects both the pad sprite in the switch and the keyboard key looked up through
    /// KeyResource.
    /// </summary>
    public KEY key;

    public bool b_isActive;

    public Object_Moveable moveable;

    #region KeySize

    // txt RectSize
    Vector2 TextVect = new Vector2(120f, 60f);

    // sprr buffer size
    Vector2 shortBackVect = new Vector2(70f, 70f);
    Vector2 longBackVect = new Vector2(140f, 70f);
    Vector2 xboxBaseVect =  new Vector2(70f, 70f);

    /// <summary>
    /// Larger pad box used for DASH, TRANSFORM, WEAPON_L and WEAPON_R instead of the 70x70 base.
    /// </summary>
    Vector2 xboxTBBaseVect = new Vector2(100f, 100f);
    /// <summary>
    /// Zero, so these four cases end at the same local origin the pad path sets first; only the
    /// size differs.
    /// </summary>
    Vector2 xboxTBBasePos = Vector2.zero;

    /// <summary>
    /// Bounds for TextMeshPro auto sizing: labels shrink as low as 20 to fit the 120x60 text rect
    /// and never grow past 36.
    /// </summary>
    int fontsize_Max = 36;
    int fontsize_Min = 20;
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
        KeyCode keycode = Singleton<KeyResource>.Instance.GetCurrentKeyCode(key);

        txt_Key.text = string.Empty;
        // Auto sizing is turned on every refresh, so the drawn size is chosen within the min and
        // max set next rather than fixed at the 36 assigned below.
        txt_Key.enableAutoSizing = true;
        txt_Key.fontSizeMax = fontsize_Max;
        txt_Key.fontSizeMin = fontsize_Min;
        txt_Key.rectTransform.sizeDelta = TextVect;

        SetFontSize(36);

        if (Singleton<KeyMappingManager>.Instance.ConnectPad())
        {
            // Every pad case starts from the 70x70 box at the local origin, which also clears any
            // larger size left from an earlier refresh.
            sprr_background.rectTransform.sizeDelta = xboxBaseVect;
            sprr_background.rectTransform.localPosition = Vector2.zero;

            // Positive and Negative reuse the jump and potion sprites. A KEY value not listed
            // keeps the previous sprite and leaves the enabled state of the label and xboxImg
            // unchanged.
            switch (key)
            {
                case KEY.UP:
                    xboxImg.enabled = false;
                    txt_Key.enabled = false;
                    sprr_background.sprite = Singleton<KeyResource>.Instance.spr_XBox_Up;
                    break;
                case KEY.DOWN:
                    xboxImg.enabled = false;
                    txt_Key.enabled = false;
                    sprr_background.sprite = Singleton<KeyResource>.Instance.spr_XBox_Down;
                    break;
                case KEY.LEFT:
                    xboxImg.enabled = false;
                    txt_Key.enabled = false;
                    sprr_background.sprite = Singleton<KeyResource>.Instance.spr_XBox_Left;
                    break;
                case KEY.RIGHT:
                    xboxImg.enabled = false;
                    txt_Key.enabled = false;
                    sprr_background.sprite = Singleton<KeyResource>.Instance.spr_XBox_Right;
                    break;
                case KEY.JUMP:
                    xboxImg.enabled = false;
                    txt_Key.enabled = false;
                    sprr_background.sprite = Singleton<KeyResource>.Instance.spr_XBox_Jump;
                    break;
                case KEY.ATTACK:
                    xboxImg.enabled = false;
                    txt_Key.enabled = false;
                    sprr_background.sprite = Singleton<KeyResource>.Instance.spr_XBox_Attack;
                    break;
                // DASH sets the 100x100 size after the sprite, overriding the 70x70 base for this
                // action.
                case KEY.DASH:
                    sprr_background.sprite = Singleton<KeyResource>.Instance.spr_XBox_Dash;
                    sprr_background.rectTransform.sizeDelta = xboxTBBaseVect;
                    sprr_background.rectTransform.localPosition = xboxTBBasePos;
                    xboxImg.enabled = false;
                    txt_Key.enabled = false;
                    break;
                case KEY.TRANSFORM:
                    sprr_background.sprite = Singleton<KeyResource>.Instance.spr_XBox_Transform;
                    sprr_background.rectTransform.sizeDelta = xboxTBBaseVect;
                    sprr_background.rectTransform.localPosition = xboxTBBasePos;
                    xboxImg.enabled = false;
                    txt_Key.enabled = false;
                    break;
                case KEY.POTION:
                    xboxImg.enabled = false;
                    txt_Key.enabled = false;
                    sprr_background.sprite = Singleton<KeyResource>.Instance.spr_XBox_Potion;
                    break;
                case KEY.SKILL:
                    xboxImg.enabled = false;
                    txt_Key.enabled = false;
                    sprr_background.sprite = Singleton<KeyResource>.Instance.spr_XBox_Skill;
                    break;
                case KEY.MAP:
                    xboxImg.enabled = false;
                    txt_Key.enabled = false;
                    sprr_background.sprite = Singleton<KeyResource>.Instance.spr_XBox_Map;
                    break;
                case KEY.CANCEL:
                    xboxImg.enabled = false;
                    txt_Key.enabled = false;
                    sprr_background.sprite = Singleton<KeyResource>.Instance.spr_XBox_Cancel;
                    break;
                case KEY.WEAPON_L:
                    sprr_background.sprite = Singleton<KeyResource>.Instance.spr_XBox_WeaponL;
                    sprr_background.rectTransform.sizeDelta = xboxTBBaseVect;
                    sprr_background.rectTransform.localPosition = xboxTBBasePos;
                    xboxImg.enabled = false;
                    txt_Key.enabled = false;
                    break;
                case KEY.WEAPON_R:
                    sprr_background.sprite = Singleton<KeyResource>.Instance.spr_XBox_WeaponR;
                    sprr_background.rectTransform.sizeDelta = xboxTBBaseVect;
                    sprr_background.rectTransform.localPosition = xboxTBBasePos;
                    xboxImg.enabled = false;
                    txt_Key.enabled = false;
                    break;
                case KEY.Positive:
                    xboxImg.enabled = false;
                    txt_Key.enabled = false;
                    sprr_background.sprite = Singleton<KeyResource>.Instance.spr_XBox_Jump;
                    break;
                case KEY.Negative:
                    xboxImg.enabled = false;
                    txt_Key.enabled = false;
                    sprr_background.sprite = Singleton<KeyResource>.Instance.spr_XBox_Potion;
                    break;
            }
        }
        else // Keyboard
        {
            SetFontSize(36);
            // xboxImg is turned off on the keyboard path as well; no branch of this method turns
            // it on, only SetAll does.
            xboxImg.enabled = false;
            txt_Key.enabled = true;
            // Exclaim and None count as no usable binding, so the background keeps its previous
            // sprite and size and the label stays empty.
            if (keycode != KeyCode.Exclaim && keycode != KeyCode.None)
            {
                sprr_background.rectTransform.sizeDelta = shortBackVect;

                // Image keys draw their own sprite and leave the label empty.
                if (Singleton<KeyResource>.Instance.IsImgKey(keycode))
                {
                    sprr_background.sprite = Singleton<KeyResource>.Instance.GetImgKeySprite(keycode);
                }
                else if (Singleton<KeyResource>.Instance.IsLongKey(keycode))
                {
                    // Long keys widen the box to 140x70 to fit a longer label; short keys keep the
                    // 70x70 set above.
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
                    // Unsupported keys are logged; the box keeps the short size with its previous
                    // sprite.
                    Debug.Log(keycode.ToString());
                    Debug.LogError("사용불가능한 키입니다!!!!!!");
                }
            }
        }

        // Font and colour come from the current language option and are applied on both paths.
        txt_Key.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Key.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
    }

    /// <summary>
    /// The images are toggled as components but the text through its GameObject. A label enabled in
    /// SetItems therefore stays hidden while the box is off.
    /// </summary>
    void SetAll(bool _active)
    {
        sprr_background.enabled = _active;
        xboxImg.enabled = _active;
        txt_Key.gameObject.SetActive(_active);
    }

    public void SetAllActive(bool _active)
    {
        // Only a change of state does anything. Turning on re-runs SetItems so the current binding
        // and pad state are shown.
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
        // Skips the change check. OnEnable relies on this, and afterwards the first
        // SetAllActive(true) always passes.
        b_isActive = false;
        SetAll(false);
    }
}
