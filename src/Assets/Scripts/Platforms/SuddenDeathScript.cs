/*
 * Moves a chasing object by setting its Rigidbody2D velocity every frame while b_isMoving is set.
 * The velocity is a base speed, plus a catch-up speed when the object is more than f_FarAwayAmount
 * from the player on x, plus speed from SuddenDeathSpeedChanger triggers, plus a wave offset whose
 * sign flips every f_WavingTime seconds. StartSuddenDeath, InitSuddenDeath and EndSuddenDeath
 * switch movement and the offset of the first ProCamera2D target; InitSuddenDeath also puts the
 * object and the player back at set positions.
 */
using UnityEngine;

public class SuddenDeathScript : MonoBehaviour
{
    #region Reference
    /// <summary>
    /// Taken in Start and restored by InitSuddenDeath.
    /// </summary>
    Vector2 v_OriginalPos;
    Vector2 v_PlayerOriginalPos;
    public bool b_isMoving;
    [Header("기본 움직임")]
    public Vector2 v_MoveSpeed;
    [Header("좌우/상하 살짝씩 흔들기")]
    public bool b_isMovePositive;
    public Vector2 v_MoveWaving;
    public float f_WavingTime;
    public float f_WavingTimer;
    [Header("거리 멀어지면 거리 좁히기 용도")]
    public int n_isFarAway;
    public float f_Distance;
    public float f_FarAwayAmount;
    public float f_SlowDownAmount;
    public Vector2 v_ApproachSpeed;
    [Header("Colldier로 속도변환 - 건드리지 말고 SuddenDeathSpeedChanger 사용")]
    public int n_isSpeedAddedbyCol;
    public Vector2 v_AddedSpeed;
    [Header("CamOffset조정")]
    public Vector2 v_CamOffset;

    private Rigidbody2D mRigidbody;
    private PlayerBase player;
    private Com.LuisPedroFonseca.ProCamera2D.ProCamera2D procam;

    #region CommonFunction
    public Rigidbody2D _Rigidbody
    {
        get
        {
            if (mRigidbody == null)
            {
                mRigidbody = GetComponent<Rigidbody2D>();
            }
            return mRigidbody;
        }
    }
    public Vector2 _Velocity
    {
        get
        {
            return _Rigidbody.velocity;
        }
        set
        {
            _Rigidbody.velocity = value;
        }
    }
    #endregion
    #endregion
    private void Start()
    {
        player = Singleton<PlayerBase>.Instance;
        procam = Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance;
        v_OriginalPos = transform.position;
        v_PlayerOriginalPos = new Vector2(363, 38);
    }

    private void Update()
    {
        if (b_isMoving)
        {
            // Uses the distance flag from the previous frame, as it is updated below; e.g. base
            // (5,0), far away with approach (3,0) and no trigger speed gives (8,0).
            VelocityChange(v_MoveSpeed.x + n_isFarAway * v_ApproachSpeed.x + n_isSpeedAddedbyCol * v_AddedSpeed.x, v_MoveSpeed.y + n_isFarAway * v_ApproachSpeed.y + n_isSpeedAddedbyCol * v_AddedSpeed.y);
            f_Distance = Mathf.Abs(transform.position.x - player.transform.position.x);
            if (f_Distance > f_FarAwayAmount)
            {
                n_isFarAway = 1;
            }
            else if (f_Distance < f_SlowDownAmount)
            {
                n_isFarAway = 0;
            }
            else
            {
                n_isFarAway = 0;
            }
            // The wave direction flips once the timer passes f_WavingTime; e.g. wave (0,1) adds +1
            // to y, then -1 for the next period.
            if (f_WavingTimer > f_WavingTime)
            {
                b_isMovePositive = !b_isMovePositive;
                f_WavingTimer = 0;
            }
            else
            {
                f_WavingTimer += Time.deltaTime;
            }
            if (b_isMovePositive)
            {
                // Added to the velocity set earlier this frame, so the wave does not build up over
                // frames.
                VelocityChange(_Velocity.x + v_MoveWaving.x, _Velocity.y + v_MoveWaving.y);
            }
            else
            {
                VelocityChange(_Velocity.x - v_MoveWaving.x, _Velocity.y - v_MoveWaving.y);
            }
        }
        else
        {
            VelocityChange(0, 0);
        }
    }

    public void StartSuddenDeath()
    {
        b_isMoving = true;
        ChangeCamOffset(v_CamOffset);
    }

    public void InitSuddenDeath()
    {
        b_isMoving = false;
        transform.position = v_OriginalPos;
        // The player is moved back and the camera offset cleared as well.
        player.transform.position = v_PlayerOriginalPos;
        procam.CameraTargets[0].TargetOffset = new Vector2(0, 0);
    }

    public void EndSuddenDeath()
    {
        b_isMoving = false;
        // The object is destroyed, so it cannot be reset afterwards.
        Destroy(this.gameObject);
    }

    public void VelocityChange(Vector2 _Vel)
    {
        _Velocity = Vector2.right * _Vel.x + Vector2.up * _Vel.y;
    }
    public void VelocityChange(float _VelX, float _VelY)
    {
        _Velocity = Vector2.right * _VelX + Vector2.up * _VelY;
    }
    public void ChangeCamOffset(Vector2 _offset)
    {
        procam.CameraTargets[0].TargetOffset = _offset;
    }
}
