/*
 * Monster whose per-frame loop skips ground, wall and player checks and its own movement while its
 * mover moves like a platform, and which pauses the attached Platform_Moving when it dies.
 */
using FMODUnity;
using UnityEngine;

public class Ch3_FireFly : MonsterBase
{
    /// <summary>
    /// Fetched with GetComponent on each access rather than cached.
    /// </summary>
    public Platform_Moving platformmoving { get { return GetComponent<Platform_Moving>(); } }

    void Update()
    {
        if (!b_isDead)
        {
            if (!_Mover.b_MoveLikesPlatform)
            {
                GroundCheck();
                WallCheck();
            }

            if (b_isPlaying)
            {
                if (!_Mover.b_MoveLikesPlatform)
                {
                    PlayerCheckOperation();

                    MoveOperation();
                }
                
                _Mover.FlipToPlayer();

                FlipChecker();

                AttackOperation();

                StatusOperation();

                InvincibleCheck();
            }
            else
            {
            }

            PlayerBlockerOperation();

            // Death is checked after the blocker step, so a frame where HP reaches zero still runs
            // that step.
            if (n_CurHP <= 0)
            {
                Dead();
            }
        }

        
    }

    private void Dead()
    {
        base.Dead();

        platformmoving.PauseMove();
    }

}
