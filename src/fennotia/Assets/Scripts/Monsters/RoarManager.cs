/*
 * OnBossRoar starts a coroutine. Every eachDelay seconds until duration is reached, it takes the
 * first idle RoarEffect, sets its scaleSpeed to strength and fires it at the position plus
 * offsetPos.
 */
using System.Collections;
using UnityEngine;

// 보스 포효: 보스 번호의 RoarData대로 포효 파동(RoarEffect)을 일정 간격으로, 그 세기(퍼지는 속도)로 퍼뜨린다.
public class RoarManager : Singleton<RoarManager>
{
    [Tooltip("보스 번호별 포효 정보")]
    public RoarData[] roarDatas;
    [Tooltip("돌려쓰는 포효 파동")]
    public RoarEffect[] roarEffects;

    public void OnBossRoar(Vector3 _pos, int _bossIndex)
    {
        StartCoroutine(RoarCoroutine(_pos, roarDatas[_bossIndex]));
    }

    IEnumerator RoarCoroutine(Vector3 _pos, RoarData _data)
    {
        float timer = 0f;
        while (timer < _data.duration)
        {
            RoarEffect effect = GetRoarEffect();
            // When every effect is busy, that wave is skipped rather than waited for.
            if (effect != null)
            {
                effect.gameObject.SetActive(true);
                effect.scaleSpeed = _data.strength;
                effect.OnRoar(_pos + _data.offsetPos);
            }
            yield return new WaitForSeconds(_data.eachDelay);
            // Time is counted in delays: duration 1 with eachDelay 0.3 fires at 0, 0.3, 0.6 and
            // 0.9 s.
            timer += _data.eachDelay;
        }
    }

    RoarEffect GetRoarEffect()
    {
        for (int i = 0; i < roarEffects.Length; i++)
        {
            if (!roarEffects[i].isOn)
            {
                return roarEffects[i];
            }
        }
        return null;
    }
}
