/*
 * Drives a platform through appeared, alert and disappeared states, switching its BoxCollider2D,
 * animation and one-shot sound at each change. Update only acts while the player singleton reports
 * b_isPlaying. It first adds time until f_StartTime passes, then grows f_Timer and compares it
 * with the appeared or disappeared duration. In e_Always mode the platform vanishes after
 * f_AppearedTime no matter where the player is. In e_OnlyPlayerOn mode the countdown starts when
 * the player lands, or with reset enabled runs only while the player stands on it.
 * AppearedPlatform and DisAppearedPlatform both zero f_Timer, so each phase is timed from its own
 * start.
 */
using FMODUnity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Platform_Disappeared : MonoBehaviour
{
    [Tooltip("현재 상태 (초기값 세팅 역할도 함)")]
    public bool b_isAppered; // 나타나있나?
    [Tooltip("시작 하는 시간")]
    public float f_StartTime; //by Time, 이름 오타 주의
    [Tooltip("활성화 되어있는 시간")]
    public float f_AppearedTime; //by Time
    [Tooltip("경고 하는 시간")]
    public float f_AlertTime; // by Time
    [Tooltip("사라져 있는 시간")]
    public float f_DisAppearedTime; //by Time
    [Tooltip("플레이어가 다시 밟으면 시간 리셋 사용")]
    public bool b_UseResetPlayerOn;
    [Tooltip("타입")]
    public Platform_Moving.E_Platform_MovingType E_disappeartype;

    [Header("애니메이션")]
    public string animName_Appeared;
    public string animName_Alert;
    public string animName_DisAppeared;
    /// <summary>
    /// Played by Recreate only when this string equals "Recreate".
    /// </summary>
    public string animName_Recreate;

    [Header("사운드(애니메이션 실행과 동시에 재생)")]
    public SFX_Manager.SFXData[] sfx_Appeared;
    public SFX_Manager.SFXData[] sfx_Alert;
    public SFX_Manager.SFXData[] sfx_DisAppeared;

    /// <summary>
    /// Seconds counted in the current phase; zeroed on every state change and, in e_OnlyPlayerOn
    /// mode, each frame in which no countdown is running.
    /// </summary>
    private float f_Timer;
    /// <summary>
    /// Makes the alert particles, animation and sound fire once per appeared phase; cleared by
    /// DisAppearedPlatform.
    /// </summary>
    private bool b_Alert;
    private bool b_AfterStartTime;
    /// <summary>
    /// Holds the first landing in non-reset e_OnlyPlayerOn mode so the timer keeps counting after
    /// the player leaves.
    /// </summary>
    private bool b_AfterPlayerOn;
    private bool b_ApearRecreate;

    public Platform_Base platformbase
    {
        get
        {
            // Looks the component up on every access rather than caching it.
            return GetComponent<Platform_Base>();
        }
    }
    public Animator _Anim
    {
        get
        {
            return GetComponent<Animator>();
        }
    }

    private void Start()
    {
        if (b_isAppered)
        {
            AppearedPlatform();
        }
        else
        {
            DisAppearedPlatform();
        }
        // The state set above has already zeroed f_Timer, so the start delay in Update is counted
        // from zero.
        b_AfterStartTime = false;
    }
    private void Update()
    {
        // Time is only added inside this check, so every phase stops counting while the player is
        // not playing.
        if (Singleton<PlayerBase>.Instance.b_isPlaying)
        {

            if (b_AfterStartTime)
            {
                //우선 플레이어가 밟았는지 체크함
                if (E_disappeartype == Platform_Moving.E_Platform_MovingType.e_OnlyPlayerOn && b_isAppered)
                {
                    if (b_UseResetPlayerOn)
                    {
                        if (platformbase.b_isPlayerOn)
                        {
                            f_Timer += Time.deltaTime;
                        }
                        else
                        {
                            f_Timer = 0;
                        }
                    }
                    else
                    {
                        // A landing, not mere contact, starts the held countdown and the alert.
                        if (platformbase.b_isPlayerOn && Singleton<PlayerBase>.Instance._Mover.b_isLanded)
                        {
                            b_AfterPlayerOn = true;
                            if (!b_Alert)
                            {
                                AlertPlatform();
                            }
                        }
                        if (b_AfterPlayerOn)
                        {
                            f_Timer += Time.deltaTime;
                        }
                        else
                        {
                            // Until the player has landed the timer stays at zero, so the
                            // countdown measures time since landing.
                            f_Timer = 0;
                        }
                    }
                }
                else
                {
                    // Reached by e_Always platforms in either state and by e_OnlyPlayerOn
                    // platforms while disappeared, so reappearing is always timed.
                    f_Timer += Time.deltaTime;
                }

                if (b_isAppered)
                {
                    switch (E_disappeartype)
                    {
                        case Platform_Moving.E_Platform_MovingType.e_Always:
                            if (CustomMath.AisBiggerThanB(f_Timer, f_AppearedTime))//activedtime넘기면 사라짐
                            {
                                DisAppearedPlatform();
                            }
                            break;
                        case Platform_Moving.E_Platform_MovingType.e_OnlyPlayerOn:
                            if (b_UseResetPlayerOn)
                            {
                                // Stepping off zeroes the timer above, so in reset mode the
                                // platform vanishes only after continuous standing; e.g.
                                // f_AppearedTime 2 needs 2 unbroken seconds on it.
                                if (platformbase.b_isPlayerOn)//플레이어가 밟은동안,
                                {
                                    if (Singleton<PlayerBase>.Instance._Mover.b_isLanded && !b_Alert)
                                    {
                                        AlertPlatform();
                                    }
                                    if (CustomMath.AisBiggerThanB(f_Timer, f_AppearedTime))//activedtime넘기면 사라짐
                                    {
                                        DisAppearedPlatform();
                                    }
                                }
                            }
                            else
                            {
                                // The timer starts at landing, so with f_AppearedTime 2 the
                                // platform disappears about 1 second after the player lands.
                                if (b_Alert &&
                                    CustomMath.AisBiggerThanB(f_Timer, f_AppearedTime * 0.5f))//activedtime넘기면 사라짐 // 경고상태시 타이머 0 시작이라서 비교 하프 경고 타임 임시조정
                                {
                                    DisAppearedPlatform();
                                }
                            }
                            break;
                    }
                }
                else
                {
                    // In the disappeared state the timer runs for every type, so the platform
                    // returns once f_Timer passes f_DisAppearedTime.
                    if (CustomMath.AisBiggerThanB(f_Timer, f_DisAppearedTime))//disappearedtime넘기면 나타남
                    {
                        AppearedPlatform();
                    }
                }
            }
            else
            {
                //우선 활성화 안된 상태라서 생길떄까지 Time만 주고
                f_Timer += Time.deltaTime;
                if (CustomMath.AisBiggerThanB(f_Timer, f_StartTime))
                {
                    b_AfterStartTime = true;
                }
            }
        }
        
    }
    private void AppearedPlatform() // 사라짐 -> 보임, 새로 만들어짬
    {
        b_ApearRecreate = false;
        b_isAppered = true;
        f_Timer = 0;
        // The collider is turned back on so the player can stand on the platform again.
        GetComponent<BoxCollider2D>().enabled = true;
        _Anim.Play(animName_Appeared);
        PlayAudio_Appeared();
    }
    private void AlertPlatform() //사라지기 전 깜빡임
    {
        // Leaves f_Timer alone; it only shows the warning and keeps the collider on.
        Singleton<ParticleManager>.Instance.OnBreakPlatformParticle(transform.position);
        b_Alert = true;
        GetComponent<BoxCollider2D>().enabled = true;
        _Anim.Play(animName_Alert);
        PlayAudio_Alert();
    }
    /// <summary>
    /// Lets other code start the landing countdown under the same conditions Update checks:
    /// e_OnlyPlayerOn, appeared, not yet alerted and the player landed. In reset mode only the
    /// alert takes effect, because the timer there depends on standing, not on b_AfterPlayerOn.
    /// </summary>
    public void RequestDisAppearedByLand()
    {
        if (E_disappeartype == Platform_Moving.E_Platform_MovingType.e_OnlyPlayerOn && b_isAppered && !b_Alert && Singleton<PlayerBase>.Instance._Mover.b_isLanded)
        {
            b_AfterPlayerOn = true;
            AlertPlatform();
        }
    }
    private void DisAppearedPlatform() // 보임 -> 바로 사라지지 않고 애니메이션으로 사라짐, 비활성화
    {
        f_Timer = 0;
        b_ApearRecreate = false;
        b_Alert = false;
        b_isAppered = false;
        b_AfterPlayerOn = false;
        GetComponent<BoxCollider2D>().enabled = false;
        // With the collider off, the player would otherwise stay marked as grounded here, so the
        // Platform_Base flag and the first ground checker's state are cleared and Fall is called.
        if(platformbase.b_isPlayerOn)
        {
            platformbase.b_isPlayerOn = false;
            Singleton<PlayerBase>.Instance._Mover.Tr_GroundChecker[0].GetComponent<GroundChecker>().b_isOnGround = false;
            Singleton<PlayerBase>.Instance._Mover.Tr_GroundChecker[0].GetComponent<GroundChecker>().col = null;
            Singleton<PlayerBase>.Instance._Mover.Tr_GroundChecker[0].GetComponent<GroundChecker>().CurrentAttached = null;
            Singleton<PlayerBase>.Instance._Mover.Fall();
        }
        // Each disappearance starts its own Recreate coroutine, timed by WaitForSeconds rather
        // than by f_Timer.
        StartCoroutine(Recreate());
        _Anim.Play(animName_DisAppeared);
        PlayAudio_DisAppeared();
    }

    IEnumerator Recreate()
    {
        Debug.Log(f_DisAppearedTime);
        // Ends 0.25 s before the disappeared time; e.g. f_DisAppearedTime 3 gives a 2.75 s wait,
        // so the recreate animation starts just ahead of the timed reappearance.
        yield return new WaitForSeconds(f_DisAppearedTime - 0.25f);
        if (this.animName_Recreate.Equals("Recreate")) 
        {
            // Layer 0 at normalized time 0 restarts the clip even if it is already playing.
            _Anim.Play(animName_Recreate, 0, 0f);
        }
    }

    public void PlayAudio(string str_SFXtoPlayLoc)
    {
        // Plays only when FadeCanvas reports b_StartOperation and the event path is not null or
        // empty, at the platform's position.
        if(Singleton<FadeCanvas>.Instance.b_StartOperation && str_SFXtoPlayLoc != null && str_SFXtoPlayLoc != string.Empty)
        {
            RuntimeManager.PlayOneShot(str_SFXtoPlayLoc,this.gameObject.transform.position);
        }
    }


    public void PlayAudio_Appeared()
    {
        if(sfx_Appeared.Length > 0 && sfx_Appeared != null)
        {
            // The integer overload excludes the upper bound, so any entry from 0 to Length-1 can
            // be picked.
            PlayAudio(sfx_Appeared[Random.RandomRange(0, sfx_Appeared.Length)].str_FmodSFX_Loc);
        }
    }
    public void PlayAudio_Alert()
    {
        if (sfx_Alert.Length > 0 && sfx_Alert != null)
        {
            PlayAudio(sfx_Alert[Random.RandomRange(0, sfx_Alert.Length)].str_FmodSFX_Loc);
        }
    }
    public void PlayAudio_DisAppeared()
    {
        if (sfx_DisAppeared.Length > 0 && sfx_DisAppeared != null)
        {
            PlayAudio(sfx_DisAppeared[Random.RandomRange(0, sfx_DisAppeared.Length)].str_FmodSFX_Loc);
        }
    }
}
