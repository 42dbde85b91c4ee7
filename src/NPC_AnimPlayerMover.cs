/*
 * Passes a requested position to the NPC_PlayerMover on the same GameObject, which it looks up
 * once and then caches.
 */
using UnityEngine;

public class NPC_AnimPlayerMover : MonoBehaviour {
    private NPC_PlayerMover mPlayerMover;

    public NPC_PlayerMover _playermover
    {
        get
        {
            if (mPlayerMover == null)
            {
                mPlayerMover = GetComponent<NPC_PlayerMover>();
            }
            return mPlayerMover;
        }
    }
    //플레이어 이동
    public void MovePlayerTo(int _MoveTo)
    {
        // Stores the target in n_PlayerPos before asking the mover to go there.
        _playermover.n_PlayerPos = _MoveTo;
        _playermover.PlayerMoveToPlayerPos(_MoveTo);
    }
}
