/*
 * OnShockWave restarts the wave from size zero at the given point. Update then grows the size by
 * f_WaveSpeed per second, and once the size reaches f_WaveMaxSize it resets to zero and stops.
 */
using UnityEngine;

// 충격파: 지정 위치에서 파동이 최대 크기까지 퍼진다 (그리기는 렌더러 몫, 여기는 파동 상태).
public class ShockWaveEffect : Singleton<ShockWaveEffect>
{
    public float f_BaseWaveSpeed = 1f;
    public float f_WaveSpeed = 1f;
    public bool b_isWaving;
    public Vector3 v_WavePos;
    public float f_WaveSize;
    public float f_WaveMaxSize;

    public void ChangeWaveSpeed(float _speed)
    {
        f_WaveSpeed = _speed;
    }

    public void BaseWaveSpeed()
    {
        f_WaveSpeed = f_BaseWaveSpeed;
    }

    public void OnShockWave(Vector3 _pos, float _maxSize)
    {
        v_WavePos = _pos;
        f_WaveMaxSize = _maxSize;
        f_WaveSize = 0f;
        b_isWaving = true;
    }

    void Update()
    {
        if (b_isWaving)
        {
            // For example, speed 1 and max size 2 finish after about two seconds; a max size of
            // zero or less ends on the first frame.
            f_WaveSize += f_WaveSpeed * Time.deltaTime;
            if (f_WaveSize >= f_WaveMaxSize)
            {
                f_WaveSize = 0f;
                b_isWaving = false;
            }
        }
    }
}
