/*
 * Walks the player to a standing point before an NPC talk and back to the last point afterward.
 * PlayerMoveToPlayerPos stops jumps and attacks, forces movement and asks the player mover to walk
 * toward PlayerPos[_PosNo]; the direction flags and b_isPlayPosSetting record the walk in
 * progress. PlayerStopAtPlayerPos or PlayerStopAtGoBack must then be called repeatedly while the
 * player moves, and they stop the player once it passes the target. Reaching the talk point ends
 * in LookNPC, which turns the player and starts or continues the dialog. Reaching the way back
 * releases input and rearms NPC_ForceDialog.
 */
using UnityEngine;

public class NPC_PlayerMover : MonoBehaviour
{
    /// <summary>
    /// Start fills this from the same object when an NPC_Base is there; otherwise the inspector
    /// value is kept.
    /// </summary>
    public NPC_Base npcbase;

    [Header("플레이어 대화이동")]
    public bool b_UsePlayerPosSet;
    /// <summary>
    /// True while a scripted walk toward a point is in progress; other code reads it through
    /// GetPlayerPosSetting.
    /// </summary>
    public bool b_isPlayPosSetting;
    /// <summary>
    /// Set by GoBackAfterTalk and cleared once the player is back at the last point.
    /// </summary>
    public bool b_isGoToBack;
    /// <summary>
    /// b_isLeftMoving and b_isRightMoving hold the direction of the current walk. The stop methods
    /// require the matching flag, so passing the target only counts in the direction actually
    /// walked, and at most one flag is set at a time.
    /// </summary>
    public bool b_isLeftMoving;
    public bool b_isRightMoving;

    public Transform NPCPos;

    /// <summary>
    /// Standing points around the NPC; the last entry is the point the player walks back to after
    /// the talk.
    /// </summary>
    public Transform[] PlayerPos;

    /// <summary>
    /// Index of the current target point; GoBackAfterTalk sets it to the last index and every
    /// arrival resets it to 0.
    /// </summary>
    public int n_PlayerPos;

    public bool b_TimeCheckForError;

    public float f_TimeLimitForError;

    float f_TimerForError;


    // Start is called before the first frame update
    void Start()
    {
        if(GetComponent<NPC_Base>())
        {
            npcbase = GetComponent<NPC_Base>();
        }

        // Start overwrites any inspector value with 3 seconds.
        f_TimeLimitForError = 3;
    }

    

    public void SetPlayPosSetting(bool _bool)
    {
        b_isPlayPosSetting = _bool;
    }

    public bool GetPlayerPosSetting()
    {
        return b_isPlayPosSetting;
    }

