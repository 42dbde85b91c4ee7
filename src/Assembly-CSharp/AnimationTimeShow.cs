using UnityEngine;

// 몬스터가 재생 중인 공격 애니메이션 이름과 경과 시간 (패턴 타이밍 확인용)
public class AnimationTimeShow : MonoBehaviour
{
    public string str_AnimName;
    public float f_AnimTime;

    public void InitTime(string _animName)
    {
        str_AnimName = _animName;
        f_AnimTime = 0f;
    }

    void Update()
    {
        f_AnimTime += Time.deltaTime;
    }
}
