/*
 * Runs the demo-ending screen. When enabled, it fades in, hides the player and status UI, fills
 * the title and labels in the current language, and highlights the current button. Each frame
 * GetInput moves the highlight with up/down, skipping empty btnDemo entries and wrapping at both
 * ends. On confirm, BtnClicked acts on n_currentSelected. The label order set in SetText (JSON
 * entries 0 to 4) matches the indices BtnClicked switches on, so reordering one means reordering
 * the other. n_currentSelected is shared by navigation, highlighting and the click switch, and
 * must stay a valid btnDemo index.
 */
using UnityEngine;
using UnityEngine.UI;
using FMODUnity;
using UnityEngine.SceneManagement;
using TMPro;
public class UI_DemoEnding : MonoBehaviour
{
    public Image Img_Title;

    public RectTransform rect_Title;

    /// <summary>
    /// Indexed by the integer value of the current LangType, so its order must follow that enum.
    /// </summary>
    public Sprite[] spr_Title;

    /// <summary>
    /// Title rect sizes picked in SetText: Korean uses 410x111 and every other language uses
    /// 410x180.
    /// </summary>
    private Vector2 v_Sprsize_Kor = new Vector2(410, 111);
    private Vector2 v_Sprsize_Eng = new Vector2(410, 180);
    /// <summary>
    /// JSON source for this screen: entries 0-4 are the button labels, 5 and 6 the thank-you lines,
    /// and 7 the optional extra line.
    /// </summary>
    private const string DemoEndingPath = "ETC/jsonDemoEnding";
    public TextMeshProUGUI txt_Thanks1;
    public TextMeshProUGUI txt_Thanks2;
    public TextMeshProUGUI txt_Additional;
    public TextMeshProUGUI txt_Steam;
    public TextMeshProUGUI txt_Home;
    public TextMeshProUGUI txt_Twitter;
    public TextMeshProUGUI txt_FeedBack;
    public TextMeshProUGUI txt_Exit;

    /// <summary>
    /// Buttons in navigation order. Null or destroyed entries fail the Unity object test and are
    /// skipped when moving up or down.
    /// </summary>
    public UI_BtnImageChanger[] btnDemo;
    /// <summary>
    /// Index into btnDemo of the highlighted button: 0-3 open links and 4 returns to the main menu.
    /// </summary>
    public int n_currentSelected;

    /// <summary>
    /// The link fields without a suffix are opened when the language is Korean, and the _Eng ones
    /// for every other language.
    /// </summary>
    public string SteamLink;
    public string HomePamgeLink;
    public string TwitterLink;
    public string FeedBackLink;
    public string SteamLink_Eng;
    public string HomePamgeLink_Eng;
    public string TwitterLink_Eng;
    public string FeedBackLink_Eng;
    private void OnEnable()
    {
        // The dead flag is cleared only when a player exists and the current scene name is exactly
        // DemoEndingScene.
        if(Singleton<PlayerBase>.Instance && Singleton<StaticDataManager>.Instance.str_CurrentSceneName == "DemoEndingScene")
        {
            Singleton<PlayerBase>.Instance._Status.b_isDead = false;
        }
        Singleton<FadeCanvas>.Instance.PlayFadeIn();
        // Hides the player and the status bars so only the ending screen shows.
        PlayerKill();
        Singleton<StatusUI>.Instance.OffAll();
        SetText();
        CheckSelected();
    }