    /// <summary>
    /// Takes the index of the target point. If the player is more than 0.2 units away, it starts a
    /// walk toward that point; otherwise it waits until the player has landed, then ends the forced
    /// move and faces the NPC. Example: player at x 5.0 and target at 4.9 gives a difference of
    /// 0.1, so there is no walk and LookNPC runs once landed. A target at 4.5 gives 0.5, so the
    /// player walks left.
    /// </summary>
    public void PlayerMoveToPlayerPos(int _PosNo)
    {
        if(b_UsePlayerPosSet == true)
        {
            // A player in mid-air is taken out of the jump and made to fall, with the jump flags
            // cleared and landing unblocked, so the forced walk begins from a falling state
            // instead of a jump.
            if (Singleton<PlayerBase>.Instance._Mover.b_isJumping == true)
            {
                Singleton<PlayerBase>.Instance._Mover.StopAll();
                Singleton<PlayerBase>.Instance._Mover.b_isJumping = false;
                Singleton<PlayerBase>.Instance._Mover.b_isJumpHighest = false;
                Singleton<PlayerBase>.Instance._Mover.UnBlockLand();
                Singleton<PlayerBase>.Instance._Mover.Fall();
            }

            if (Singleton<PlayerBase>.Instance._Mover.b_isDoubleJumping == true)
            {
                Singleton<PlayerBase>.Instance._Mover.StopAll();
                Singleton<PlayerBase>.Instance._Mover.b_isJumping = false;
                Singleton<PlayerBase>.Instance._Mover.b_isJumpHighest = false;
                Singleton<PlayerBase>.Instance._Mover.UnBlockLand();
                Singleton<PlayerBase>.Instance._Mover.Fall();
            }
            // Any attack or skill in progress is stopped before the forced walk starts.
            Singleton<PlayerBase>.Instance._Attacker.StopJumpAttack();
            Singleton<PlayerBase>.Instance._Attacker.StopLandAttack();
            Singleton<PlayerBase>.Instance._Attacker.StopChargeAttacking();
            Singleton<PlayerBase>.Instance._Attacker.StopActiveSkill();
            // b_ForcedMove stays true until arrival; while it is set, NPC_ForceDialog will not
            // fire.
            Singleton<PlayerBase>.Instance._Mover.b_ForcedMove = true;
            
            // Exact equality counts as already in place and faces the NPC at once, without the
            // distance test or the landing check.
            if(Singleton<PlayerBase>.Instance.transform.position.x != PlayerPos[_PosNo].position.x)
            {
                if(CustomMath.AisBiggerThanB(Singleton<PlayerBase>.Instance.transform.position.x, PlayerPos[_PosNo].position.x))
                {
                    if(CustomMath.AisBiggerThanB(Mathf.Abs(Singleton<PlayerBase>.Instance.transform.position.x - PlayerPos[_PosNo].position.x), 0.2f))
                    {
                        Singleton<PlayerBase>.Instance._Mover.RequestMovePlayer((int)LookingDirection.Left);

                        SetPlayPosSetting(true);
                        b_isLeftMoving = true;
                        b_isRightMoving = false;
                    }

                    else
                    {
                        // Within 0.2 units but still airborne, this call changes nothing further;
                        // the arrival only completes on a later call made after landing.
                        if (Singleton<PlayerBase>.Instance._Mover.b_isLanded == true)
                        {
                            SetPlayPosSetting(false);
                            b_isRightMoving = false;
                            b_isLeftMoving = false;

                            Singleton<PlayerBase>.Instance._Mover.b_ForcedMove = false;
                            LookNPC();
                        }
                    }
                }

                else if(CustomMath.AisBiggerThanB(PlayerPos[_PosNo].position.x, Singleton<PlayerBase>.Instance.transform.position.x))
                {
                    if(CustomMath.AisBiggerThanB(Mathf.Abs(Singleton<PlayerBase>.Instance.transform.position.x - PlayerPos[_PosNo].position.x), 0.2f))
                    {
                        Singleton<PlayerBase>.Instance._Mover.RequestMovePlayer((int)LookingDirection.Right);

                        SetPlayPosSetting(true);
                        b_isLeftMoving = false;
                        b_isRightMoving = true;
                    }

                    else
                    {
                        if (Singleton<PlayerBase>.Instance._Mover.b_isLanded == true)
                        {
                            SetPlayPosSetting(false);
                            b_isRightMoving = false;
                            b_isLeftMoving = false;

                            Singleton<PlayerBase>.Instance._Mover.b_ForcedMove = false;
                            LookNPC();
                        }
                    }
                }
            }

            else
            {
                SetPlayPosSetting(false);
                b_isRightMoving = false;
                b_isLeftMoving = false;

                Singleton<PlayerBase>.Instance._Mover.b_ForcedMove = false;
                LookNPC();
            }
        }

        else
        {
            LookNPC();
        }
        
    }

    /// <summary>
    /// Stops the walk once the player has crossed the target in the direction of travel. When
    /// walking left, it stops as soon as the target's x is greater than the player's x. Testing for
    /// a crossing, not an exact x, means a frame that overshoots the point still counts as arrival.
    /// </summary>
    public void PlayerStopAtPlayerPos(int _PosNo)
    {
        if(CustomMath.AisBiggerThanB(PlayerPos[_PosNo].position.x, Singleton<PlayerBase>.Instance.transform.position.x) && b_isLeftMoving == true)
        {
            Singleton<PlayerBase>.Instance._Mover.StopMoving();
            LookNPC();
            Singleton<PlayerBase>.Instance._Mover.FlipCheck();

            SetPlayPosSetting(false);
            b_isLeftMoving = false;
            n_PlayerPos = 0;

            b_TimeCheckForError = false;
            f_TimerForError = 0;
        }

        else if (CustomMath.AisBiggerThanB(Singleton<PlayerBase>.Instance.transform.position.x, PlayerPos[_PosNo].position.x) && b_isRightMoving == true)
        {
            Singleton<PlayerBase>.Instance._Mover.StopMoving();

            LookNPC();
            Singleton<PlayerBase>.Instance._Mover.FlipCheck();

            SetPlayPosSetting(false);
            b_isRightMoving = false;
            n_PlayerPos = 0;

            b_TimeCheckForError = false;
            f_TimerForError = 0;
        }
    }

