/*
 * Music changes go through str_NextBGM, so a delayed change can be scheduled with Invoke and run
 * later by name. ChangeToNextBGM compares that path with str_CurrentBGM, so the same track keeps
 * playing across scenes. Ambience changes at once in PlayAMB, with the same check against its
 * current path. A null or empty path stops the current event and leaves nothing playing.
 * str_CurrentBGM and str_CurrentAMB are null whenever no event is held, and the stop steps test
 * exactly that.
 */
using System;
using UnityEngine;
using FMOD.Studio;
using FMODUnity;

// The music (BGM) and ambience (AMB) events: one of each plays at a time. SetBGM, called on every scene load, sets
// the buses to the options' volume and plays the scene's entry of bgmdata unless a cinematic blocked the change.
public class BGM_Manager : Singleton<BGM_Manager>
{
    [Serializable]
    public struct BGMData
    {
        public string str_SceneName;
        public string str_FmodBGM_Loc;
        public string str_FmodAMB_Loc;
        public float f_Delay;
        public bool b_UseBGMBlock;
    }

    public BGMData[] bgmdata;

    public string str_BGMBus = "bus:/BGM";
    public string str_AMBBus = "bus:/AMB";
    public string str_AMBSubBus = "bus:/AMB_Sub";

    public bool b_BGMBlocked;
    public bool b_AMBBlocked;

    public string str_CurrentBGM;
    public string str_CurrentAMB;
    string str_NextBGM;
    EventInstance bgmEv;
    EventInstance ambEv;

    public void SetBGM()
    {
        // Both ambience buses also take the music volume option; sfxSoundScale is not applied
        // here.
        ChangeBGMVolume(Singleton<OptionManager>.Instance.bgmSoundScale);
        ChangeAMBVolume(Singleton<OptionManager>.Instance.bgmSoundScale);
        ChangeAMBSubVolume(Singleton<OptionManager>.Instance.bgmSoundScale);

        // Only the first bgmdata entry whose scene name matches is used; a scene with no entry
        // leaves music and ambience as they were.
        string sceneName = Application.loadedLevelName;
        for (int i = 0; i < bgmdata.Length; i++)
        {
            if (bgmdata[i].str_SceneName == sceneName)
            {
                if (!b_BGMBlocked)
                    PlayBGM(bgmdata[i].str_FmodBGM_Loc, bgmdata[i].f_Delay);
                if (!b_AMBBlocked)
                    PlayAMB(bgmdata[i].str_FmodAMB_Loc);
                return;
            }
        }
    }

    public void PlayBGM(string _loc, float _delay)
    {
        str_NextBGM = _loc;
        // Invoke calls by method name, so a later PlayBGM that changes str_NextBGM before the
        // delay ends makes the pending call play the newer path.
        if (_delay > 0f)
            Invoke("ChangeToNextBGM", _delay);
        else
            ChangeToNextBGM();
    }

    void ChangeToNextBGM()
    {
        if (str_NextBGM == str_CurrentBGM)
            return;

        Stop_BGMev();
        if (string.IsNullOrEmpty(str_NextBGM))
            return;

        str_CurrentBGM = str_NextBGM;
        bgmEv = RuntimeManager.CreateInstance(str_CurrentBGM);
        bgmEv.start();
    }

    public void Stop_BGMev()
    {
        // The test is on the path, not the handle, so a second stop after the path was cleared
        // does nothing.
        if (str_CurrentBGM == null)
            return;

        bgmEv.stop(STOP_MODE.ALLOWFADEOUT);
        str_CurrentBGM = null;
    }

    void PlayAMB(string _loc)
    {
        if (_loc == str_CurrentAMB)
            return;

        if (str_CurrentAMB != null)
            ambEv.stop(STOP_MODE.ALLOWFADEOUT);
        str_CurrentAMB = null;
        if (string.IsNullOrEmpty(_loc))
            return;

        str_CurrentAMB = _loc;
        ambEv = RuntimeManager.CreateInstance(str_CurrentAMB);
        ambEv.start();
    }

    public void ChangeBGMVolume(float _volume)
    {
        RuntimeManager.GetBus(str_BGMBus).setVolume(_volume);
    }

    public void ChangeAMBVolume(float _volume)
    {
        RuntimeManager.GetBus(str_AMBBus).setVolume(_volume);
    }

    public void ChangeAMBSubVolume(float _volume)
    {
        RuntimeManager.GetBus(str_AMBSubBus).setVolume(_volume);
    }

    public void BGM_BlockChange()
    {
        b_BGMBlocked = true;
    }

    public void BGM_UnblockChange()
    {
        b_BGMBlocked = false;
    }

    public void AMB_BlockChange()
    {
        b_AMBBlocked = true;
    }

    public void AMB_UnblockChange()
    {
        b_AMBBlocked = false;
    }
}
