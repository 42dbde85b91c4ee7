/*
 * Shows or hides groups of scene objects according to saved game state. Each DisableEvent entry
 * names its objects and a rule, either a comparison of the shared progress value against one or
 * two numbers, or an event-monster flag. DisablerOperation evaluates every entry in array order
 * each time it is called. For flag entries it can also change the background music and open a
 * linked Event_BossBlock, with the eventType argument passed on to decide whether the opening is
 * announced by sound and a camera effect.
 */
using UnityEngine;

public class Event_DisableObj : MonoBehaviour
{
    [System.Serializable]
    public struct DisableEvent
    {
        /// <summary>
        /// The objects that all receive the same SetActive call for this entry.
        /// </summary>
        public GameObject[] DisableObject;
        public EventDisableType e_DisableType;
        [Header("LoadOnce 전용")]
        [Header("Progress 전용")]
        public int n_DisableNum;
        [Tooltip("Between, NotBetween 쓸때만 사용 (이게 큰 쪽)")]
        public int n_DisableNumToBetween;
        public e_InEquality e_inequality;
        [Header("MonsterDead 전용")]
        [Tooltip("절대 번호가 겹치지 않게 해야함")]
        public int n_Event_MonsterDead;
        /// <summary>
        /// Selects which flag state shows the objects: with true they are shown while the flag is
        /// set, with false they are shown while it is clear.
        /// </summary>
        public bool b_EventActive;
        [Header("AbilityGet 전용")]
        public AbilCheck abilcheck;
        [Header("BossBlock 실행용")]
        public Event_BossBlock BossBlocker;
        [Header("BGM 변환용")]
        public bool b_UseChangeBGM;
        public string str_BGMLoc;

    }

    public DisableEvent[] disableEvent;

    /// <summary>
    /// None and LoadOnce have cases that do nothing. AbilGetted has no case at all, so entries of
    /// that type are skipped by the switch.
    /// </summary>
    public enum EventDisableType
    {
        None,
        LoadOnce,
        Static_Progress,
        MonsterDead,
        AbilGetted
    }    

    void Start()
    {
        
    }

