/*
 * Spawns the death particle for a boss index from SimplePool at a position, then sends it
 * OnParticle.
 */
using UnityEngine;

// 보스 번호별 사망 파티클
public class BossParticleManager : Singleton<BossParticleManager>
{
    public GameObject[] bossDeadParticle;

    public void OnBossDeadParticle(int _bossIndex, Vector3 _pos)
    {
        SimplePool.Spawn(bossDeadParticle[_bossIndex], _pos, Quaternion.identity).SendMessage("OnParticle");
    }
}
