/*
 * Schedules a delayed background-music change: ChangeBGM stores the index into str_BGMToChangeLoc,
 * and PlayAudio plays that entry once the delay has passed.
 */
using UnityEngine;

public class NPC_BGMChanger : MonoBehaviour
{
    public string[] str_BGMToChangeLoc;
    int n_Tmp;

    public void ChangeBGM(int _BGMNo, float _Time)
    {
        n_Tmp = _BGMNo;
        Invoke("PlayAudio", _Time);
    }

    public void PlayAudio()
    {
        Singleton<BGM_Manager>.Instance.PlayBGM(str_BGMToChangeLoc[n_Tmp], 0);
    }
}
