using UnityEngine;

// 보스 분노 때 화면을 어둡게 덮었다가 걷어낸다.
public class BossRageEffectBlackOut : SecretBlackOut
{
    public void StartBlackOut()
    {
        OnBlackOut();
    }

    public void EndBlackOut()
    {
        OffBlackOut();
    }
}
