/*
 * Turns a group of GameObjects on and off, with an optional Animator clip and FMOD sound for each
 * change. After a start delay of f_StartTime, Update dispatches on e_OnOffType: a repeating on/off
 * timer, a player-area toggle with optional delays, or a one-shot on or off when the player enters
 * any area. A single field, f_Time, serves both the start delay and whichever timer the type uses.
 * Every increment is scaled by stoptime, so StopManager's StopObject freezes all timing and
 * animators until Resume.
 */
using UnityEngine;


// 어느 오브젝트가 특정 조건에 따라 On/Off 되는 오브젝트에 넣어줍니다.
// Platform 등. 현재는 체크시 킨다고 되어 있음.
public class Object_OnOff : MonoBehaviour, StopInterface
{

    // 오브젝트를 On/Off 할 때 방식을 정하는 인터페이스
    // 시간으로 On/Off, 특정 Area에 들어갔을 때 On/Off
    public enum E_OnOffType
    {
        None,
        Time,
        AreaPlayerOn,
        AreaOnlyOnOnce,
        AreaOnlyOffOnce,
        DBisTrue,
    }

    Animator mAnim;

    public Animator _Anim
    {
        get
        {
            // Caches the Animator on first use. When there is none, _Anim stays null and the
            // lookup repeats on each access.
            if (mAnim == null)
            {
                mAnim = GetComponent<Animator>();

            }
            return mAnim;
        }
    }

    [System.Serializable]
    public struct EffectData
    {
        public string EffectName;
        public string str_animName;

        public SFX_Manager.SFXData sfxdata;
    }


    [Tooltip("타입")]
    public E_OnOffType e_OnOffType;

    // 한번만 쓰고자 할 때
    public bool b_isWorkOnce;


    [Header("공통")]

    [Tooltip("OnOff할 오브젝트")]
    public GameObject[] OnOffObject;

    [Tooltip("시작하는 시간 (타입과 무관)")]
    public float f_StartTime;

    [Header("체크용 (건드리지마세요)")]
    public bool b_isStarted;
    public bool b_isOn;
    public bool b_OnceWorked = false;
    public float f_Time;
    public bool b_RequestedOn = false;



    [Header("시간기준 전용")]

    [Tooltip("켜져있는 시간")]
    public float f_OnTime;
    [Tooltip("꺼져있는 시간")]
    public float f_OffTime;


    [Header("범위기준 전용")]

    [Tooltip("체크 컬라이더 박스")]
    public Transform[] Tr_PlayerCheckArea;
    [Tooltip("범위에 있으면 활성화 / 비활성화")]
    public bool b_ActivePlayerOn;
    [Tooltip("체크용 (건드리지마세요)")]
    public bool b_isPlayerOn;

    // 체크를 했을 때 반드시 바로 on이 되어야 할 필요가 없을 때.
    // 체크를 안했을 때 즉시 off가 되어야 할 필요가 없을 때
    [Header("범위기준 지연시간")]
    public bool b_UseStayDelay = false;
    public float f_OnDelay;
    public float f_OffDelay;

    [Header("애니메이션이 있을때. 0: Idle, 1: On , 2: Off")]
    public EffectData[] OnOffEffectData;

    
    public Animator[] stopAnim;

    public int stoptime = 1;

    private bool isStopUI = false;
    // Use this for initialization
    void Start()
    {

        b_isStarted = false;
        f_Time = 0.0f;
        // Plays the idle entry (index 0) of OnOffEffectData if an Animator exists and that entry
        // has a clip name.
        PlayAnimation(0);

        // An Animator on this object replaces whatever stopAnim held, so only it is paused by
        // StopObject.
        if (GetComponent<Animator>())
        {
            stopAnim = new Animator[1];
            stopAnim[0] = GetComponent<Animator>();
        }
    }

    private void Awake()
    {
        // Registering in Awake puts this object with StopManager before its Start runs.
        SetStopInterFace();
    }

