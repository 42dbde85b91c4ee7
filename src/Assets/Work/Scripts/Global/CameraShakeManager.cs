/*
 * Plays a ProCamera2D shake preset. BossStep picks one from bossStepShake by boss index, which
 * must lie within that array.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

// 카메라 흔들기는 모두 여기서 (CameraEffectManager.BaseShakeEffect도 이걸 부른다)
public class CameraShakeManager : Singleton<CameraShakeManager>
{
    [Tooltip("보스 번호별 발걸음 흔들림")]
    public ShakePreset[] bossStepShake;

    public void OnShake(ShakePreset _preset)
    {
        ProCamera2DShake.Instance.Shake(_preset);
    }

    public void BossStep(int _bossIndex)
    {
        OnShake(bossStepShake[_bossIndex]);
    }
}
