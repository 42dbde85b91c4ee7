/*
 * Runs the in-game pause menu. OnMainMenu checks game state, pauses time, shows mainMenuObj, takes
 * control from the player and registers OffMainMenu as the back-button exit; OffMainMenu undoes
 * these steps and hands control back after a short delay. The option-only and title-scene variants
 * show or hide the same object without touching time or player control. A delegate state, run from
 * Update, slides mainMenuObj along one axis until it reaches a stop position. GoToMain and the
 * ending methods close the menu, fade out, and at blackout reset the player and load another scene
 * through coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIMainMenu : Singleton<UIMainMenu>
{
    /// <summary>
    /// Set true by OnMainMenu and false by each of the three off methods; OnMainMenu_OnlyOption
    /// leaves it unchanged.
    /// </summary>
    public bool isOn = false;
    /// <summary>
    /// The per-frame action called by Update: NullAction when idle, or one of the four Move states
    /// while sliding.
    /// </summary>
    private State state;
    public GameObject mainMenuObj;
    public UI_Ingame ui_Ingame;
    public UI_MenuKeyExplain ui_MenuKeyExplain;
    /// <summary>
    /// Slide speed in local units per second. At 60 fps one step is about 42.7 units, so a
    /// 1000-unit slide takes about 0.39 s.
    /// </summary>
    private float speed = 2560f;

    private delegate void State();

    private void Start()
    {
        // Starts idle so Update always has a delegate to call.
        this.state = NullAction;
        if (this.ui_MenuKeyExplain != null)
        {
            this.ui_MenuKeyExplain.OffAll();
        }
    }

    public void OnMainMenu()
    {
        #region Action_CheckConditions
        // Any one of these conditions makes the call return without effect: fading not started or
        // still busy, a loading or ending scene, no player or a player that is not playing,
        // ability entry 3 disabled, or an event scene or NPC dialog in progress. The PlayerBase
        // null check comes before the player's later fields are read, so the order of the
        // short-circuit matters.
        if (!Singleton<FadeCanvas>.Instance.b_StartOperation || 
            !Singleton<FadeCanvas>.Instance.CheckIsNonAction() ||
            UnityEngine.Application.loadedLevelName == "LoadEmptyScene" ||
            UnityEngine.Application.loadedLevelName.Contains("Ending") == true ||
            (!Singleton<PlayerBase>.Instance || !Singleton<PlayerBase>.Instance.b_isPlaying) ||
            !Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[3].b_Enabled ||
             Singleton<PlayerBase>.Instance.b_isEventScene || Singleton<PlayerBase>.Instance.b_isNPCDialog)
        {
            return;
        }
        #endregion Action_CheckConditions

        //Time Pause
        //==========
        if (Singleton<TimeManager>.Instance)
        {
            Singleton<TimeManager>.Instance.StopTimeScale();
        }
        
        this.mainMenuObj.SetActive(true);

        if (this.ui_MenuKeyExplain != null)
        {
            this.ui_MenuKeyExplain.SetPos_Big();
        }

        Singleton<PlayerBase>.Instance.PlayingOff();
        // This entry lets the back button close the menu; OffMainMenu and
        // OffMainMenu_atMainMenuScene remove it again.
        Singleton<BackButtonActionScript>.Instance.SetExitFuntions(new BackButtonActionScript.ExitFuntion(OffMainMenu));
        this.isOn = true;
    }

    /// <summary>
    /// Shows the menu for the option screen only: time keeps running, player control is unchanged,
    /// no back-button entry is added and isOn is not set.
    /// </summary>
    public void OnMainMenu_OnlyOption()
    {
        this.mainMenuObj.SetActive(true);
        this.ui_Ingame.OnUI_OnlyOption();
    }

    public void OffMainMenu_OnlyOption()
    {
        this.ui_MenuKeyExplain.OffAll();
        this.mainMenuObj.SetActive(false);
        this.isOn = false;

    }

    /// <summary>
    /// Hides the menu on the title scene and drops the back-button entry, but neither resumes time
    /// nor returns control to the player.
    /// </summary>
    public void OffMainMenu_atMainMenuScene()
    {
        this.ui_MenuKeyExplain.OffAll();
        Singleton<BackButtonActionScript>.Instance.RemovePop(new BackButtonActionScript.ExitFuntion(OffMainMenu));
        this.mainMenuObj.SetActive(false);
        this.isOn = false;

    }

    /// <summary>
    /// Time is resumed whenever a TimeManager exists, but the remaining steps run only while a
    /// player exists; without a player the menu stays visible and isOn stays true.
    /// </summary>
    public void OffMainMenu()
    {
        if (Singleton<TimeManager>.Instance)
            Singleton<TimeManager>.Instance.ResumePlay();


        if (Singleton<PlayerBase>.Instance)
        {
            Singleton<BackButtonActionScript>.Instance.RemovePop(new BackButtonActionScript.ExitFuntion(OffMainMenu));
            // Control returns through a coroutine, so the player gets it back 0.1 s after the menu
            // closes rather than in the same frame.
            StartCoroutine(this.PlayingOnCoroutine());
            this.ui_MenuKeyExplain.OffAll();
            this.mainMenuObj.SetActive(false);
            this.isOn = false;
        }
    }

    private IEnumerator PlayingOnCoroutine()
    {        
        yield return new WaitForSeconds(0.1f);
        if (Singleton<PlayerBase>.Instance)
            Singleton<PlayerBase>.Instance.PlayingOn();
    }
    private void Update()
    {
        // Called every frame; each Move state ends itself by switching back to NullAction.
        this.state();
    }
    private void NullAction()
    {
    }
    private void MoveLeftState()
    {
        // Example at deltaTime 0.02: x drops by 51.2 per frame until it passes -1000.
        this.mainMenuObj.transform.localPosition += Vector3.left * Time.deltaTime * this.speed;
        if (this.mainMenuObj.transform.localPosition.x <= -1000)
        {
            // Snaps to exactly (-1000, 0, 0), which also zeroes y and z, so the slide never
            // overshoots its stop.
            this.mainMenuObj.transform.localPosition = Vector3.right * -1000;
            this.state = new State(NullAction);
        }
    }
    private void MoveRightState()
    {
        this.mainMenuObj.transform.localPosition += Vector3.right * Time.deltaTime * this.speed;
        if (this.mainMenuObj.transform.localPosition.x >= 0)
        {
            this.mainMenuObj.transform.localPosition = Vector3.zero;
            this.state = new State(NullAction);
        }
    }
    private void MoveDownState()
    {
        this.mainMenuObj.transform.localPosition += Vector3.down * Time.deltaTime * this.speed;
        if (this.mainMenuObj.transform.localPosition.y <= -1000)
        {
            this.mainMenuObj.transform.localPosition = Vector3.up * -1000;
            this.state = new State(NullAction);
        }
    }
    private void MoveUpState()
    {
        this.mainMenuObj.transform.localPosition += Vector3.up * Time.deltaTime * this.speed;
        if (this.mainMenuObj.transform.localPosition.y >= 0)
        {
            this.mainMenuObj.transform.localPosition = Vector3.zero;
            this.state = new State(NullAction);
        }
    }
    /// <summary>
    /// The OnMove methods only swap the state, and the slide happens over the following frames in
    /// Update. A new call replaces any slide still in progress.
    /// </summary>
    public void OnMoveLeft()
    {
        this.state = new State(MoveLeftState);
    }
    public void OnMoveRight()
    {
        this.state = new State(MoveRightState);
    }
    public void OnMoveDown()
    {
        this.state = new State(MoveDownState);
    }
    public void OnMoveUp()
    {
        this.state = new State(MoveUpState);
    }

    /// <summary>
    /// Resets the menu selection, turns its panels off and closes the menu before fading out;
    /// loadmain runs once the screen is black.
    /// </summary>
    public void GoToMain()
    {
        this.mainMenuObj.GetComponent<UI_Ingame>().selecter.InitDefault();
        this.mainMenuObj.GetComponent<UI_Ingame>().OffUI_on0off5();
        this.OffMainMenu();
        Singleton<FadeCanvas>.Instance.PlayFadeOut_UseFunc(new FadeCanvas.BlackOutFunction(this.loadmain));
    }

    public void GoToDemoEnding_MainButton()
    {
        this.mainMenuObj.GetComponent<UI_Ingame>().selecter.InitDefault();
        this.mainMenuObj.GetComponent<UI_Ingame>().OffUI_on0off5();
        this.OffMainMenu();
        Singleton<FadeCanvas>.Instance.PlayFadeOut_UseFunc(new FadeCanvas.BlackOutFunction(this.loaddemoending_Mainmenu));

    }

    private void loadmain()
    {
        if (Singleton<PlayerBase>.Instance)
        {
            // The player reset runs here, then twice more inside CallMainMenu, once before and
            // once after waiting for the end of the frame.
            Singleton<PlayerBase>.Instance._Status.PlayerInitAtDead();
        }

        StartCoroutine(CallMainMenu());
    }

    IEnumerator CallMainMenu()
    {
        if (Singleton<PlayerBase>.Instance)
        {
            Singleton<PlayerBase>.Instance._Status.PlayerInitAtDead();
        }

        yield return new WaitForEndOfFrame();

        if (Singleton<PlayerBase>.Instance)
        {
            Singleton<PlayerBase>.Instance._Status.PlayerInitAtDead();
        }

        SceneLoader.loadScene("MainMenu");
    }

    public void QuitGame()
    {
        UnityEngine.Application.Quit();
    }

    /// <summary>
    /// Opens the menu, then switches it to a specific panel. The panel call still runs when
    /// OnMainMenu returned early on its checks.
    /// </summary>
    public void passiveuiopen()
    {
        this.OnMainMenu();
        this.mainMenuObj.GetComponent<UI_Ingame>().OnUI_on3off0();
    }


    #region ENDING_SCENE
    /// <summary>
    /// Unlike GoToMain, this does not close or reset the menu before fading out.
    /// </summary>
    public void GoToDemoEnding()
    {
       Singleton<FadeCanvas>.Instance.PlayFadeOut_UseFunc(new FadeCanvas.BlackOutFunction(this.loaddemoending));
    }
  
    private const string EndingSceneName = "Ending_1";
    private void loaddemoending()
    {
        if (Singleton<PlayerBase>.Instance)
        {
            Singleton<PlayerBase>.Instance._Status.PlayerInitAtDead();
        }

        StartCoroutine(CallDemoEnding());
    }

    IEnumerator CallDemoEnding()
    {
        // Waits 4 s after blackout before resetting the player and loading Ending_1; the main-menu
        // variant below waits 1 s.
        yield return new WaitForSeconds(4);
        if (Singleton<PlayerBase>.Instance)
        {
            Singleton<PlayerBase>.Instance._Status.PlayerInitAtDead();
        }

        yield return new WaitForEndOfFrame();

        if (Singleton<PlayerBase>.Instance)
        {
            Singleton<PlayerBase>.Instance._Status.PlayerInitAtDead();
        }

        SceneLoader.loadScene(EndingSceneName);

        //엔딩에서 조작가능 하면 안되는 요소들.
        if (Singleton<PlayerBase>.Instance)
        {
            // Clears the dialog flag, re-enables the aide sprite, hides its talk animation and
            // then deactivates the whole player object. All of this runs in the same frame as the
            // load request.
            Singleton<PlayerBase>.Instance.b_isNPCDialog = false;
            Singleton<PlayerBase>.Instance._Status.AideSprite.GetComponent<SpriteRenderer>().enabled = true;
            Singleton<PlayerBase>.Instance._Effector._AideAnimForTalk.gameObject.SetActive(false);
            Singleton<PlayerBase>.Instance.gameObject.SetActive(false);
        }

        Singleton<StatusUI>.Instance.OffAll();
    }
    #endregion ENDING_SCENE

    #region ENDING_SCENE_FORMAIN
    private const string EndingSceneName_Main = "DemoEndingScene";
    /// <summary>
    /// Follows the same sequence as loaddemoending but ends in DemoEndingScene. It is reached from
    /// GoToDemoEnding_MainButton after the menu has been closed.
    /// </summary>
    private void loaddemoending_Mainmenu()
    {
        if (Singleton<PlayerBase>.Instance)
        {
            Singleton<PlayerBase>.Instance._Status.PlayerInitAtDead();
        }

        StartCoroutine(CallDemoEnding_Mainmenu());
    }

    IEnumerator CallDemoEnding_Mainmenu()
    {
        yield return new WaitForSeconds(1);
        if (Singleton<PlayerBase>.Instance)
        {
            Singleton<PlayerBase>.Instance._Status.PlayerInitAtDead();
        }

        yield return new WaitForEndOfFrame();

        if (Singleton<PlayerBase>.Instance)
        {
            Singleton<PlayerBase>.Instance._Status.PlayerInitAtDead();
        }

        SceneLoader.loadScene(EndingSceneName_Main);

        //엔딩에서 조작가능 하면 안되는 요소들.
        if (Singleton<PlayerBase>.Instance)
        {
            Singleton<PlayerBase>.Instance.b_isNPCDialog = false;
            Singleton<PlayerBase>.Instance._Status.AideSprite.GetComponent<SpriteRenderer>().enabled = true;
            Singleton<PlayerBase>.Instance._Effector._AideAnimForTalk.gameObject.SetActive(false);
            Singleton<PlayerBase>.Instance.gameObject.SetActive(false);
        }

        Singleton<StatusUI>.Instance.OffAll();
    }
    #endregion ENDING_SCENE_FORMAIN
}