    // Update is called once per frame
    void Update()
    {
        if (b_isStarted.Equals(true))
        {
            // Once a run-once instance has recorded a change, Update returns before any type logic
            // and the current state is frozen.
            if (b_isWorkOnce.Equals(true) && b_OnceWorked.Equals(true))
                return;
            switch (e_OnOffType)
            {
                // None and DBisTrue have no behaviour in this method.
                case E_OnOffType.None:
                    {

                    }
                    break;
                // 시간 단계에 따라 온오프가 바뀌면 이 함수 호출
                case E_OnOffType.Time:
                    {
                        OnOffByTime();
                    }
                    break;
                
                case E_OnOffType.AreaPlayerOn:
                    {
                        OnOffByAreaPlayerOn();
                    }
                    break;

                case E_OnOffType.AreaOnlyOnOnce:
                    {
                        OnByAreaPlayerOn();
                    }
                    break;
                case E_OnOffType.AreaOnlyOffOnce:
                    {
                        OffByAreaPlayerOn();
                    }
                    break;

                case E_OnOffType.DBisTrue:
                    {
                        
                    }
                    break;

            }
        }
        else
        {
            // Start delay: f_Time counts up until it exceeds f_StartTime, then resets so the
            // chosen type starts from zero on the next frame. With f_StartTime 0, the second frame
            // starts it, because the first only adds time.
            if (f_Time > f_StartTime)
            {
                b_isStarted = true;
                f_Time = 0.0f;
            }
            else
            {
                f_Time += Time.deltaTime * stoptime;
            }
        }


    }


    // 오브젝트 On 혹은 Off 하는 함수들
    void OnObject()
    {
        // The on animation and sound are triggered once per object. With an empty OnOffObject,
        // only b_isOn changes.
        for(int i=0; i < OnOffObject.Length;++i)
        {
            OnOffObject[i].gameObject.SetActive(true);
            PlayAnimation(1);
         }

        b_isOn = true;
    }

    void OffObject()
    {
        for(int i=0; i < OnOffObject.Length;++i)
        {
            OnOffObject[i].gameObject.SetActive(false);
            PlayAnimation(2);
        }
        b_isOn = false;
    }

    // OnOff 오브젝트 중 하나라도 해당 활성 상태인지 확인
    private bool HasObjectInState(bool _active)
    {
        // Returns true when any object's own active flag matches. An empty array gives false.
        for (int i = 0; i < OnOffObject.Length; ++i)
        {
            if (OnOffObject[i].activeSelf == _active)
                return true;
        }
        return false;
    }

    // 각 타입별에 따른 온오프 수식이 들어가는 부분

    // 시간 단계에 따라 온오프가 바뀌기
    void OnOffByTime()
    {

        // Alternates phases using b_isOn. Starting off, which is the default, the objects stay off
        // for f_OffTime seconds and then on for f_OnTime seconds. For example, values of 1 and 2
        // give off 1 s, on 2 s, repeating.
        if (b_isOn)
        {
            if (f_Time > f_OnTime)
            {
                OffObject();
                f_Time = 0.0f;
            }
            else
            {
                f_Time += Time.deltaTime * stoptime;
            }
        }
        else
        {
            if (f_Time > f_OffTime)
            {
                OnObject();
                f_Time = 0.0f;
            }
            else
            {
                f_Time += Time.deltaTime * stoptime;
            }
        }

    }

