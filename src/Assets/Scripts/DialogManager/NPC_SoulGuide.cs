/*
 * Turns the runner souls the player has gathered into reward tiers and dialog pages.
 * CheckCollectedSoul picks the first soulcount tier whose n_SoulRange exceeds the received count
 * and hands over any carried fugitive souls, then saves. It returns that tier's reward, positive
 * or negative page. GetReward later pays out the tier's coins and points.
 */
using UnityEngine;

public class NPC_SoulGuide : MonoBehaviour
{
    public NPC_Base npc;
    public CollectedSoulCount[] soulcount;

    public int n_CurrentRewardLV = 0;
    public int n_AfterRecievedLV = 0;

    public int CheckCollectedSoul()
    {
        // Defaults to the last tier when the received count meets every range. Example: with
        // ranges 5, 10 and 20 and 7 souls received, the result is tier 1.
        n_CurrentRewardLV = soulcount.Length - 1;
        n_AfterRecievedLV = 0;


        for (int i = 0; i < soulcount.Length; i++)
        {
            if (Singleton<UserData_WorldMap>.Instance.runnerReceiveData.Count < soulcount[i].n_SoulRange)
            {
                n_CurrentRewardLV = i;
                break;
            }
        }

        if (Singleton<UserData_WorldMap>.Instance.runnerFugitiveData.Count > 0)
        {
            Debug.LogError("" + Singleton<UserData_WorldMap>.Instance.GetFugitiveReceiveRunnerCount() + "/" + soulcount[n_CurrentRewardLV].n_SoulRange);

            // A reward is due when GetFugitiveReceiveRunnerCount reaches the tier's range while
            // the received count is still below it; n_AfterRecievedLV then moves one tier up.
            if (Singleton<UserData_WorldMap>.Instance.GetFugitiveReceiveRunnerCount() >= soulcount[n_CurrentRewardLV].n_SoulRange
                && Singleton<UserData_WorldMap>.Instance.runnerReceiveData.Count < soulcount[n_CurrentRewardLV].n_SoulRange)
            {
                n_AfterRecievedLV = n_CurrentRewardLV + 1;
            }
            else
            {
                n_AfterRecievedLV = n_CurrentRewardLV;
            }

            Singleton<UserData_WorldMap>.Instance.ReceiveCurrentFugitiveRunner();
            Singleton<StaticDataManager>.Instance.Save_SaveFugitive();

            Debug.LogError("" + n_CurrentRewardLV + "/" + n_AfterRecievedLV);
            if(n_CurrentRewardLV != n_AfterRecievedLV)
            {
                Debug.LogError("보상 + positive");
                npc.b_SoulguideRewardRequested = true;
                return soulcount[n_CurrentRewardLV].n_ChangeToPageNo_Reward;
            }

            else
            {
                Debug.LogError("보상X + positive");
                Singleton<PopUpUICanvas>.Instance.OffGiveFugitive();
                return soulcount[n_CurrentRewardLV].n_ChangeToPageNo_Positive;
            }
        }

        Debug.LogError("보상X + negative");
        // Reached only when no fugitive souls are carried, in which case nothing is handed over or
        // saved.
        return soulcount[n_CurrentRewardLV].n_ChangeToPageNo_Negative;
    }

    /// <summary>
    /// The amounts added come from n_CurrentRewardLV, so CheckCollectedSoul must have run first.
    /// </summary>
    public void GetReward(int _rewardno)
    {
        Singleton<PlayerBase>.Instance._Status.AddCurrentCoin(soulcount[n_CurrentRewardLV].n_CoinAmount);
        Singleton<PlayerBase>.Instance._Status.AddCurrentSpecificPoint(soulcount[n_CurrentRewardLV].n_SpecificAmount);
        Singleton<PopUpUICanvas>.Instance.OnGetSoulGuideReward(soulcount[_rewardno].n_CoinAmount, soulcount[_rewardno].n_SpecificAmount);
        Singleton<StaticDataManager>.Instance.Save_SavePassive();
        Singleton<StaticDataManager>.Instance.Save_SaveCoin();
    }
}