    /// <summary>
    /// Same crossing test as PlayerStopAtPlayerPos, but against the last point, for the walk
    /// started by GoBackAfterTalk. Arrival returns input to the player and clears b_Used, so
    /// NPC_ForceDialog can fire again on the next approach.
    /// </summary>
    public void PlayerStopAtGoBack()
    {
        if (CustomMath.AisBiggerThanB(PlayerPos[PlayerPos.Length - 1].position.x, Singleton<PlayerBase>.Instance.transform.position.x) && b_isLeftMoving == true)
        {
            Singleton<PlayerBase>.Instance._Mover.StopMoving();

            Singleton<PlayerBase>.Instance._Mover.FlipCheck();
            SetPlayPosSetting(false);
            b_isLeftMoving = false;
            n_PlayerPos = 0;
            b_isGoToBack = false;
            Singleton<PlayerBase>.Instance.UnBlockInput();

            npcbase._ForceDialog.b_Used = false;
        }

        else if (CustomMath.AisBiggerThanB(Singleton<PlayerBase>.Instance.transform.position.x, PlayerPos[PlayerPos.Length - 1].position.x) && b_isRightMoving == true)
        {
            Singleton<PlayerBase>.Instance._Mover.StopMoving();

            Singleton<PlayerBase>.Instance._Mover.FlipCheck();
            SetPlayPosSetting(false);
            b_isRightMoving = false;
            n_PlayerPos = 0;
            b_isGoToBack = false;
            Singleton<PlayerBase>.Instance.UnBlockInput();

            npcbase._ForceDialog.b_Used = false;
        }
    }

    /// <summary>
    /// Calls FlipTo(true) when the NPC has the larger x and FlipTo(false) otherwise, equal x
    /// included, then re-enables NPC talk on the player mover. If the NPC is already in a dialog it
    /// moves to the next line, otherwise it starts a new talk, so the same method serves both the
    /// first approach and a reposition in the middle of a dialog.
    /// </summary>
    public void LookNPC()
    {
        Singleton<PlayerBase>.Instance._Mover.b_MoveReserved = false;

        if (CustomMath.AisBiggerThanB(NPCPos.position.x, Singleton<PlayerBase>.Instance.transform.position.x))
        {
            Singleton<PlayerBase>.Instance._Mover.FlipTo(true);
            Singleton<PlayerBase>.Instance._Mover.FlipCheck();
            Singleton<PlayerBase>.Instance._Mover.UnBlockNPCTalk();

            if (npcbase != null)
            {
                if (npcbase.b_isOnDialog == true)
                {
                    npcbase.NextDialog();
                }

                else
                {
                    npcbase.StartTalk();
                }
            }
        }

        else
        {
            Singleton<PlayerBase>.Instance._Mover.FlipTo(false);
            Singleton<PlayerBase>.Instance._Mover.FlipCheck();
            Singleton<PlayerBase>.Instance._Mover.UnBlockNPCTalk();

            if (npcbase != null)
            {
                if (npcbase.b_isOnDialog == true)
                {
                    npcbase.NextDialog();
                }

                else
                {
                    npcbase.StartTalk();
                }
            }
        }
    }

