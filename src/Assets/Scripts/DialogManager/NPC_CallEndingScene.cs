/*
 * When this object is disabled while the fade canvas has an operation running, it refills the
 * player's HP, MP and potions to their maxima and sets start position 2. It then saves to the
 * current slot, slows the fade, moves to the demo ending and blocks input.
 */
using UnityEngine;

public class NPC_CallEndingScene : MonoBehaviour
{
    private void OnDisable()
    {
        if (Singleton<FadeCanvas>.Instance.b_StartOperation == true)
        {
            Singleton<PlayerBase>.Instance._Status.SetCurrentHP(Singleton<StaticDataManager>.Instance.playerstatusdata.n_MaxHP);
            Singleton<PlayerBase>.Instance._Status.SetCurrentMP(Singleton<StaticDataManager>.Instance.playerstatusdata.n_MaxMP);
            Singleton<PlayerBase>.Instance._Status.SetCurrentPotion(Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[0].n_MaxItem);
            Singleton<StaticDataManager>.Instance.n_StartPos = 2;
            // The save comes after the refills and the start position, so the slot stores those
            // values.
            Singleton<StaticDataManager>.Instance.SaveData(Singleton<StaticDataManager>.Instance.n_CurrentSlot);
            Singleton<FadeCanvas>.Instance.ChangeFadeSpeed(0.5f);
            Singleton<UIMainMenu>.Instance.GoToDemoEnding();
            Singleton<PlayerBase>.Instance.BlockInPut();
        }
    }
    public void CallEndingScenebyNPCAnim()
    {

    }
}
