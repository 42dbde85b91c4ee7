/*
 * Stores progress for each NPC in an array indexed by NPC ID. Entries can be reset, changed with
 * or without a save through StaticDataManager, and filled from loaded save records. NPCManager's
 * page is rebuilt after each change. Tomb entries are counted from a fixed list of IDs.
 */
using UnityEngine;

public class SaveNPCProgressData
{
    public string s_NPCFirstMeet;
    public string s_NPCProgress;
    public string s_NPCTalkCount;
}

public class Manager_NPCProgress : Singleton<Manager_NPCProgress>
{
    [System.Serializable]
    public struct NPCProgress
    {
        [Tooltip("없어도 되는데 보기 편하게")]
        public string str_NPCName;
        public int n_NPCID;
        public bool b_isFirstMeet;
        public int n_NPCProgress;
        public int n_NPCTalkCount;
        [Header("도망령 전용")]
        public bool b_RunnerCollected;
    }
    [Tooltip("npc 개수 지정 하고 활성화 하고 Play 한 다음 다시 끄기")]
    public bool init;
    public int n_FindedTomb;
    public int n_MaxTomb;
    public NPCProgress[] NpcProgress;
    /// <summary>
    /// Size of the array built by InitNPCData. Every NPC ID used elsewhere must be below this.
    /// </summary>
    int maxNPC = 200;

    /// <summary>
    /// 32 NPC indices, 75 through 106, that GetFindedTombCount checks.
    /// </summary>
    int[] tombNPCIndex = {
        75,//묘지기
        76,77,78,79,80,
        81,82,83,84,85,
        86,87,88,89,90,
        91,92,93,94,95,
        96,97,98,99,100,
        101,102,103,104,105,
        106,//무덤
    };
    /// <summary>
    /// Only clears the first-meet flag. n_NPCTalkCount is not changed here.
    /// </summary>
    public void ChangeNPCTalkCount(int n_ID)
    {
        if (NpcProgress[n_ID].b_isFirstMeet == true)
            NpcProgress[n_ID].b_isFirstMeet = false;
    }

    public void ChangeNPCProgressbyProgressData(int n_ID,int n_ProgressToChange)
    {
        NpcProgress[n_ID].n_NPCProgress = n_ProgressToChange;
    }

    public void ChangeNPCProgress_Save(int n_ID,int n_ProgressToChange)
    {
        NpcProgress[n_ID].n_NPCProgress = n_ProgressToChange;
        // The new value is written to the array before StaticDataManager saves that entry, so the
        // saved value is the new one.
        Singleton<StaticDataManager>.Instance.Save_NPCProgress_Target(n_ID);

        Singleton<NPCManager>.Instance.InitNPCPage();
    }
    public void ChangeNPCProgress_NonSave(int n_ID, int n_ProgressToChange)
    {
        NpcProgress[n_ID].n_NPCProgress = n_ProgressToChange;
        
        Singleton<NPCManager>.Instance.InitNPCPage();
    }

    public int GetFindedTombCount()
    {
        int count = 0;

        for (int i = 0; i < tombNPCIndex.Length; i++)
        {
            // A tomb counts as found once its entry has been met, so the result lies between 0 and
            // 32.
            if (NpcProgress[tombNPCIndex[i]].b_isFirstMeet == false)
                count++;
        }

        return count;
    }
    public int GetTombMaxCount()
    {
        return 100;
    }

    public void InitNPCData()
    {
        NpcProgress = new NPCProgress[maxNPC];

        for(int i = 0; i < NpcProgress.Length; i++)
        {
            NpcProgress[i].b_isFirstMeet = true;
            NpcProgress[i].n_NPCProgress = 0;
            NpcProgress[i].n_NPCTalkCount = 0;
            // Each ID matches its array index, and the other methods use the ID as the index.
            NpcProgress[i].n_NPCID = i;
        }
        n_FindedTomb = 0;
    }

    public void SaveNPCData(int _Slot)
    {
        SetLoadNPCData(_Slot);
    }

    public void SetLoadNPCData(int _Slot)
    {
    }
    public void SetLoadNPCData(int _index,StaticDataManager.SaveNPCProgress _data)
    {
        // Copies only the first-meet flag and the progress value. The talk count and the runner
        // flag stay as they are.
        NpcProgress[_index].b_isFirstMeet = _data.b_FirstMeet;
        NpcProgress[_index].n_NPCProgress = _data.i_Progress;
    }
}
