/*
 * Runs a collectible runner NPC. Start hides it if its ID is already recorded as fugitive or
 * received. RunnerCollected shows a full popup when the stored fugitive count has reached the
 * player's maximum. Otherwise it plays particles, a camera hit effect and the last Effector
 * animation, and ends the NPC's dialog. After 1.5 seconds it records the ID, saves, and disables
 * every progress entry.
 */
using UnityEngine;

public class NPC_Runner : MonoBehaviour
{
    public NPC_Base _NPC;

    [Header("사라지는 Animation은 Effector에서 가장 마지막 애니메이션으로 설정")]
    [Tooltip("수확시 증가할 영혼 개수")]
    public int n_SoulIncreaseAmount;

    public BoomAndTracking boomAndTracking;

    public int i_RunnerID;

    private void Start()
    {
        if(Singleton<UserData_WorldMap>.Instance.CheckRunnerFugitiveOrReceive(i_RunnerID) == true)
        {
            gameObject.SetActive(false);
        }
    }

    public void RunnerCollected()
    {
        // Example: with a maximum of 5 and 5 stored, the runner stays in place and only the full
        // popup is shown.
        if(Singleton<UserData_WorldMap>.Instance.runnerFugitiveData.Count >= Singleton<StaticDataManager>.Instance.playerstatusdata.n_MaxFugitve)
        {
            Singleton<PopUpUICanvas>.Instance.OnGetThurible_Full();
        }

        else
        {
            Singleton<PopUpUICanvas>.Instance.OnGetFugitiveSoul();

            CollectedOperation();
        }
    }

    private void CollectedOperation()
    {
        boomAndTracking.OnParticle();
        CameraEffectManager.OnRunnerHit(transform.position);
        _NPC._Effector.PlayAnim(_NPC._Effector.animdata.Length - 1);
        // The ID is recorded after the delay, so the runner still counts as uncollected while the
        // disappearing animation plays.
        Invoke("RemoveRunner", 1.5f);

        _NPC.b_isPlaying = false;
        _NPC.RemoveDialogReady();
    }

    private void RemoveRunner()
    {
        Singleton<UserData_WorldMap>.Instance.AddRunnerFugitive(i_RunnerID);
        Singleton<StaticDataManager>.Instance.Save_SaveFugitive();
        for (int i = 0; i < _NPC.progressdata.Length; i++)
        {
            _NPC.progressdata[i].b_Enable = false;
        }
        _NPC.SetPageByProgress();
    }
}
