/*
 * Closes and opens a boss area by setting switch targets on moving platforms, depending on the
 * shared event-monster flag at n_EventMonster. Closing runs only while that flag is false and
 * opening only while it is true, so calling either method twice in one state does nothing.
 * b_ActiveAtTrue decides whether target index 0 or 1 counts as closed.
 */
using UnityEngine;

public class Event_BossBlock : MonoBehaviour
{
    [Tooltip("이 이벤트에 연관된 몬스터활성화Event")]
    public int n_EventMonster;
    bool b_EventMonsterActived;
    public bool b_ActiveAtTrue;

    public Platform_Moving[] Blocker;

    public string SFX_StartSoundLoc;
    public string SFX_EndSoundLoc;

    public void StartBlockEvent_Start()
    {
        // The flag is read again on each call, so a state changed since the last call is always
        // honoured.
        EventActiveCheck();

        if(!b_EventMonsterActived)
        {
            for (int i = 0; i < Blocker.Length; i++)
            {

                // With b_ActiveAtTrue set, closing moves to target 0 and opening moves to target
                // 1; without it, the indices are swapped. b_isSwitchOn is set in both cases.
                if (b_ActiveAtTrue)
                {
                    Blocker[i].b_isSwitchOn = true;
                    Blocker[i].n_SwitchMoveTo = 0;
                    Blocker[i].n_CurrentTarget = 0;
                }
                else
                {
                    Blocker[i].b_isSwitchOn = true;
                    Blocker[i].n_SwitchMoveTo = 1;
                    Blocker[i].n_CurrentTarget = 1;
                }


                // Sound plays only after the fade canvas reports that it has started operating,
                // which keeps placement during scene load silent.
                if (Singleton<FadeCanvas>.Instance.b_StartOperation)
                {
                    PlayAudio(SFX_StartSoundLoc, Blocker[i].gameObject);
                }
            }
        }
        
    }

    public void EndBlockEvent_Start(int eventType)
    {
        EventActiveCheck();

        if(b_EventMonsterActived)
        {
            for (int i = 0; i < Blocker.Length; i++)
            {

                if (b_ActiveAtTrue)
                {
                    Blocker[i].b_isSwitchOn = true;
                    Blocker[i].n_SwitchMoveTo = 1;
                    Blocker[i].n_CurrentTarget = 1;
                }
                else
                {
                    Blocker[i].b_isSwitchOn = true;
                    Blocker[i].n_SwitchMoveTo = 0;
                    Blocker[i].n_CurrentTarget = 0;
                }

                // eventType 0, used by the disablers' initial pass, opens the walls silently; any
                // other value also plays the end sound.
                if(eventType != 0)
                {
                    if (Singleton<FadeCanvas>.Instance.b_StartOperation)
                    {
                        PlayAudio(SFX_EndSoundLoc, Blocker[i].gameObject);
                    }
                }
            }
        }
        
    }

    void EventActiveCheck()
    {
        // Because the flag is a bool, the else-if branch covers every case the first branch does
        // not, so the field is always overwritten.
        if (Singleton<StaticDataManager>.Instance.n_EventMonsterActive[n_EventMonster])
        {
            b_EventMonsterActived = true;
        }
        else if (Singleton<StaticDataManager>.Instance.n_EventMonsterActive[n_EventMonster] == false)
        {
            b_EventMonsterActived = false;
        }

        
    }

    void PlayAudio(string str_SFXtoPlayLoc, GameObject obj)
    {
        if (str_SFXtoPlayLoc != null && str_SFXtoPlayLoc != string.Empty)
        {
            FMODUnity.RuntimeManager.PlayOneShot(str_SFXtoPlayLoc, obj.transform.position);
        }
    }
}
