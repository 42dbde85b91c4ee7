/*
 * World-space version of the key hint, built on SpriteRenderer and TextMeshPro. It is sized
 * through the background's transform scale rather than rect sizes. SetItems resolves the action in
 * key to a pad sprite or a keyboard key sprite and only writes txt_Key. txtUI_Key is only shown or
 * hidden in SetAll. SetAllActive toggles visibility and refreshes on show. OnEnable refreshes and
 * then hides unless b_DefaultActive is set.
 */
using UnityEngine;
using TMPro;

public class KeyExplainBox : MonoBehaviour
{
    public SpriteRenderer sprr_background;
    public TextMeshPro txt_Key;
    public TextMeshProUGUI txtUI_Key;
    public SpriteRenderer xboxImg;

    public bool b_DefaultActive;

    /// <summary>
    /// Chooses both the pad sprite in the switch and the keyboard binding fetched from KeyResource.
    /// </summary>
    public KEY key;

    /// <summary>
    /// Last visibility set through SetAllActive or SetAllFalse; repeated calls with the same value
    /// are ignored.
    /// </summary>
    public bool b_isActive;

    // sprr buffer size
    Vector2 longVect = new Vector2(241f, 100f);
    Vector2 shorVect = new Vector2(97f, 100f);
    Vector2 shortTextVect = new Vector2(80f, 80f);
    Vector2 longTextVect = new Vector2(200f, 80f);
    Vector2 xboxBaseVect = new Vector2(100f, 100f);

    private void OnEnable()
    {
        SetItems();

        if(!b_DefaultActive)
            SetAllFalse();
    }

    public void SetItems()
    {
        KeyCode keycode = Singleton<KeyResource>.Instance.GetCurrentKeyCode(key);

        txt_Key.text = string.Empty;

        // Scale and position are reset on every refresh, so the enlarged, offset weapon sprite
        // from an earlier pad refresh does not carry over to other keys or to keyboard.
        sprr_background.gameObject.transform.localScale = new Vector2(1f, 1f);
        sprr_background.gameObject.transform.localPosition = Vector2.zero;

        if (Singleton<KeyMappingManager>.Instance.ConnectPad())
        {
            // The pad path fixes the text at size 6 with auto sizing off, although every listed
            // pad case then disables the text.
            txt_Key.enableAutoSizing = false;
            txt_Key.fontSize = 6f;
            // Positive and Negative reuse the jump and potion sprites. A KEY value not listed
            // keeps the previous sprite and leaves the enabled state of the text and xboxImg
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
                case KEY.DASH:
                    sprr_background.sprite = Singleton<KeyResource>.Instance.spr_XBox_Dash;
                    xboxImg.enabled = false;
                    txt_Key.enabled = false;
                    break;
                case KEY.TRANSFORM:
                    sprr_background.sprite = Singleton<KeyResource>.Instance.spr_XBox_Transform;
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
                    // Weapon buttons are drawn at 1.5x scale and shifted up 0.1. WEAPON_L moves
                    // left by 0.2 and WEAPON_R right by 0.2, mirroring each other.
                    sprr_background.gameObject.transform.localScale = new Vector2(1.5f, 1.5f);
                    sprr_background.gameObject.transform.localPosition = new Vector2(-0.2f, 0.1f);

                    xboxImg.enabled = false;
                    txt_Key.enabled = false;
                    break;
                case KEY.WEAPON_R:
                    sprr_background.sprite = Singleton<KeyResource>.Instance.spr_XBox_WeaponR;
                    sprr_background.gameObject.transform.localScale = new Vector2(1.5f, 1.5f);
                    sprr_background.gameObject.transform.localPosition = new Vector2(0.2f, 0.1f);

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
            // Keyboard text starts at 8 with auto sizing on, so TextMeshPro can fit long key names
            // inside the sprite.
            txt_Key.enableAutoSizing = true;
            txt_Key.fontSize = 8f;
            xboxImg.enabled = false;
            txt_Key.enabled = true;
            // Exclaim and None count as no usable binding: the sprite stays as before and the text
            // stays empty.
            if (keycode != KeyCode.Exclaim && keycode != KeyCode.None)
            {
                // There is no size change per key type here; the long and short sprites themselves
                // set the width.
                if (Singleton<KeyResource>.Instance.IsImgKey(keycode))
                {
                    sprr_background.sprite = Singleton<KeyResource>.Instance.GetImgKeySprite(keycode);
                }
                else if (Singleton<KeyResource>.Instance.IsLongKey(keycode))
                {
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
                    // Keys outside all three groups are logged, and the previous sprite is kept.
                    Debug.Log(keycode.ToString());
                    Debug.LogError("사용불가능한 키입니다!!!!!!");
                }
            }
        }

        // Font and colour follow the current language option on both paths.
        txt_Key.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Key.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
    }

    void SetAll(bool _active)
    {
        sprr_background.enabled = _active;
        xboxImg.enabled = _active;
        // Each text field is optional and is tested before use, so a box may carry either the
        // world-space text, the UI text or both.
        if (txt_Key)
            txt_Key.gameObject.SetActive(_active);
        if (txtUI_Key)
            txtUI_Key.gameObject.SetActive(_active);
    }

    public void SetAllActive(bool _active)
    {
        // Only a change of state does anything; turning on re-runs SetItems so the current binding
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
        // Skips the change check. OnEnable uses this to hide boxes that start inactive, and
        // afterwards the first SetAllActive(true) always passes.
        b_isActive = false;
        SetAll(false);
    }
}