    /// <summary>
    /// Starts the walk back to the last standing point after a talk. It blocks input, drops the
    /// player out of any jump, stops attacks and forces movement, then applies the same 0.2-unit
    /// rule as PlayerMoveToPlayerPos. If the player is already on the point, or within 0.2 units
    /// and landed, it finishes at once by unblocking input and clearing NPC_ForceDialog's b_Used.
    /// Otherwise PlayerStopAtGoBack has to be polled to finish.
    /// </summary>
    public void GoBackAfterTalk()
    {
        b_isGoToBack = true;

        Singleton<PlayerBase>.Instance.BlockInPut();
        if (Singleton<PlayerBase>.Instance._Mover.b_isJumping == true)
        {
            Singleton<PlayerBase>.Instance._Mover.StopAll();
            Singleton<PlayerBase>.Instance._Mover.Fall();
        }

        if (Singleton<PlayerBase>.Instance._Mover.b_isDoubleJumping == true)
        {
            Singleton<PlayerBase>.Instance._Mover.StopAll();
            Singleton<PlayerBase>.Instance._Mover.Fall();
        }
        Singleton<PlayerBase>.Instance._Attacker.StopJumpAttack();
        Singleton<PlayerBase>.Instance._Attacker.StopLandAttack();
        Singleton<PlayerBase>.Instance._Attacker.StopChargeAttacking();
        Singleton<PlayerBase>.Instance._Attacker.StopActiveSkill();
        Singleton<PlayerBase>.Instance._Mover.b_ForcedMove = true;

        // The last index is set here so n_PlayerPos points at the return point for the whole walk
        // back.
        n_PlayerPos = PlayerPos.Length - 1;

        if(Singleton<PlayerBase>.Instance.transform.position.x != PlayerPos[PlayerPos.Length-1].position.x)
        {
            if(CustomMath.AisBiggerThanB(Singleton<PlayerBase>.Instance.transform.position.x, PlayerPos[PlayerPos.Length-1].position.x))
            {
                if(CustomMath.AisBiggerThanB(Mathf.Abs(Singleton<PlayerBase>.Instance.transform.position.x - PlayerPos[PlayerPos.Length - 1].position.x), 0.2f))
                {
                    Singleton<PlayerBase>.Instance._Mover.RequestMovePlayer((int)LookingDirection.Left);

                    SetPlayPosSetting(true);
                    b_isLeftMoving = true;
                    b_isRightMoving = false;
                }
                else
                {
                    // Within 0.2 units but airborne, input stays blocked, b_ForcedMove stays true
                    // and b_isGoToBack stays set after this call.
                    if (Singleton<PlayerBase>.Instance._Mover.b_isLanded == true)
                    {
                        SetPlayPosSetting(false);
                        b_isRightMoving = false;
                        b_isLeftMoving = false;

                        Singleton<PlayerBase>.Instance._Mover.b_ForcedMove = false;
                        n_PlayerPos = 0;
                        b_isGoToBack = false;
                        Singleton<PlayerBase>.Instance.UnBlockInput();
                        npcbase._ForceDialog.b_Used = false;
                    }
                }
            }

            else if(CustomMath.AisBiggerThanB(PlayerPos[PlayerPos.Length - 1].position.x, Singleton<PlayerBase>.Instance.transform.position.x))
            {
                if (CustomMath.AisBiggerThanB(Mathf.Abs(Singleton<PlayerBase>.Instance.transform.position.x - PlayerPos[PlayerPos.Length-1].position.x), 0.2f))
                {
                    Singleton<PlayerBase>.Instance._Mover.RequestMovePlayer((int)LookingDirection.Right);

                    SetPlayPosSetting(true);
                    b_isLeftMoving = false;
                    b_isRightMoving = true;
                }

                else
                {
                    if (Singleton<PlayerBase>.Instance._Mover.b_isLanded == true)
                    {
                        SetPlayPosSetting(false);
                        b_isRightMoving = false;
                        b_isLeftMoving = false;

                        Singleton<PlayerBase>.Instance._Mover.b_ForcedMove = false;
                        n_PlayerPos = 0;
                        b_isGoToBack = false;
                        Singleton<PlayerBase>.Instance.UnBlockInput();
                        npcbase._ForceDialog.b_Used = false;
                    }
                }
            }
        }

        else
        {
            // Standing exactly on the point finishes immediately, without a landing check.
            SetPlayPosSetting(false);
            b_isRightMoving = false;
            b_isLeftMoving = false;

            Singleton<PlayerBase>.Instance._Mover.b_ForcedMove = false;
            n_PlayerPos = 0;
            b_isGoToBack = false;
            Singleton<PlayerBase>.Instance.UnBlockInput();
            npcbase._ForceDialog.b_Used = false;
        }
    }
}
