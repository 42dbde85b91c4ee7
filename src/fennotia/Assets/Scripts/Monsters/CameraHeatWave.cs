/*
 * OnHeatWave and OffHeatWave keep b_isHeatWave in step with the heat-wave object's active state.
 */
using UnityEngine;

// 보스 사망 연출 중 화면 아지랑이 효과
public class CameraHeatWave : Singleton<CameraHeatWave>
{
    public GameObject obj_HeatWave;
    public bool b_isHeatWave;

    public void OnHeatWave()
    {
        b_isHeatWave = true;
        obj_HeatWave.SetActive(true);
    }

    public void OffHeatWave()
    {
        b_isHeatWave = false;
        obj_HeatWave.SetActive(false);
    }
}