    public void DisablerOperation(int eventType)
    {
        for(int i=0; i< disableEvent.Length; i++)
        {
            switch (disableEvent[i].e_DisableType)
            {
                case EventDisableType.None:

                    break;

                case EventDisableType.LoadOnce:
                    
                    break;

                // Each comparison reads n_Progress at the time of the call. Examples use
                // n_DisableNum 5 with n_Progress p.
                case EventDisableType.Static_Progress:
                    switch (disableEvent[i].e_inequality)
                    {
                        case e_InEquality.Same:
                            // Hides when p equals 5 and shows otherwise.
                            if (disableEvent[i].n_DisableNum == Singleton<StaticDataManager>.Instance.n_Progress)
                            {
                                event_DisableObjects(i);
                            }
                            else
                            {
                                event_EnableObjects(i);
                            }
                            break;

                        case e_InEquality.MoreThan:
                            // Hides when p is 5 or less and shows when p is 6 or more.
                            if (disableEvent[i].n_DisableNum >= Singleton<StaticDataManager>.Instance.n_Progress)
                            {
                                event_DisableObjects(i);
                            }
                            else
                            {
                                event_EnableObjects(i);
                            }
                            break;

                        case e_InEquality.LessThan:
                            // Hides when p is 5 or more and shows when p is 4 or less.
                            if (disableEvent[i].n_DisableNum <= Singleton<StaticDataManager>.Instance.n_Progress)
                            {
                                event_DisableObjects(i);
                            }
                            else
                            {
                                event_EnableObjects(i);
                            }
                            break;

                        case e_InEquality.Over:
                            // Hides when p is 4 or less. This case has no else branch, so the
                            // objects are left as they are when p is 5 or more.
                            if (disableEvent[i].n_DisableNum > Singleton<StaticDataManager>.Instance.n_Progress)
                            {
                                event_DisableObjects(i);
                            }
                            break;

                        case e_InEquality.Under:
                            // Hides when p is 6 or more and shows otherwise.
                            if (disableEvent[i].n_DisableNum < Singleton<StaticDataManager>.Instance.n_Progress)
                            {
                                event_DisableObjects(i);
                            }
                            else
                            {
                                event_EnableObjects(i);
                            }
                            break;
                        case e_InEquality.Between:
                            // Inclusive range: with bounds 3 and 7, p from 3 to 7 hides and any
                            // other p shows.
                            if (disableEvent[i].n_DisableNum <= Singleton<StaticDataManager>.Instance.n_Progress && disableEvent[i].n_DisableNumToBetween >= Singleton<StaticDataManager>.Instance.n_Progress)
                            {
                                event_DisableObjects(i);
                            }
                            else
                            {
                                event_EnableObjects(i);
                            }
                            break;
                        case e_InEquality.NotBetween:
                            // The complement of Between: with bounds 3 and 7, p of 2 or 8 hides
                            // and p from 3 to 7 shows.
                            if (disableEvent[i].n_DisableNum > Singleton<StaticDataManager>.Instance.n_Progress || disableEvent[i].n_DisableNumToBetween < Singleton<StaticDataManager>.Instance.n_Progress)
                            {
                                event_DisableObjects(i);
                            }
                            else
                            {
                                event_EnableObjects(i);
                            }
                            break;
                        case e_InEquality.Not:
                            // Hides for any p other than 5 and shows only at 5.
                            if (disableEvent[i].n_DisableNum != Singleton<StaticDataManager>.Instance.n_Progress)
                            {
                                event_DisableObjects(i);
                            }
                            else
                            {
                                event_EnableObjects(i);
                            }

                            break;
                    }
                    break;

                case EventDisableType.MonsterDead:
                    // When the flag is set, b_EventActive chooses between showing the objects
                    // (with an optional BGM change) and hiding them. In either case any linked
                    // block is then opened.
                    if (Singleton<StaticDataManager>.Instance.n_EventMonsterActive[disableEvent[i].n_Event_MonsterDead])
                    {
                        if (disableEvent[i].b_EventActive == true)
                        {
                            event_EnableObjects(i);
                            if(disableEvent[i].b_UseChangeBGM)
                            {
                                Singleton<BGM_Manager>.Instance.PlayBGM(disableEvent[i].str_BGMLoc, 0.0f);
                            }
                        }
                        else
                        {
                            event_DisableObjects(i);

                            
                        }

                        if (disableEvent[i].BossBlocker != null)
                        {
                            disableEvent[i].BossBlocker.EndBlockEvent_Start(eventType);

                            // A camera effect accompanies the opening only when eventType is
                            // non-zero; the initial pass with mode 0 stays quiet.
                            if (eventType != 0)
                            {
                                CameraEffectManager.OnBossBlockMove();
                            }
                        }
                    }
                    else if (Singleton<StaticDataManager>.Instance.n_EventMonsterActive[disableEvent[i].n_Event_MonsterDead] == false)
                    {
                        // When the flag is clear, the choices are reversed, and the BGM change
                        // happens only in the branch that shows the objects.
                        if (disableEvent[i].b_EventActive == true)
                        {
                            event_DisableObjects(i);
                        }
                        else
                        {
                            event_EnableObjects(i);
                            if (disableEvent[i].b_UseChangeBGM)
                            {
                                Singleton<BGM_Manager>.Instance.PlayBGM(disableEvent[i].str_BGMLoc, 0.0f);
                            }
                        }

                        
                    }
                    
                    break;
            }
        }
        
    }

    /// <summary>
    /// Applies the same active state to every object of entry i.
    /// </summary>
    void event_DisableObjects(int i)
    {
        for (int j = 0; j < disableEvent[i].DisableObject.Length; j++)
        {
            disableEvent[i].DisableObject[j].SetActive(false);
        }
    }

    void event_EnableObjects(int i)
    {
        for (int j = 0; j < disableEvent[i].DisableObject.Length; j++)
        {
            disableEvent[i].DisableObject[j].SetActive(true);
        }
    }

}
