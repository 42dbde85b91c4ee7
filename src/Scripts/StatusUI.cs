/*
 * Drives the player status HUD: HP and MP bars sized from max stats, plus potion, weapon-key and
 * coin readouts, all read from the StaticDataManager singleton. Awake either builds and shows
 * every element or hides them, depending on whether a PlayerBase singleton exists; the Init
 * methods can be called again later to refresh the display. A damage flash is a three-phase
 * coroutine that fades the Damaged images up, holds them, then fades them down. Its timers advance
 * only while stoptime is 1, which StopManager toggles through StopInterface. Trigger zones call
 * the two PlayerCovered methods to move the widgets between top and bottom anchor positions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using TMPro;

public class StatusUI : Singleton<StatusUI>, StopInterface
{
    /// <summary>
    /// Multiplier on the flash timers: 1 while running, 0 after StopObject, so a paused game
    /// freezes the flash mid-fade.
    /// </summary>
    public int stoptime = 1;

    public GameObject HUD;
    /// <summary>
    /// Set only by OnAll and OffAll; OnExceptMP leaves it unchanged.
    /// </summary>
    public bool b_isOn;

    [Tooltip("HP")]
    public GameObject HP;
    public GameObject HP_Frame_L;
    public GameObject HP_Frame_M;
    public GameObject HP_Frame_R;
    public GameObject HP_Fill_HP;
    public GameObject HP_Fill_Back;
    public RectTransform rect_HP_Frame_M;
    public RectTransform rect_HP_Fill_HP;
    public RectTransform rect_HP_Fill_Back;
    public Image img_HP_Frame_L;
    public Image img_HP_Frame_M;
    public Image img_HP_Frame_R;
    public Image img_HP_Fill_HP;
    public Image img_HP_Fill_Back;
    /// <summary>
    /// Derived bar geometry, recomputed by InitHP each call; these fields are not meant to be set
    /// in the inspector.
    /// </summary>
    Vector2 HP_Fill_Width;
    Vector2 HP_Frame_M_Width;
    [Tooltip("HP Bar 얘 기준으로 위치 조정 알아서 될거임")]
    public Vector2 HP_Frame_L_pos;
    [Tooltip("프레임 자체가 완전히 사각형을 감싸는 형태가 아니기 때문에 사용하는 OffSet. x에 2넣으면됨")]
    public Vector2 HP_Frame_Offset;
    Vector2 HP_Frame_M_pos;
    Vector2 HP_Frame_R_pos;
    Vector2 HP_Fill_pos;
    public Image Slider_HP;
    public TextMeshProUGUI txt_Hp;
    public GameObject BonusHPBox;
    public Image[] Img_BonusHp;

    [Tooltip("MP")]
    public GameObject MP;
    public GameObject MP_Frame_L;
    public GameObject MP_Frame_M;
    public GameObject MP_Frame_R;
    public GameObject MP_Fill_MP;
    public GameObject MP_Fill_Pre;
    public GameObject MP_Fill_Back;
    public RectTransform rect_MP_Frame_M;
    public RectTransform rect_MP_Fill_MP;
    public RectTransform rect_MP_Fill_Pre;
    public RectTransform rect_MP_Fill_Back;
    public Image img_MP_Frame_L;
    public Image img_MP_Frame_M;
    public Image img_MP_Frame_R;
    public Image img_MP_Fill_MP;
    public Image img_MP_Fill_Pre;
    public Image img_MP_Fill_Back;
    Vector2 MP_Fill_Width;
    Vector2 MP_Frame_M_Width;
    [Tooltip("MP Bar 얘 기준으로 위치 조정 알아서 될거임")]
    public Vector2 MP_Frame_L_pos;
    [Tooltip("프레임 자체가 완전히 사각형을 감싸는 형태가 아니기 때문에 사용하는 OffSet. x에 2넣으면됨")]
    public Vector2 MP_Frame_Offset;
    Vector2 MP_Frame_M_pos;
    Vector2 MP_Frame_R_pos;
    Vector2 MP_Fill_pos;
    public Image Slider_MP;
    public TextMeshProUGUI txt_Mp;
    public Image Slider_PreMP;


    [Tooltip("Potion")]
    public GameObject Potion;
    public Image img_Potion;
    public TextMeshProUGUI txt_Potion;
    /// <summary>
    /// Indexed by ItemSellerData.i_PotionLevel, so it needs an entry for every potion level that
    /// can occur.
    /// </summary>
    public Sprite[] spr_Potion;

    [Tooltip("Weapon")]
    public GameObject Weapon;
    public Image img_Weapon;
    public TextMeshProUGUI txt_Weapon;

    [Tooltip("Coin")]
    public GameObject Coin;
    public Image img_Coin;
    public TextMeshProUGUI txt_Coin;

    /// <summary>
    /// The timing fields below are in seconds of unpaused time; f_AlphaChangeSpeed is alpha gained
    /// or lost per second in the fade phases, and f_MaxAlpha caps the alpha.
    /// </summary>
    [Tooltip("Damged")]
    public Image[] Damaged;
    public float f_UpperTime;
    public float f_DelayTime;
    public float f_DownerTime;
    public float f_MaxAlpha;
    public float f_AlphaChangeSpeed;
    /// <summary>
    /// Guards SetDamaged so only one flash runs at a time; cleared when the coroutine's last phase
    /// ends.
    /// </summary>
    bool isAlphaChange;

    /// <summary>
    /// Indexed directly by n_CurrentWeapon in InitWeapon, which is why Awake expects exactly 8
    /// entries to match weapon slots 0 to 7.
    /// </summary>
    [Tooltip("Library")]
    public Sprite[] sprite_Weapon;

    //--- UiPosition
    //---X : -890, -740, -550
    //---Y : 490, 420, 330
    public Vector3 HPDefaultPos = new Vector3(-890.0f, 490.0f, 0.0f);
    public Vector3 MPDefaultPos = new Vector3(-890.0f, 420.0f, 0.0f);
    public Vector3 WeaponDefaultPos = new Vector3(-895.0f, 330.0f, 0.0f);
    public Vector3 ItemDefaultPos = new Vector3(-740.0f, 330.0f, 0.0f);
    public Vector3 CoinDefaultPos = new Vector3(-550.0f, 330.0f, 0.0f);
    public Vector3 HPDownPos = new Vector3(-890.0f, -315.0f, 0.0f);
    public Vector3 MPDownPos = new Vector3(-890.0f, -385.0f, 0.0f);
    public Vector3 WeaponDownPos = new Vector3(-895.0f, -475.0f, 0.0f);
    public Vector3 ItemDownPos = new Vector3(-740.0f, -475.0f, 0.0f);
    public Vector3 CoinDownPos = new Vector3(-550.0f, -475.0f, 0.0f);
    string tmpstring;
    public Coroutine _CoroutineDamagedTwinkle;

    private void Awake()
    {
        SetStopInterFace();

        // Only logs; execution continues, so a short array fails later at the sprite lookup in
        // InitWeapon.
        if(sprite_Weapon.Length != 8)
        {
            Debug.LogError("Plz Check WeaponSprite Length");
        }
        // With no player in the scene the HUD is hidden and the Init methods never run, so their
        // StaticDataManager reads are skipped.
        if(Singleton<PlayerBase>.Instance)
        {
            InitAll();
            OnAll();
        }
        else
        {
            OffAll();
        }
    }

    /// <summary>
    /// InitPotion runs after HP and MP, so its HUDOn/HUDOff result decides whether the whole HUD is
    /// visible.
    /// </summary>
    public void InitAll()
    {
        InitHP();
        InitBounusHP();
        InitMP();
        InitPotion();
        InitSpecific();
        InitCoin();
        InitWeapon();
    }

    public void InitHP()
    {
        // Width is 4 px per max HP. With MaxHP 50 and HP_Frame_Offset.x 2, the fill is 200 wide,
        // the middle frame is 84 wide, and the fill and middle frame are centred at L.x + 72. The
        // right cap sits at L.x + 144 and the bonus box at L.x + 204.
        HP_Fill_Width = new Vector2( Singleton<StaticDataManager>.Instance.playerstatusdata.n_MaxHP * 4, 51.5f);
        HP_Frame_M_Width = new Vector2( HP_Fill_Width.x - 120 + HP_Frame_Offset.x * 2, 60);
        HP_Fill_pos = new Vector2( HP_Frame_L_pos.x + HP_Fill_Width.x * 0.5f - 30.0f + HP_Frame_Offset.x, HP_Frame_L_pos.y );
        HP_Frame_R_pos = new Vector2( HP_Frame_L_pos.x + HP_Fill_Width.x - 60 + HP_Frame_Offset.x * 2, HP_Frame_L_pos.y);
        HP_Frame_M_pos = new Vector2(HP_Fill_pos.x, HP_Frame_L_pos.y);

        HP_Frame_L.transform.localPosition = HP_Frame_L_pos;
        HP_Frame_R.transform.localPosition = HP_Frame_R_pos;
        HP_Frame_M.transform.localPosition = HP_Frame_M_pos;
        rect_HP_Frame_M.sizeDelta = HP_Frame_M_Width;
        HP_Fill_HP.transform.localPosition = HP_Fill_pos;
        rect_HP_Fill_HP.sizeDelta = HP_Fill_Width;
        HP_Fill_Back.transform.localPosition = HP_Fill_pos;
        rect_HP_Fill_Back.sizeDelta = HP_Fill_Width;
        BonusHPBox.transform.localPosition = new Vector2(HP_Frame_R_pos.x + 60, HP_Frame_L_pos.y);

        float tmpCurrentValue = (float)Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentHP;
        float tmpMaxValue = (float)Singleton<StaticDataManager>.Instance.playerstatusdata.n_MaxHP;
        // Bar fill is the current/max ratio, e.g. 30 of 50 HP gives 0.6.
        float tmpF = tmpCurrentValue / tmpMaxValue;
        Slider_HP.fillAmount = tmpF;

        txt_Hp.text = Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentHP.ToString() + " / " + Singleton<StaticDataManager>.Instance.playerstatusdata.n_MaxHP.ToString();
        txt_Hp.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Hp.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();
    }

    public void InitBounusHP()
    {
        for (int i = 0; i < Img_BonusHp.Length; ++i)
        {
            // 보너스 하트 UI 초기화 
            Img_BonusHp[i].gameObject.SetActive(false);
        }
    }

    public void InitMP()
    {
        // Same layout maths as InitHP but with the MP offset and three stacked fills (MP, Pre,
        // Back).
        MP_Fill_Width = Calc.CVector2( Singleton<StaticDataManager>.Instance.playerstatusdata.n_MaxMP * 4, 51.5f);
        MP_Frame_M_Width = Calc.CVector2( MP_Fill_Width.x - 120 + MP_Frame_Offset.x * 2, 60);
        MP_Fill_pos = Calc.CVector2( MP_Frame_L_pos.x + MP_Fill_Width.x * 0.5f - 30.0f + MP_Frame_Offset.x, MP_Frame_L_pos.y);
        MP_Frame_R_pos = Calc.CVector2( MP_Frame_L_pos.x + MP_Fill_Width.x - 60 + MP_Frame_Offset.x * 2, MP_Frame_L_pos.y);
        MP_Frame_M_pos = Calc.CVector2(MP_Fill_pos.x, MP_Frame_L_pos.y);

        MP_Frame_L.transform.localPosition = MP_Frame_L_pos;
        MP_Frame_R.transform.localPosition = MP_Frame_R_pos;
        MP_Frame_M.transform.localPosition = MP_Frame_M_pos;
        rect_MP_Frame_M.sizeDelta = MP_Frame_M_Width;
        MP_Fill_MP.transform.localPosition = MP_Fill_pos;
        rect_MP_Fill_MP.sizeDelta = MP_Fill_Width;
        MP_Fill_Pre.transform.localPosition = MP_Fill_pos;
        rect_MP_Fill_Pre.sizeDelta = MP_Fill_Width;
        MP_Fill_Back.transform.localPosition = MP_Fill_pos;
        rect_MP_Fill_Back.sizeDelta = MP_Fill_Width;

        float tmpCurrentValue = (float)Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentMP;
        // The Pre bar shows current MP plus n_DirtManaCount, so it reaches at least as far as the
        // MP bar whenever that count is not negative.
        float tmpPreCurrentValue = tmpCurrentValue + Singleton<StaticDataManager>.Instance.playerstatusdata.n_DirtManaCount;
        float tmpMaxValue = (float)Singleton<StaticDataManager>.Instance.playerstatusdata.n_MaxMP;
        float tmpF = tmpCurrentValue / tmpMaxValue;
        float tmpPreF = tmpPreCurrentValue / tmpMaxValue;

        Slider_MP.fillAmount = tmpF;
        Slider_PreMP.fillAmount = tmpPreF;
        txt_Mp.text = Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentMP.ToString() + " / " + Singleton<StaticDataManager>.Instance.playerstatusdata.n_MaxMP.ToString();
        txt_Mp.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Mp.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();
    }

    public void InitPotion()
    {
        if(Singleton<StaticDataManager>.Instance)
        {
            // Ability slot 12 and the player's b_isStatusUIOn flag must both be true, or the whole
            // HUD object is hidden, not just the potion.
            if(Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[12].b_Enabled == true && Singleton<PlayerBase>.Instance._Status.b_isStatusUIOn == true)
            {
                HUDOn();
                // Both branches pick the same sprite for the current potion level; only the tint
                // differs, gray when no potions are left.
                if (Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[0].n_CurrentItem <= 0)
                {
                    img_Potion.sprite = spr_Potion[Singleton<ItemSellerData>.Instance.i_PotionLevel];
                    img_Potion.color = Color.gray;
                }
                else
                {
                    img_Potion.sprite = spr_Potion[Singleton<ItemSellerData>.Instance.i_PotionLevel];
                    img_Potion.color = Color.white;
                }

                txt_Potion.text = Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[0].n_CurrentItem.ToString();
                txt_Potion.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
                txt_Potion.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();
            }
            else
            {
                HUDOff();
            }
            
        }
        else
        {
            HUDOff();
        }
    }

    public void InitSpecific()
    {

    }

    public void InitCoin()
    {
        txt_Coin.text = Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentCoin.ToString();
        txt_Coin.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Coin.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();
    }

    /// <summary>
    /// Shows the key bound to the current weapon slot; slot 7 shows the transformation key rather
    /// than a weapon-change key.
    /// </summary>
    public void InitWeapon()
    {
        tmpstring = null;

        switch (Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentWeapon)
        {
            case 0:
                tmpstring = Singleton<KeyMappingManager>.Instance.weaponChange_1.ToString();
                break;
            case 1:
                tmpstring = Singleton<KeyMappingManager>.Instance.weaponChange_2.ToString();
                break;
            case 2:
                tmpstring = Singleton<KeyMappingManager>.Instance.weaponChange_3.ToString();
                break;
            case 3:
                tmpstring = Singleton<KeyMappingManager>.Instance.weaponChange_4.ToString();
                break;
            case 4:
                tmpstring = Singleton<KeyMappingManager>.Instance.weaponChange_5.ToString();
                break;
            case 5:
                tmpstring = Singleton<KeyMappingManager>.Instance.weaponChange_6.ToString();
                break;
            case 6:
                tmpstring = Singleton<KeyMappingManager>.Instance.weaponChange_7.ToString();
                break;
            case 7:
                tmpstring = Singleton<KeyMappingManager>.Instance.transformation.ToString();
                break;
        }
        // Strips the prefix from key names so a binding printed as Alpha3 shows as 3.
        tmpstring = tmpstring.Replace("Alpha", string.Empty);
        txt_Weapon.text = tmpstring;
        txt_Weapon.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Weapon.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();

        img_Weapon.sprite = sprite_Weapon[ Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentWeapon];
        // Resizes the image to the sprite's pixel size, so sprites of different shapes are not
        // stretched to one box.
        img_Weapon.rectTransform.sizeDelta = Vector3.right * img_Weapon.sprite.rect.width + Vector3.up * img_Weapon.sprite.rect.height;
    }

    #region Raw Set
    /// <summary>
    /// Toggles each bar part as well as the HP parent; MP, potion, weapon and coin toggle only
    /// their parent object.
    /// </summary>
    void SetHP(bool _active)
    {
        HP_Frame_L.SetActive(_active);
        HP_Frame_M.SetActive(_active);
        HP_Frame_R.SetActive(_active);
        HP_Fill_HP.SetActive(_active);
        HP_Fill_Back.SetActive(_active);
        HP.SetActive(_active);

    }
    void SetMP(bool _active)
    {
        MP.SetActive(_active);
    }
    void SetPotion(bool _active)
    {
        Potion.SetActive(_active);
    }
    void SetWeapon(bool _active)
    {
        Weapon.SetActive(_active);
    }
    void SetSpecific(bool _active)
    {

    }
    void SetCoin(bool _active)
    {
        Coin.SetActive(_active);
    }

    #endregion Set

    public void OffAll()
    {
        SetHP(false);
        SetMP(false);
        SetPotion(false);
        SetWeapon(false);
        SetSpecific(false);
        SetCoin(false);

        // OnAll does not call HUDOn; the HUD is turned back on only through InitPotion or a direct
        // HUDOn call.
        HUDOff();
        b_isOn = false;
    }

    public void OnAll()
    {
        SetHP(true);
        SetMP(true);
        SetPotion(true);
        SetWeapon(true);
        SetSpecific(true);
        SetCoin(true);

        b_isOn = true;
    }

    /// <summary>
    /// Leaves the MP group in whatever state it already had and does not touch b_isOn.
    /// </summary>
    public void OnExceptMP()
    {
        SetHP(true);
        SetPotion(true);
        SetWeapon(true);
        SetSpecific(true);
        SetCoin(true);
    }

    public void HUDOff()
    {
        HUD.SetActive(false);
    }
    public void HUDOn()
    {
        HUD.SetActive(true);
    }

    void OnStatusUI()
    {

    }

    public void SetDamaged()
    {
        // A hit that arrives during a running flash is ignored rather than restarting the flash.
        if(isAlphaChange == false)
        {
            isAlphaChange = true;
            _CoroutineDamagedTwinkle = StartCoroutine(CoroutineDamagedTwinkle(f_UpperTime, f_DelayTime, f_DownerTime));
        }
        else
        {
            return;
        }

    }
    /// <summary>
    /// Each phase has its own timer starting at zero, and each runs one step per frame. For
    /// example, with speed 2 and max 0.5, the rise phase reaches the cap after 0.25 s, and SetAlpha
    /// holds it there for the rest of _UpperTime.
    /// </summary>
    public IEnumerator CoroutineDamagedTwinkle(float _UpperTime, float _DelayTime, float _DownerTime)
    {
        float timer = 0.0f;
        float timer2 = 0.0f;
        float timer3 = 0.0f;

        while (CustomMath.AisBiggerThanB(_UpperTime, timer))
        {
            timer += Time.deltaTime * stoptime * Time.timeScale;
            for (int i = 0; i < Damaged.Length; ++i)
            {
                // Alpha grows linearly with elapsed time, and SetAlpha caps it at f_MaxAlpha.
                SetAlpha(Damaged[i], timer * f_AlphaChangeSpeed);
            }

            yield return null;
        }

        while (CustomMath.AisBiggerThanB(_DelayTime, timer2))
        {
            timer2 += Time.deltaTime * stoptime * Time.timeScale;
            for (int i = 0; i < Damaged.Length; i++)
            {
                SetAlpha(Damaged[i], f_MaxAlpha);

            }

            yield return null;
        }

        while (CustomMath.AisBiggerThanB(_DownerTime, timer3))
        {
            timer3 += Time.deltaTime * stoptime * Time.timeScale;
            for (int i = 0; i < Damaged.Length; i++)
            {
                // Falls from f_MaxAlpha at f_AlphaChangeSpeed per second; with max 0.5 and speed
                // 2, the images are transparent after 0.25 s.
                SetAlpha(Damaged[i], (f_MaxAlpha - timer3 * f_AlphaChangeSpeed));

            }

            yield return null;
        }

        // Reached only when all three phases finish, so the coroutine must be allowed to complete
        // before SetDamaged can start another flash.
        isAlphaChange = false;

    }
    /// <summary>
    /// Forces the colour to white and clamps the alpha at f_MaxAlpha; any tint set elsewhere on
    /// these images is overwritten.
    /// </summary>
    void SetAlpha(Image img, float alpha)
    {
        if(alpha < f_MaxAlpha)
        {
            img.color = new Color(1, 1, 1, alpha);
        }
        else
        {
            img.color = new Color(1, 1, 1, f_MaxAlpha);
        }
    }
    public void SetStopInterFace()
    {
        // Registers only if a StopManager exists at Awake time; otherwise stoptime stays 1 and
        // pausing never reaches this flash.
        if(Singleton<StopManager>.Instance)
        {
            Singleton<StopManager>.Instance.AddStopInterface(this);
        }
    }
    public void StopObject()
    {
        stoptime = 0;
    }
    public void Resume()
    {
        stoptime = 1;
    }

    /// <summary>
    /// Moves the widgets to the bottom anchor positions rather than changing any alpha.
    /// </summary>
    public void ChangeAlpha_PlayerCovered()
    {
        HP.transform.localPosition = HPDownPos;
        MP.transform.localPosition = MPDownPos;
        Weapon.transform.localPosition = WeaponDownPos;
        Potion.transform.localPosition = ItemDownPos;
        Coin.transform.localPosition = CoinDownPos;
    }
    public void DefaultAlpha_PlayerCovered()
    {
        HP.transform.localPosition = HPDefaultPos;
        MP.transform.localPosition = MPDefaultPos;
        Weapon.transform.localPosition = WeaponDefaultPos;
        Potion.transform.localPosition = ItemDefaultPos;
        Coin.transform.localPosition = CoinDefaultPos;
    }
    /// <summary>
    /// Takes alpha on a 0–255 scale and divides it down to 0–1; at 255 or more it writes 255 as the
    /// alpha itself.
    /// </summary>
    private void SetStatusUIAlpha(Image image, float _Alpha)
    {
        if(_Alpha >= 255.0f)
        {
            image.color = new Color(image.color.r, image.color.g, image.color.b, 255.0f);
        }
        else
        {
            image.color = new Color(image.color.r, image.color.g, image.color.b, (_Alpha / 255.0f));
        }
    }
}
