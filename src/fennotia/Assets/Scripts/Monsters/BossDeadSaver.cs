using UnityEngine;

// 보스가 죽으면 처치 기록을 남기고 저장한다 (StaticDataManager.n_EventMonsterActive = 세이브의 ba_KillBoss)
public class BossDeadSaver : MonoBehaviour
{
    [Tooltip("이 보스의 이벤트 몬스터 번호")]
    public int n_EventMonsterNo;

    public void BossDeadSave()
    {
        Singleton<StaticDataManager>.Instance.SD_MonsterTrue(n_EventMonsterNo);
        Singleton<StaticDataManager>.Instance.Save_SaveBase();
    }
}
