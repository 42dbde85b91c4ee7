/*
 * Drives a boss encounter scene. Awake copies this boss's first-meet flag and meet count from
 * BossMonsterCountManager entry n_BossCountNo and freezes every listed monster. The first time the
 * player's hit collider enters the trigger, player input is blocked and an intro animation is
 * chosen from the meet count, after which the shared count is raised. The other public methods
 * take no argument or a single index and act during that scene: they move the camera target, start
 * or freeze monsters and their animations, and toggle objects, the boss name, sounds, top and
 * bottom masking and the boss blocking walls.
 */
using System.Collections.Generic;
using UnityEngine;

public class Event_BossAnim : MonoBehaviour
{
    public Animator _Anim;
    public int n_BossCountNo;
    public bool b_isFirstMeet;
    public int n_BossMeetCount;
    public string str_AnimName_First;
    public string[] str_AnimName_After;
    

    [Tooltip("Tag로 찾기. 몬스터의 Tag를 EventMonster나 Boss로 바꾼 후 찾기")]
    public string str_TargetsTag;
    public List<MonsterBase> Monster;

    
    public bool b_PlayerStoped;
    public GameObject[] CamPos;
    public Obj_SetActiver[] Obj;

    public BossNameController namecontroller;

    [Tooltip("효과음 전용")]
    public SFX_Manager.SFXData[] sfx_ForAnim;

    public Event_BossBlock BossBlockEvent;

    void Awake()
    {
        // The meet values are read once here, so a count raised by PlayEventAnim only affects the
        // animation choice the next time this component wakes.
        b_isFirstMeet = Singleton<BossMonsterCountManager>.Instance.bosscountmgr[n_BossCountNo].isFirstMeet;
        n_BossMeetCount = Singleton<BossMonsterCountManager>.Instance.bosscountmgr[n_BossCountNo].MeetCount;

        // Monsters start frozen and stay so until PlayMonster sets b_isPlaying back to true.
        StopMonster();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (LayerController.IsAttachedPlayerHit(collision.gameObject))
        {
            // Runs on every entry, including entries after the scene has already started.
            Singleton<PlayerBase>.Instance._Mover.b_JumpReserved = false;
            // b_PlayerStoped makes the scene start only once per trigger; because the field is
            // public, setting it in advance suppresses the scene entirely.
            if (!b_PlayerStoped)
            {
                BlockInputPlayer();
                PlayEventAnim();
                b_PlayerStoped = true;
            }
            
        }
    }

    /// <summary>
    /// Picks the intro clip. A first meeting always plays str_AnimName_First. Otherwise the count
    /// selects an entry one below it, clamped at both ends: with three After clips, a count of 0 or
    /// 1 plays [0], a count of 2 plays [1], a count of 3 plays [2], and a count of 5 plays the last
    /// clip, [2].
    /// </summary>
    void PlayEventAnim()
    {
        if(b_isFirstMeet)
        {
            _Anim.Play(str_AnimName_First);
        }
        else if(n_BossMeetCount < str_AnimName_After.Length)
        {
            if (n_BossMeetCount <= 0)
                _Anim.Play(str_AnimName_After[0]);
            else
                _Anim.Play(str_AnimName_After[n_BossMeetCount - 1]);
        }
        else
        {
            _Anim.Play(str_AnimName_After[str_AnimName_After.Length - 1]);
        }
        // The count is raised after the choice, so this visit's animation is based on the value
        // read in Awake.
        Singleton<BossMonsterCountManager>.Instance.AddMeetCount(n_BossCountNo);
    }

    public void StopMonster()
    {
        for (int i = 0; i < Monster.Count; i++)
        {
            Monster[i].b_isPlaying = false;
        }
    }
    public void PlayMonster()
    {
        for (int i = 0; i < Monster.Count; i++)
        {
            Monster[i].b_isPlaying = true;
        }
    }


    /// <summary>
    /// Movement is stopped first, then the player is put into Idle if landed or into Fall if
    /// airborne, so that input is blocked with the player in a settled state.
    /// </summary>
    public void BlockInputPlayer()
    {
        Singleton<PlayerBase>.Instance._Mover.StopAll();
        if (Singleton<PlayerBase>.Instance._Mover.b_isLanded)
        {
            Singleton<PlayerBase>.Instance._Mover.Idle();
        }
        else
        {
            Singleton<PlayerBase>.Instance._Mover.Fall();
        }

        Singleton<PlayerBase>.Instance.BlockInPut();

    }
    /// <summary>
    /// Input is unblocked before movement is stopped; Fall is called only when the player is
    /// landed.
    /// </summary>
    public void UnBlockInputPlayer()
    {
        Singleton<PlayerBase>.Instance.UnBlockInput();
        Singleton<PlayerBase>.Instance._Mover.StopAll();
        if (Singleton<PlayerBase>.Instance._Mover.b_isLanded)
        {
            Singleton<PlayerBase>.Instance._Mover.Fall();
        }
    }