    // 특정 Area에 들어갔을 때 on off 모두
    void OnOffByAreaPlayerOn()
    {
        // Scans the areas for the first PlayerFinder that reports the player; setting i to the
        // length ends the loop early. Every area Transform must carry a PlayerFinder. Without a
        // stay delay, entering or leaving flips b_RequestedOn and zeroes f_Time so the delay
        // counts from that moment. With b_UseStayDelay set, this loop leaves b_RequestedOn
        // untouched.
        for (int i = 0; i < Tr_PlayerCheckArea.Length;++i)
        {
            if (Tr_PlayerCheckArea[i].GetComponent<PlayerFinder>().b_isPlayerOn.Equals(true))
            {
                if (b_UseStayDelay == false)
                {
                    // On 시키고 싶은 구역에 들어갔을 때
                    if (b_ActivePlayerOn.Equals(true))
                    {
                        if(b_RequestedOn == false)
                        {
                            f_Time = 0.0f;
                            b_RequestedOn = true;
                        }
                    }

                    // Off 시키고 싶은 구역에 들어갔을 때
                    else
                    {
                        if (b_RequestedOn == true)
                        {
                            f_Time = 0.0f;
                            b_RequestedOn = false;
                        }
                    }
                }
                b_isPlayerOn = true;
                i = Tr_PlayerCheckArea.Length;
            }
            else
            {
                // On 시키고 싶은 구역에 들어갔을 때
                if (b_UseStayDelay == false)
                {
                    if (b_ActivePlayerOn.Equals(true))
                    {
                        if (b_RequestedOn == true)
                        {
                            f_Time = 0.0f;
                            b_RequestedOn = false;
                        }
                    }

                    // Off 시키고 싶은 구역에 들어갔을 때
                    else
                    {
                        if (b_RequestedOn == false)
                        {
                            f_Time = 0.0f;
                            b_RequestedOn = true;
                        }
                    
                        // Net effect of this branch: on every frame the player is outside an
                        // off-area without stay delay, b_RequestedOn ends false and f_Time is
                        // zeroed.
                        f_Time = 0.0f;
                        b_RequestedOn = false;
                    }
                }
                b_isPlayerOn = false;
            }
        }

        // For switch-on areas, while the player is inside, OnObject runs each time f_Time reaches
        // f_OnDelay, and the timer restarts. With f_OnDelay 0, it re-runs and replays the on
        // animation every frame. For example, with f_OnDelay 1 and no stay delay, the objects turn
        // on about 1 s after the player enters and turn off as soon as the player leaves.
        if (b_ActivePlayerOn.Equals(true))
        {
            // 만약 켜고 싶은 구역에 들어왔을 때
            if (b_isPlayerOn.Equals(true))
            {
                
                if (f_Time >= f_OnDelay)
                {
                    OnObject();
                    b_OnceWorked = true;
                    f_Time = 0.0f;
                }
                else
                    f_Time += Time.deltaTime * stoptime;
            }
            else
            {
                // 들어오지 않았다도 딜레이가 있으면 딜레이 영향을 받게 만든다.
                if (b_RequestedOn.Equals(true))
                {
                    // A pending request keeps counting toward f_OnDelay even after the player has
                    // left.
                    if (f_Time >= f_OnDelay)
                    {
                        OnObject();
                        b_OnceWorked = true;
                        f_Time = 0.0f;
                    }
                    else
                        f_Time += Time.deltaTime * stoptime;
                }

                // 그냥 끄기
                else
                {
                    // Turns off only if something is on, so OffObject's animation does not replay
                    // every frame.
                    if (b_isOn || HasObjectInState(true))
                        OffObject();
                    // Delay를 사용하면 머물기만 하고 벗어나지 않을 시 꺼지지 않게 만들기 위해서 초기화
                    if (b_UseStayDelay == true)
                    {
                        f_Time = 0.0f;
                    }
                    else
                    {
                        
                    }
                }
            }
        }
        else
        {
            // 끌 때도 딜레이가 있을 수 있으니 이런 케이스 제외
            if (b_RequestedOn == true)
            {
                // In off-area mode, a pending request still turns the objects on after f_OnDelay,
                // and it takes precedence over the player being inside.
                if (f_Time >= f_OnDelay)
                {
                    OnObject();
                    b_OnceWorked = true;
                    f_Time = 0.0f;
                }
                else
                    f_Time += Time.deltaTime * stoptime;
            }



            // 특정 구역에 들어가고 끄고 싶을 때.
            else if (b_isPlayerOn.Equals(true))
            {
                // Inside an off-area, the objects turn off after f_OffDelay and the timer
                // restarts, so OffObject repeats every f_OffDelay while the player stays.
                if (f_Time >= f_OffDelay)
                {
                    OffObject();
                    b_OnceWorked = true;
                    f_Time = 0.0f;
                }
                else
                    f_Time += Time.deltaTime * stoptime;
            }
            // 특정 구역에 들어가있지 않고 On시키고자 할 때
            else
            {
                // Outside the area, the objects are turned back on if any of them is off.
                if (!b_isOn || HasObjectInState(false))
                    OnObject();
                // Delay를 사용하면 머물기만 하고 벗어나지 않을 시 켜지지 않게 만들기 위해서 초기화
                if (b_UseStayDelay == true)
                {
                    f_Time = 0.0f;
                }
                else
                {
                    
                }
            }

        }
    }

