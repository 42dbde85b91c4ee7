using UnityEngine;

/// <summary>
/// Keeps one first-meet flag and one meet counter per boss, and resets them all in Start.
/// </summary>
public class BossMonsterCountManager : Singleton<BossMonsterCountManager>
{
    public BossCountMgr[] bosscountmgr;
    
   
    void Start()
    {
        InitData();
    }
    
    public void InitData()
    {
        for (int i = 0; i < bosscountmgr.Length; i++)
        {
            bosscountmgr[i].isFirstMeet = true;
            bosscountmgr[i].MeetCount = 0;
        }
    }

    public void AddMeetCount(int _BossNo)
    {
        // _BossNo indexes bosscountmgr directly, so it must lie between 0 and Length - 1.
        bosscountmgr[_BossNo].isFirstMeet = false;
        bosscountmgr[_BossNo].MeetCount += 1;
    }
}
