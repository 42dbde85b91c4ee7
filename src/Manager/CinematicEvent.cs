/*
 * Cutscene controller whose public methods each take at most one int, float or string and act on
 * shared singletons: NPC dialog, fades, player input and type, camera targets and shake, BGM, SFX
 * and progress values. Some calls rely on state left by an earlier call. SetNextAnimToPlay picks
 * the animation that PlayAnim later plays, and SetNPCIDToChangeProgress picks the NPC that
 * ChangeNPCProgress updates. It inherits the skip handling of Event_Base.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;


public class CinematicEvent : Event_Base
{
    Animator mAnim;
    public Animator anim
    {
        get {
            if (mAnim == null)
            {
                mAnim = GetComponent<Animator>();
            }
            return mAnim;
        }
    }

    public NPC_Base[] npc;

    public LoadNextScene loadNext;

    /// <summary>
    /// NPC index kept for the next ChangeNPCProgress call, which then sets it back to 0.
    /// </summary>
    public int tmp_NPCID;
    [Tooltip("SetNextAnimToPlay로 다음에 쓸 Anim 번호 설정")]
    public int n_NextAnimToPlay;
    [Tooltip("카메라 Shake용")]
    public ShakePreset[] shakepreset;
    /// <summary>
    /// Stays null in Opening and Ending scenes or when no ProCamera2D exists. The camera target
    /// methods need it to be set.
    /// </summary>
    ProCamera2D procam;

    public GameObject[] CamPos;

    [Tooltip("BGM 전용")]
    public BGM_Manager.BGMData[] bgmdata;
    BGMChangeBlocker mBGMblocker;
    BGMChangeBlocker BGMblocker
    {
        get
        {
            if(mBGMblocker == null)
            {
                mBGMblocker = GetComponent<BGMChangeBlocker>();
            }
            return mBGMblocker;
        }
    }

    [Tooltip("효과음 전용")]
    public SFX_Manager.SFXData[] sfx_ForAnim;

    public bool b_isPlaying;

    void Start()
    {
        loadNext = FindObjectOfType<LoadNextScene>();

        // Opening and Ending scenes are skipped here, so no camera is cached in them.
        if (!Application.loadedLevelName.Contains("Opening") && !Application.loadedLevelName.Contains("Ending"))
        {
            if (ProCamera2D.Instance != null)
            {
                procam = ProCamera2D.Instance;
            }
        }
    }

    void Update()
    {
        // Unity calls this Update on the subclass, and forwarding it keeps the skip checks of
        // Event_Base running.
        base.Update();
    }

    public void StartTalk(int n_NPC)
    {
        npc[n_NPC].SendMessage("StartTalk");
    }
    public void NextTalk(int n_NPC)
    {
        // Debounce: after one NextDialog, further calls are ignored until UnBlockNextTalk runs 0.1
        // s later, so two requests in quick succession advance the dialog only once.
        if (b_BlockedNextTalk == false)
        {
            npc[n_NPC].SendMessage("NextDialog");
            BlockNextTalk();
        }
    }

    bool b_BlockedNextTalk;
    void BlockNextTalk()
    {
        b_BlockedNextTalk = true;
        Invoke("UnBlockNextTalk", 0.1f);
    }
    public void UnBlockNextTalk()
    {
        b_BlockedNextTalk = false;
    }


    public void SetNextAnimToPlay(int n_Anim)
    {
        n_NextAnimToPlay = n_Anim;
    }

    public void PlayAnim(int n_NPC)
    {
        // Plays the index stored by the last SetNextAnimToPlay, so that call has to come first.
        npc[n_NPC]._Effector.PlayAnim(n_NextAnimToPlay);
    }

    public void GoToNextScene()
    {
        // The LoadNextScene found in Start may be missing, so the scene is searched again here.
        if (loadNext == null)
        {
            loadNext = FindObjectOfType<LoadNextScene>();
        }

        loadNext.GoNextScene();
    }

    public void FadeOutStart()
    {
        if (loadNext == null)
        {
            loadNext = FindObjectOfType<LoadNextScene>();
        }

        loadNext.FadeOutToNextScene();
    }

    public void Fade(int _0isOut1isIn)
    {
        // The int is compared with 1f. A value of 1 fades in, and any other value fades out.
        if (_0isOut1isIn == 1f)
        {
            Singleton<FadeCanvas>.Instance.PlayFadeIn();
        }
        else
        {
            Singleton<FadeCanvas>.Instance.PlayFadeOut();
        }
    }

    public void FadeOutIn()
    {
        // The fade-in is passed as the callback, so it starts only after the fade-out has ended.
        Singleton<FadeCanvas>.Instance.PlayFadeOut_UseFunc(Singleton<FadeCanvas>.Instance.PlayFadeIn);
    }

    public void FadeAndSetPos0()
    {
        // When the fade-out ends, the parameterless SetPlayerPosForce runs: it moves the player to
        // CamPos[0] and blocks input.
        Singleton<FadeCanvas>.Instance.PlayFadeOut_UseFunc(SetPlayerPosForce);
    }

    public void SetPlayerPosForce(int n_Pos)
    {
        Singleton<PlayerBase>.Instance.transform.position = CamPos[n_Pos].transform.position;
    }
    public void SetPlayerPosForce()
    {
        Singleton<PlayerBase>.Instance.transform.position = CamPos[0].transform.position;
        Singleton<PlayerBase>.Instance.BlockInPut();
    }

    public void ChangeFadeSpeed(float f_FadeSpeed)
    {
        Debug.LogError("FadeCanvas로 이관, Fade 끝날때마다 Original로 돌림");
        Singleton<FadeCanvas>.Instance.ChangeFadeSpeed(f_FadeSpeed);
    }

    public void CamShake(int n_ShakePreset)
    {
        // Index must be below shakepreset.Length, and a ProCamera2DShake instance must exist.
        // Otherwise only an error is logged.
        if (n_ShakePreset < shakepreset.Length)
        {
            if (ProCamera2DShake.Instance)
            {
                Singleton<CameraShakeManager>.Instance.OnShake(shakepreset[n_ShakePreset]);
            }
            else
            {
                Debug.LogError("ProcamShake설정에러");
            }
        }
        else
        {
            Debug.LogError("ShakePreset 설정에러");
        }
    }


    public void TopBotMaskingOn()
    {
        CameraEffectManager.TopBotMaskingOn();
    }
    public void TopBotMaskingOff()
    {
        CameraEffectManager.TopBotMaskingOff();
    }

    public void BlockPlayer()
    {
        Singleton<PlayerBase>.Instance.BlockInPut();
        Singleton<PlayerBase>.Instance.PlayingOff();
    }
    public void UnblockPlayer()
    {
        Singleton<PlayerBase>.Instance.UnBlockInput();
        Singleton<PlayerBase>.Instance.PlayingOn();
    }

    public void ChangePlayerTypeForce_Lilly()
    {
        Singleton<PlayerBase>.Instance._Mover.ChangePlayerTypeTo(PlayerMover.PlayerType.Lilly);
    }
    public void ChangePlayerTypeForce_Aide()
    {
        Singleton<PlayerBase>.Instance._Mover.ChangePlayerTypeTo(PlayerMover.PlayerType.Aide);
    }
    public void ChangePlayerTypeForce_Lilly_Soul()
    {
        Singleton<PlayerBase>.Instance._Effector.SetHairSoul(false);
        Singleton<PlayerBase>.Instance._Mover.ChangePlayerTypeTo(PlayerMover.PlayerType.Lilly_Soul);
        
    }
    public void PlayPlayerAnimForce(string str_AnimName)
    {
        Singleton<PlayerBase>.Instance._Effector.ForcePlayerAnim(str_AnimName);
    }
    public void EndPlayerAnimForce()
    {
        Singleton<PlayerBase>.Instance._Effector.EndForcePlayerAnim();
    }


    public void EndDialog(int n_NPC)
    {
        npc[n_NPC].SendMessage("EndDialog");
    }



   
    public void SetPlayerActive(int True1False0)
    {
        if (Singleton<PlayerBase>.Instance)
        {
            // 0 deactivates the player and 1 activates it. Any other value changes nothing.
            if (True1False0 == 0)
            {
                Singleton<PlayerBase>.Instance.gameObject.SetActive(false);
            }
            else if (True1False0 == 1)
            {
                Singleton<PlayerBase>.Instance.gameObject.SetActive(true);
            }
        }
    }

    public void ChangeBGM(int n_Music)
    {
        // Only checks that bgmdata is not empty. n_Music itself must still be a valid index.
        if (bgmdata.Length > 0)
        {
            if (Singleton<BGM_Manager>.Instance)
            {
                Singleton<BGM_Manager>.Instance.PlayBGM(bgmdata[n_Music].str_FmodBGM_Loc, bgmdata[n_Music].f_Delay);

                // The block is set after the new track starts, and it goes through the
                // BGMChangeBlocker on this same GameObject.
                if (bgmdata[n_Music].b_UseBGMBlock == true)
                {
                    BGMblocker.BlockChangeBGM();
                }
            }
        }
    }

    public void StopBGM()
    {
        if(Singleton<BGM_Manager>.Instance)
        {
            Singleton<BGM_Manager>.Instance.Stop_BGMev();
        }
    }

    
    public void PlayAudioForAnim(int n_Audio)
    {
        // Null locations are dropped here, and PlayAudio also drops empty ones. The sound plays
        // once at this object's position.
        if(sfx_ForAnim[n_Audio].str_FmodSFX_Loc != null)
        {
            PlayAudio(sfx_ForAnim[n_Audio].str_FmodSFX_Loc);
        }
    }

    public void PlayAudio(string str_SFXtoPlayLoc)
    {
        if(str_SFXtoPlayLoc != null && str_SFXtoPlayLoc != string.Empty)
        {
            FMODUnity.RuntimeManager.PlayOneShot(str_SFXtoPlayLoc, gameObject.transform.position);
        }
    }

    public void ChangeMainProgress(int _Progress)
    {
        Singleton<StaticDataManager>.Instance.SetProgress(_Progress);
    }

    public void SetNPCIDToChangeProgress(int _ID)
    {
        tmp_NPCID = _ID;
    }


    public void ChangeNPCProgress(int _Progress)
    {
        Singleton<Manager_NPCProgress>.Instance.ChangeNPCProgress_Save(tmp_NPCID, _Progress);
        // Reset after use, so a second call without a new SetNPCIDToChangeProgress targets NPC 0.
        tmp_NPCID = 0;
    }

    public void SetCamTarget(int n_Cam)
    {
        // An index out of range, such as -1 or CamPos.Length, makes the camera follow the player
        // again instead of a CamPos point.
        if (n_Cam < 0 || n_Cam >= CamPos.Length)
        {
            procam.RemoveAllCameraTargets();
            procam.AddCameraTarget(Singleton<PlayerBase>.Instance.transform);
        }
        else
        {
            procam.RemoveAllCameraTargets();
            procam.AddCameraTarget(CamPos[n_Cam].transform);
        }
    }

    public void SetCamTargetPlayer()
    {
        procam.RemoveAllCameraTargets();
        procam.AddCameraTarget(Singleton<PlayerBase>.Instance.transform);
    }
}
