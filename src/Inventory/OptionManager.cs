/*
 * Shared settings: the chosen language, plus music and effects volume scales.
 */
using UnityEngine;

public class OptionManager : Singleton<OptionManager>
{
    public LangType langType = LangType.Kor;
    public float bgmSoundScale = 1f;
    public float sfxSoundScale = 1f;
}
