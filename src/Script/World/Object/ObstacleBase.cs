/*
 * Damages the player and monsters that touch this obstacle. The trigger callbacks only record who
 * is inside, and Update applies the damage and clears those flags, so each hit needs a fresh
 * OnTriggerStay2D report. Player hits are also rate-limited by a cooldown. The waterfall type
 * instead blocks input and pushes the player on every frame. The umbrella player type or umbrella
 * gliding makes the player immune to the waterfall and blizzard cases.
 */
using FMODUnity;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class ObstacleBase : MonoBehaviour
{
    [Header("타입")]
    public bool b_UseResetPos; // 리셋해야하는 오브젝트임. 바닥뚫기 등의 함정
    public bool b_isBlizzard;
    public ObstacleType obstacletype; // 기본: 누구든 Player든 몬스터 22.03.23기준

    [Header("정보")]
    public int n_Damage;

    [Header("넉백")]
    public Transform Tr_KnockBackCenterTransform;
    /// <summary>
    /// Picks which Damaged overload is used: the one with explicit knockback power and time, or the
    /// shorter one.
    /// </summary>
    public bool b_UseKnockBackPower;
    public float f_KnockBackPowerX;
    public float f_KnockBackPowerY;
    public float f_KnockBackTime;
    /// <summary>
    /// When true, the player may be hit; a hit sets it to false and restarts
    /// f_KnockBackPlayerCoolTimer from zero.
    /// </summary>
    public bool b_KnockBackPlayerCoolTimeOn;
    public float f_KnockBackPlayerCoolTime;
    float f_KnockBackPlayerCoolTimer;

    [Header("카메라 shake")]
    public ProCamera2DShake procamshake;
    public bool b_UseCamShake;

    public bool b_UseCustomCamShake;
    [Header("전용 Shake")]
    public ShakePreset shakedata;

    [Header("상태 (건드리면 안됨)")]
    public bool b_IsPlayerIn;
    public bool b_IsMonsterIn;
    /// <summary>
    /// Holds the last ObjMon_Hit collider reported by OnTriggerStay2D; only that one is damaged.
    /// </summary>
    public GameObject CurrentAttachedMonster;
    // Start is called before the first frame update
    void Start()
    {
        // A zero cooldown defaults to 0.1 seconds.
        if(f_KnockBackPlayerCoolTime == 0)
        {
            f_KnockBackPlayerCoolTime = 0.1f;
        }
        // Without an assigned center, knockback is measured from this obstacle's own position.
        if(Tr_KnockBackCenterTransform == null)
        {
            Tr_KnockBackCenterTransform = this.transform;
        }
        if(procamshake == null)
        {
            procamshake = ProCamera2DShake.Instance;
        }
        // Puts the object on the Obstacle layer whatever layer the scene gave it.
        gameObject.ChangeLayer("Obstacle");
    }

    // Update is called once per frame
    void Update()
    {
        if(!b_KnockBackPlayerCoolTimeOn)
        {
            // The timer counts up until it reaches the cooldown, and then hits are allowed again.
            // With 0.1 s and 0.016 s frames, it reaches 0.112 on the seventh frame after a hit and
            // re-arms on the eighth.
            if(f_KnockBackPlayerCoolTime > f_KnockBackPlayerCoolTimer)
            {
                f_KnockBackPlayerCoolTimer+= Time.deltaTime;
            }

            else
            {
                b_KnockBackPlayerCoolTimeOn = true;
            }
        }
        // 이 오브젝트 종류가 물마루인지
        if(obstacletype == ObstacleType.isWaterfall)
        {
            if(Singleton<PlayerBase>.Instance._Mover.playertype == PlayerMover.PlayerType.Lilly_Umbrella || Singleton<PlayerBase>.Instance._Mover.b_isUmbrellaGliding)
            {
                // Umbrella 는 무적
            }

            else
            {
                // Neither the cooldown nor the clearing of b_IsPlayerIn applies here, so the block
                // and push repeat on every frame while the player stays inside.
                if(b_IsPlayerIn)
                {
                    if(!Singleton<PlayerBase>.Instance.b_isMenuOn)
                    {
                        PlayerBlock_WaterFall(f_KnockBackTime);
                        // The direction is 1 when this obstacle is to the right of the knockback
                        // center, otherwise -1. With the center on the obstacle itself, the x
                        // values are equal and the direction is -1.
                        Singleton<PlayerBase>.Instance._Status.n_DamagedDirectionSetter = transform.position.x > Tr_KnockBackCenterTransform.position.x ? 1 : -1;// 넉백방향
                        Singleton<PlayerBase>.Instance._Mover._Rigidbody.AddForce(new Vector2(f_KnockBackPowerX * Singleton<PlayerBase>.Instance._Status.n_DamagedDirectionSetter,0));
                        Singleton<PlayerBase>.Instance._Mover._Rigidbody.AddForce(new Vector2(0,f_KnockBackPowerY));
                    }
                }
            }
            
        }

        else
        {
            // A player hit needs the player inside, a type other than OnlyMonster, and an armed
            // cooldown.
            if(b_IsPlayerIn && obstacletype != ObstacleType.OnlyMonster && b_KnockBackPlayerCoolTimeOn)
            {
                if(b_isBlizzard)
                {
                    if(Singleton<PlayerBase>.Instance._Mover.playertype == PlayerMover.PlayerType.Lilly_Umbrella || Singleton<PlayerBase>.Instance._Mover.b_isUmbrellaGliding)
                    {
                        // Umbrella 는 무적
                    }

                    else
                    {
                        if(b_UseKnockBackPower)
                        {
                            Singleton<PlayerBase>.Instance._Status.Damaged(Tr_KnockBackCenterTransform.position,n_Damage,f_KnockBackPowerX,f_KnockBackPowerY,f_KnockBackTime, 1);
                        }

                        else
                        {
                            Singleton<PlayerBase>.Instance._Status.Damaged(Tr_KnockBackCenterTransform.position,n_Damage, 1);
                        }

                        // Clearing the flag means the next hit needs another stay report as well
                        // as the end of the cooldown.
                        b_IsPlayerIn = false;

                        if(b_UseCamShake)
                        {
                            CamShake();
                        }

                        f_KnockBackPlayerCoolTimer = 0;
                        b_KnockBackPlayerCoolTimeOn = false;
                    }

                }

                else
                {
                    if(b_UseKnockBackPower)
                    {
                        Singleton<PlayerBase>.Instance._Status.Damaged(Tr_KnockBackCenterTransform.position,n_Damage,f_KnockBackPowerX,f_KnockBackPowerY,f_KnockBackTime, 1);
                    }

                    else
                    {
                        Singleton<PlayerBase>.Instance._Status.Damaged(Tr_KnockBackCenterTransform.position,n_Damage, 1);
                    }

                    b_IsPlayerIn = false;

                    if(b_UseCamShake)
                    {
                        CamShake();
                    }

                    f_KnockBackPlayerCoolTimer = 0;
                    b_KnockBackPlayerCoolTimeOn = false;
                }
                
            }
        }

        // Monster damage has no cooldown. It goes to MonsterBase on the recorded object, or
        // through MonsterDamagedArea to its MyMonsterBase.
        if(b_IsMonsterIn && obstacletype != ObstacleType.OnlyPlayer)
        {
            if(b_UseKnockBackPower)
            {
                if(CurrentAttachedMonster.GetComponent<MonsterBase>())
                {
                    CurrentAttachedMonster.GetComponent<MonsterBase>().Damaged(Tr_KnockBackCenterTransform.position, n_Damage, f_KnockBackPowerX, f_KnockBackPowerY, f_KnockBackTime);
                }

                else if(CurrentAttachedMonster.GetComponent<MonsterDamagedArea>())
                {
                    CurrentAttachedMonster.GetComponent<MonsterDamagedArea>().MyMonsterBase.Damaged(Tr_KnockBackCenterTransform.position, n_Damage, f_KnockBackPowerX, f_KnockBackPowerY, f_KnockBackTime);
                }

            }

            else
            {
                if(CurrentAttachedMonster.GetComponent<MonsterBase>())
                {
                    CurrentAttachedMonster.GetComponent<MonsterBase>().Damaged(Tr_KnockBackCenterTransform.position, n_Damage);
                }

                else if(CurrentAttachedMonster.GetComponent<MonsterDamagedArea>())
                {
                    CurrentAttachedMonster.GetComponent<MonsterDamagedArea>().MyMonsterBase.Damaged(Tr_KnockBackCenterTransform.position, n_Damage, f_KnockBackPowerX, f_KnockBackPowerY, f_KnockBackTime);
                }
            }

            b_IsMonsterIn = false;
        }
    }

    public void CamShake()
    {
        // A custom preset is used only when enabled and assigned. Otherwise the fallback reads
        // ShakePresets[1], so procamshake needs at least two presets.
        if(b_UseCustomCamShake)
        {
            if(shakedata != null)
            {
                Singleton<CameraShakeManager>.Instance.OnShake(shakedata);
            }

            else
            {
                Singleton<CameraShakeManager>.Instance.OnShake(procamshake.ShakePresets[1]);
            }
        }

        else
        {
            Singleton<CameraShakeManager>.Instance.OnShake(procamshake.ShakePresets[1]);
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if(LayerController.IsSameLayer(collision.gameObject,"Player_Hit"))
        {
            // Is set on every physics step while the player stays inside; Update clears it after a
            // hit.
            b_IsPlayerIn = true;
        }

        if(LayerController.IsSameLayer(collision.gameObject,"ObjMon_Hit"))
        {
            b_IsMonsterIn = true;

            CurrentAttachedMonster = collision.gameObject;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving clears the flags so that Update stops applying damage.
        if(LayerController.IsSameLayer(collision.gameObject,"Player_Hit"))
        {
            b_IsPlayerIn = false;
        }

        if(LayerController.IsSameLayer(collision.gameObject,"ObjMon_Hit"))
        {
            b_IsMonsterIn = false;

            CurrentAttachedMonster = null;
            
        }
    }

    void PlayerBlock_WaterFall(float _time)
    {
        // Clears the held arrow flags so the player does not keep walking once input is blocked.
        // It then ends an active dash, or otherwise an active roll.
        Singleton<PlayerBase>.Instance.b_Keypressed_RightArrow = false;
        Singleton<PlayerBase>.Instance.b_Keypressed_LeftArrow = false;
        Singleton<PlayerBase>.Instance.BlockInPut();
        if(Singleton<PlayerBase>.Instance._Mover.b_isDashing)
        {
            Singleton<PlayerBase>.Instance._Mover.StopDashing();
        }
        else if(Singleton<PlayerBase>.Instance._Mover.b_isRolling)
        {
            Singleton<PlayerBase>.Instance._Mover.StopRolling();
        }
        
        // Each call queues its own unblock _time seconds later, and this runs on every frame the
        // player is inside the waterfall.
        Invoke("PlayerUnBlock_WaterFall",_time);
    }

    public void PlayerUnBlock_WaterFall()
    {
        Singleton<PlayerBase>.Instance.UnBlockInput();
    }
}
