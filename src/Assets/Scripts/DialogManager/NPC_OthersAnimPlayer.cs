/*
 * Plays the state whose hash is n_AnimNo, set beforehand through SetAnimNo, on one animator chosen
 * by index.
 */
using UnityEngine;

public class NPC_OthersAnimPlayer : MonoBehaviour
{
    public Animator[] othersAnim;
    public int n_AnimNo;

    public void SetAnimNo(int _AnimNo)
    {
        n_AnimNo = _AnimNo;
    }

    public void PlayOthersAnim(int _NPCNo)
    {
        othersAnim[_NPCNo].Play(n_AnimNo);
    }
}
