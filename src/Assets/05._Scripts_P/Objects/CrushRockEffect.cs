using UnityEngine;

// 오브젝트 전용 파괴 파티클 (없으면 CameraEffectManager.BrokeObject 기본 효과)
public class CrushRockEffect : MonoBehaviour
{
    public ParticleSystem[] particles;

    public void OnBreakParticle(Vector3 _pos)
    {
        transform.position = _pos;
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].Play();
        }
    }
}