    /// <summary>
    /// The single-argument overload always targets Monster[0]. The requested animation and the
    /// special action are both set before AnimOperation runs.
    /// </summary>
    public void PlayMonsterAnim(int n_AnimNo)
    {
        Monster[0]._Effector.n_RequestedAnim = n_AnimNo;
        Monster[0].e_CurrentAction = MonsterBase.E_Action.e_Special;
        Monster[0]._Effector.AnimOperation();
    }
    public void PlayMonsterAnim(int n_Monster, int n_AnimNo)
    {
        Monster[n_Monster]._Effector.n_RequestedAnim = n_AnimNo;
        Monster[n_Monster].e_CurrentAction = MonsterBase.E_Action.e_Special;
        Monster[n_Monster]._Effector.AnimOperation();
    }

    
    /// <summary>
    /// Resets every monster with request -1 and the idle action.
    /// </summary>
    public void EndMonsterAnim()
    {
        for(int i=0; i< Monster.Count; i++)
        {
            Monster[i]._Effector.n_RequestedAnim = -1;
            Monster[i].e_CurrentAction = MonsterBase.E_Action.e_Idle;
            Monster[i]._Effector.AnimOperation();
        }
    }

    /// <summary>
    /// An index outside CamPos, for example -1 or CamPos.Length, makes the camera follow the player
    /// instead. All targets are removed first so that exactly one target is followed.
    /// </summary>
    public void SetCamTarget(int n_Cam)
    {
        if(n_Cam < 0 || n_Cam >= CamPos.Length)
        {
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.RemoveAllCameraTargets();
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.AddCameraTarget(Singleton<PlayerBase>.Instance.transform);
        }
        else
        {
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.RemoveAllCameraTargets();
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.AddCameraTarget(CamPos[n_Cam].transform);
        }
    }

    public void SetCamTargetPlayer()
    {
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.RemoveAllCameraTargets();
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.AddCameraTarget(Singleton<PlayerBase>.Instance.gameObject.transform);
    }

    public void SetCamTargetMonster()
    {
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.RemoveAllCameraTargets();
        // Follows only the first monster in the list.
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.AddCameraTarget(Monster[0].gameObject.transform);
    }

    public void ObjActive(int n_Obj)
    {
        Obj[n_Obj].b_Active = false;
    }
    public void ObjDisActive(int n_Obj)
    {
        Obj[n_Obj].b_Active = true;
    }

    public void NameOn()
    {
        // Unity's object-to-bool conversion skips the call when no controller is assigned or the
        // controller has been destroyed.
        if(namecontroller)
        {
            namecontroller.StartBossName();
        }
    }
    public void NameOff()
    {
        if(namecontroller)
        {
            namecontroller.FinishBossName();
        }
    }
    public void PlayAudioForAnim(int n_Audio)
    {
        // Only null is rejected here; an empty location is filtered out in PlayAudio.
        if (sfx_ForAnim[n_Audio].str_FmodSFX_Loc != null)
        {
            PlayAudio(sfx_ForAnim[n_Audio].str_FmodSFX_Loc);
        }

    }
    public void PlayAudio(string str_SFXtoPlayLoc)
    {
        if (str_SFXtoPlayLoc != null && str_SFXtoPlayLoc != string.Empty)
        {
            // The one-shot sound plays at this object's position, not at the monster's or the
            // player's position.
            FMODUnity.RuntimeManager.PlayOneShot(str_SFXtoPlayLoc, gameObject.transform.position);
        }
    }

    public void StartBossBlock()
    {
        // Closes the blocking platforms; Event_BossBlock does this only while its event-monster
        // flag is false.
        BossBlockEvent.StartBlockEvent_Start();

        CameraEffectManager.OnBossBlockMove();
    }

    public void EndBossBlock()
    {
    }

    public void TopBotMaskingOn()
    {
        CameraEffectManager.TopBotMaskingOn();
        // The player's event-scene flag is switched on and off together with the screen masking.
        Singleton<PlayerBase>.Instance.b_isEventScene = true;
    }
    public void TopBotMaskingOff()
    {
        CameraEffectManager.TopBotMaskingOff();
        Singleton<PlayerBase>.Instance.b_isEventScene = false;
    }


    /// <summary>
    /// Turns every monster to face the player.
    /// </summary>
    public void LookPlayer()
    {
        for(int i =0; i< Monster.Count; i++)
            Monster[i]._Mover.FlipToPlayer();
    }

    public void PlayerLookMonster(int _monster)
    {
        // If AisBiggerThanB reports the player's x above the monster's x, the player is turned to
        // face left; otherwise the player is turned to face right. ForceFlipTo is called only when
        // the current facing differs. For example, a player at x 5 facing right and a monster at x
        // 2 gives ForceFlipTo(false).
        float Monster1X = Monster[_monster].gameObject.transform.position.x;
        if (CustomMath.AisBiggerThanB(Singleton<PlayerBase>.Instance.transform.position.x, Monster1X))
        {
            if (Singleton<PlayerBase>.Instance._Mover.b_isFacingRight)
                Singleton<PlayerBase>.Instance._Mover.ForceFlipTo(false);
        }
        else if (Singleton<PlayerBase>.Instance._Mover.b_isFacingRight == false)
            Singleton<PlayerBase>.Instance._Mover.ForceFlipTo(true);
    }

}
