/*
 * Plays FMOD one-shot events named in str_SFXtoPlayLoc at this object's position. It can play one
 * after a delay through a coroutine, or play one at once using the last index the delayed overload
 * accepted.
 */
using System.Collections;
using UnityEngine;
using FMODUnity;

public class NPC_AudioPlayer : MonoBehaviour {
    public string[] str_SFXtoPlayLoc;
    private int n_TmpNo;

    //params : AudioNo, Time
    public void PlayAudio(int _AudioNo, float _Time)
    {
        // Null or empty entries are skipped, so n_TmpNo keeps its previous index.
        if (str_SFXtoPlayLoc[_AudioNo] != null && str_SFXtoPlayLoc[_AudioNo] != string.Empty)
        {
            n_TmpNo = _AudioNo;
            StartCoroutine(PlayAudioDelayed(_AudioNo, _Time));
        }
    }

    //즉시 재생
    public void PlayAudio()
    {
        RuntimeManager.PlayOneShot(str_SFXtoPlayLoc[n_TmpNo], this.gameObject.transform.position);
    }

    private IEnumerator PlayAudioDelayed(int _AudioNo, float _Time)
    {
        yield return new WaitForSeconds(_Time);
        // The position is read when the delay ends, so the sound plays where the object is at that
        // moment.
        RuntimeManager.PlayOneShot(str_SFXtoPlayLoc[_AudioNo], this.gameObject.transform.position);
    }


}
