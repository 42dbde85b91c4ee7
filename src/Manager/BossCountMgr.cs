/// <summary>
/// Serializable pair of a first-meeting flag and a meeting count.
/// </summary>
[System.Serializable]
public struct BossCountMgr
{
    public bool isFirstMeet;
    public int MeetCount;
}