    // 특정 Area에 들어갔을 때만 On
    void OnByAreaPlayerOn()
    {
        for (int i = 0; i < Tr_PlayerCheckArea.Length; ++i)
        {
            if (Tr_PlayerCheckArea[i].GetComponent<PlayerFinder>().b_isPlayerOn.Equals(true))
            {

                b_isPlayerOn = true;
                i = Tr_PlayerCheckArea.Length;
            }
            else
            {
                b_isPlayerOn = false;
            }
        }


        // Fires only once: b_OnceWorked blocks later entries even when b_isWorkOnce is false. An
        // empty Tr_PlayerCheckArea leaves b_isPlayerOn as it was.
        if (b_isPlayerOn.Equals(true) && b_OnceWorked.Equals(false))
        {
            OnObject();
            b_OnceWorked = true;
        }
    }

    // 특정 Area에 들어갔을 때만 Off
    void OffByAreaPlayerOn()
    {
        for (int i = 0; i < Tr_PlayerCheckArea.Length; ++i)
        {
            if (Tr_PlayerCheckArea[i].GetComponent<PlayerFinder>().b_isPlayerOn.Equals(true))
            {

                b_isPlayerOn = true;
                i = Tr_PlayerCheckArea.Length;
            }
            else
            {
                b_isPlayerOn = false;
            }
        }


        // Same one-shot rule as OnByAreaPlayerOn, turning the objects off instead.
        if (b_isPlayerOn.Equals(true) && b_OnceWorked.Equals(false))
        {
            OffObject();
            b_OnceWorked = true;
        }
    }

    // 마지막에 PlayAudio 타입
    void PlayAnimation(int _AnimToPlay)
    {
        if (_Anim)
        {
            // Index 0 is idle, 1 is on and 2 is off. With an Animator present, OnOffEffectData
            // needs an entry for each index played. An entry with no clip name plays neither a
            // clip nor a sound.
            if (OnOffEffectData[_AnimToPlay].str_animName != null
                 && OnOffEffectData[_AnimToPlay].str_animName != string.Empty)
            {
                _Anim.Play(OnOffEffectData[_AnimToPlay].str_animName);
                PlayAudio(OnOffEffectData[_AnimToPlay].sfxdata.str_FmodSFX_Loc);
            }
        }

    }

    public void SetStopInterFace()
    {
        Singleton<StopManager>.Instance.AddStopInterface(this);
    }

    public void StopObject()
    {
        isStopUI = true;
        // Zeroing stoptime freezes every timer in this class, since each increment multiplies
        // Time.deltaTime by it. Resume restores it to 1.
        stoptime = 0;
        
        foreach (Animator anims in stopAnim)
        {
            anims.speed = 0;
        }
    }


    public void Resume()
    {
        isStopUI = false;
        stoptime = 1;
        foreach (Animator anims in stopAnim)
        {
            anims.speed = 1;
        }
    }

    public void PlayAudio(string str_SFXtoPlayLoc)
    {
        // Plays the one-shot at this object's position, but only after FadeCanvas reports
        // b_StartOperation and only for a non-empty event path.
        if (Singleton<FadeCanvas>.Instance.b_StartOperation.Equals(true)
            && str_SFXtoPlayLoc != null
            && str_SFXtoPlayLoc != string.Empty)
        {
            FMODUnity.RuntimeManager.PlayOneShot(str_SFXtoPlayLoc, gameObject.transform.position);
        }
    }
}
