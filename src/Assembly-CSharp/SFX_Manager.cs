using System;

public static class SFX_Manager
{
    // A sound effect as the inspector sets it: its FMOD event path, played after f_Delay seconds.
    [Serializable]
    public struct SFXData
    {
        public string str_SFXName;
        public string str_FmodSFX_Loc;
        public float f_Delay;
    }
}
