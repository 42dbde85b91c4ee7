/*
 * Walks or jumps the input-blocked player toward a target's x position each frame, then runs the
 * given callback or, with none, releases the player. StartMove blocks input and stores the target,
 * callback and jump flag; Update steers left or right until within f_ArriveRange. With a callback,
 * input stays blocked until StopMove is called.
 */
using UnityEngine;

// 입력불가 상태의 플레이어를 목표 지점까지 걷게 하거나 점프시키고, 도착하면 콜백을 부른다.
public class PlayerForceMove : Singleton<PlayerForceMove>
{
    public delegate void MoveEndFunction();

    public bool b_isMoving;
    public bool b_isJumpMove;
    public Transform tr_Target;
    [Tooltip("목표 지점에 도착했다고 보는 거리")]
    public float f_ArriveRange = 0.2f;

    private MoveEndFunction moveEndFunc;

    public void MoveToTargetPos(Transform _startPos, Transform _targetPos)
    {
        MoveToTargetPos_Func(_startPos, _targetPos, null);
    }

    public void MoveToTargetPos_Func(Transform _startPos, Transform _targetPos, MoveEndFunction _func)
    {
        // A null start leaves the player where it stands.
        if (_startPos != null)
        {
            Singleton<PlayerBase>.Instance.transform.position = _startPos.position;
        }
        StartMove(_targetPos, _func, false);
    }

    public void JumpToTargetPos(Transform _startPos, Transform _targetPos)
    {
        if (_startPos != null)
        {
            Singleton<PlayerBase>.Instance.transform.position = _startPos.position;
        }
        Singleton<PlayerBase>.Instance._Mover.Jump();
        StartMove(_targetPos, null, true);
    }

    public void StopMove()
    {
        b_isMoving = false;
        b_isJumpMove = false;
        tr_Target = null;
        moveEndFunc = null;
        Singleton<PlayerBase>.Instance._Mover.StopMoving();
        Singleton<PlayerBase>.Instance.UnBlockInput();
    }

    void StartMove(Transform _targetPos, MoveEndFunction _func, bool _isJump)
    {
        Singleton<PlayerBase>.Instance.BlockInPut();
        tr_Target = _targetPos;
        moveEndFunc = _func;
        b_isJumpMove = _isJump;
        b_isMoving = true;

        // A null target arrives at once, so Update never reads a null tr_Target.
        if (tr_Target == null)
        {
            ArriveTarget();
        }
    }

    void Update()
    {
        if (!b_isMoving)
        {
            return;
        }

        PlayerMover mover = Singleton<PlayerBase>.Instance._Mover;
        // Only x is compared: target 5.0, player 4.9 and range 0.2 give 0.1, which counts as
        // arrived.
        float f_DistX = tr_Target.position.x - mover.transform.position.x;

        if (Mathf.Abs(f_DistX) > f_ArriveRange)
        {
            if (f_DistX > 0)
            {
                mover.RequestMovePlayer((int)LookingDirection.Right);
            }
            else
            {
                mover.RequestMovePlayer((int)LookingDirection.Left);
            }
        }
        else
        {
            mover.StopMoving();
            // A jump move that has reached its x still waits here until the mover reports landing.
            if (!b_isJumpMove || mover.b_isLanded)
            {
                ArriveTarget();
            }
        }
    }

    void ArriveTarget()
    {
        b_isMoving = false;
        b_isJumpMove = false;

        if (moveEndFunc != null)
        {
            // The field is cleared before the call, so a callback that starts a new move keeps
            // that move's callback.
            MoveEndFunction _func = moveEndFunc;
            moveEndFunc = null;
            _func();
        }
        else
        {
            StopMove();
        }
    }
}