    public void PlayerKill()
    {
        // Does nothing without a player instance. Otherwise it ends NPC dialog, re-enables the
        // aide sprite renderer and hides the talk animation before deactivating the player object
        // itself.
        if (Singleton<PlayerBase>.Instance)
        {
            Singleton<PlayerBase>.Instance.b_isNPCDialog = false;
            Singleton<PlayerBase>.Instance._Status.AideSprite.GetComponent<SpriteRenderer>().enabled = true;
            Singleton<PlayerBase>.Instance._Effector._AideAnimForTalk.gameObject.SetActive(false);
            Singleton<PlayerBase>.Instance.gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        GetInput();
    }

    private void RecursiveAdd_Y(int n_Add)
    {
        // Searches forward for the next live button, widening n_Add by one per empty slot. Example
        // with five buttons, selected 1 and btnDemo[2] empty: 1+1 is empty, so it retries with 2
        // and lands on 3.
        if (n_currentSelected + n_Add < btnDemo.Length)
        {
            if (btnDemo[n_currentSelected + n_Add])
            {
                if (n_currentSelected.Equals(btnDemo.Length))
                {
                    n_currentSelected = 0;
                }
                else
                {
                    n_currentSelected = n_currentSelected + n_Add;
                }             
            }
            else
            {
                RecursiveAdd_Y(n_Add + 1);
            }
        }
        else
        {
            // Past the end, the search restarts from -1 so the retry with 1 checks index 0. With
            // five buttons and 4 selected, 4+1=5 is out of range and the selection wraps to 0.
            n_currentSelected = -1;
            RecursiveAdd_Y(1);
        }
    }

    private void RecursiveMin_Y(int n_Min)
    {
        // Backward mirror of RecursiveAdd_Y: steps down past empty slots, and below 0 it restarts
        // from btnDemo.Length so the retry lands on the last index. Example: five buttons,
        // selected 0, moving up sets 5, then 5-1 gives 4.
        if (n_currentSelected - n_Min > -1)
        {
            if (btnDemo[n_currentSelected - n_Min])
            {
                n_currentSelected = n_currentSelected - n_Min;
            }
            else
            {
                RecursiveMin_Y(n_Min + 1);
            }
        }
        else
        {
            n_currentSelected = btnDemo.Length;
            RecursiveMin_Y(1);
        }
    }

    private void GetInput()
    {
        // Up and down exclude each other within a frame, but the confirm check below is separate.
        // A move and a click can therefore happen in the same frame, and the click then acts on
        // the newly selected button.
        if(KeyMappingManager.InputUP_Down()|| Input.GetKeyDown(KeyCode.UpArrow))
        {
            RecursiveMin_Y(1);
            PlayAudio_HighLight();

            // Refresh the highlight after the index changes.
            CheckSelected();
        }
        else if(KeyMappingManager.InputDown_Down()|| Input.GetKeyDown(KeyCode.DownArrow))
        {
            RecursiveAdd_Y(1);
            PlayAudio_HighLight();

            CheckSelected();
        }

        if(KeyMappingManager.InputPositive_Down()|| Input.GetKeyDown(KeyCode.Return)|| Input.GetKeyDown(KeyCode.Space))
        {
            PlayAudio_Select();
            BtnClicked();

            CheckSelected();
        }
    }


    private void SetText()
    {
        // The langType cast picks the title sprite, and Korean gets a shorter rect than the other
        // languages.
        Img_Title.sprite = spr_Title[(int)Singleton<OptionManager>.Instance.langType];
        if (Singleton<OptionManager>.Instance.langType.Equals(LangType.Kor))
        {
            rect_Title.sizeDelta = v_Sprsize_Kor;
        }
        else
        {
            rect_Title.sizeDelta = v_Sprsize_Eng;
        }
        txt_Thanks1.text = JsonLoader.GetString(5, DemoEndingPath);
        txt_Thanks2.text = JsonLoader.GetString(6, DemoEndingPath);

        txt_Thanks1.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Thanks1.color = Singleton<FontManager>.Instance.GetUIFontColor_White();

        txt_Thanks2.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Thanks2.color = Singleton<FontManager>.Instance.GetUIFontColor_White();


        txt_Additional.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Additional.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
        // The extra line (entry 7) appears only when the current scene is Ch3_19 and n_StartPos is
        // 2. Otherwise it is blanked, so text from an earlier enable does not stay.
        if (Singleton<StaticDataManager>.Instance.str_CurrentSceneName.Equals("Ch3_19") && Singleton<StaticDataManager>.Instance.n_StartPos == 2)
        {
            txt_Additional.text = JsonLoader.GetString(7, DemoEndingPath);
        }
        else
        {
            txt_Additional.text = string.Empty;
        }


        // Labels 0-4 here line up with the BtnClicked cases of the same number.
        txt_Steam.text = JsonLoader.GetString(0, DemoEndingPath);
        txt_Home.text = JsonLoader.GetString(1, DemoEndingPath);
        txt_Twitter.text = JsonLoader.GetString(2, DemoEndingPath);
        txt_FeedBack.text = JsonLoader.GetString(3, DemoEndingPath);
        txt_Exit.text = JsonLoader.GetString(4, DemoEndingPath);

        txt_Steam.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Home.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Twitter.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_FeedBack.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Exit.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);

        txt_Steam.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
        txt_Home.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
        txt_Twitter.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
        txt_FeedBack.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
        txt_Exit.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
    }

    private void CheckSelected()
    {
        // Sets every button to its negative image, then only the selected one to positive, so
        // n_currentSelected must be a valid index here.
        AllNeagtive();

        btnDemo[n_currentSelected].SetImg_ToPositive();
    }

    private void AllNeagtive()
    {
        for (int i = 0; i < btnDemo.Length; i++)
        {
            btnDemo[i].SetImg_ToNegative();
        }
    }

    private void PlayAudio_HighLight()
    {
        // Fires a one-shot FMOD event at this object's position. PlayAudio_Select uses the same
        // event folder with a different name.
        RuntimeManager.PlayOneShot("event:/SFX/UI_MENU/" + "sfx_menu_highlight", gameObject.transform.position);
    }

    private void PlayAudio_Select()
    {
        RuntimeManager.PlayOneShot("event:/SFX/UI_MENU/" + "sfx_menu_select", gameObject.transform.position);
    }

    private void BtnClicked()
    {
        // Cases 0-3 open the Korean link when the language is Korean and the _Eng link otherwise.
        // Case 4 goes to the main menu, and any other index does nothing.
        switch (n_currentSelected)
        {
            case 0:
                if (Singleton<OptionManager>.Instance.langType.Equals(LangType.Kor))
                {
                    Application.OpenURL(SteamLink);
                }
                else
                {
                    Application.OpenURL(SteamLink_Eng);
                }
                break;
            case 1:
                if (Singleton<OptionManager>.Instance.langType.Equals(LangType.Kor))
                {
                    Application.OpenURL(HomePamgeLink);
                }
                else
                {
                    Application.OpenURL(HomePamgeLink_Eng);
                }
                break;
            case 2:
                if (Singleton<OptionManager>.Instance.langType.Equals(LangType.Kor))
                {
                    Application.OpenURL(TwitterLink);
                }
                else
                {
                    Application.OpenURL(TwitterLink_Eng);
                }
                break;
            case 3:
                if (Singleton<OptionManager>.Instance.langType.Equals(LangType.Kor))
                {
                    Application.OpenURL(FeedBackLink);
                }
                else
                {
                    Application.OpenURL(FeedBackLink_Eng);
                }
                break;
            case 4:
                Singleton<UIMainMenu>.Instance.GoToMain();
                break;
            default:break;
        }
    }
}
