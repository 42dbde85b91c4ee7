/*
 * Controls a carryable block that the player can push and that can fall, switching its rigidbody
 * between Static, Kinematic and Dynamic. Each Update gathers sensor state from the checker arrays
 * (player, ground, wall) and picks a body type in SetBodyType. It then decides whether the
 * player's carry must end and which axes to freeze. Leaving the ground records the height in
 * f_FallStartPos. Landing compares against it in FallAttack, which briefly enables DamageNeedle[0]
 * for drops of more than 5 units. Obj_Switch_ObjOn calls OnSwitch while the block rests on a
 * switch.
 */
using UnityEngine;

public class Object_Moveable : Object_Base
{
    public enum e_MoveableObjectState
    {
        OriginalPos,   // 원래 위치
        Holded,        // 플레이어 손에 들린 상태
        Moving,        // 이동 중인 상태
        Moved          // 이동후 상태
    }

    [Tooltip("원래 위치 체크용. 현재 position을 반드시 넣어 줘야 합니다.")]
    public Vector3 OriginalPos;
    public PlayerFinder[] playerchecker;
    public PlayerFinder[] tutoFinder;
    public GroundChecker[] groundchecker;
    public WallChecker[] wallchecker;
    public WallChecker MonsterFinder;

    public GameObject[] DamageNeedle;

    public e_MoveableObjectState e_moveableobjstate;

    public bool b_isPlayerOn;
    public bool b_isOnGround;
    public bool b_isCarrying;
    public bool b_isOnCliff;
    public bool b_isOnWall;
    public bool b_isOnMonster;
    public bool b_isOnCanDownPlatform;
    public bool b_isOnSwitch;

    public GameObject SFX_SlideObj;
    public string SFX_FallLoc;

    private float f_FallStartPos;

    /// <summary>
    /// Returns the Rigidbody2D on this GameObject through GetComponent on every read.
    /// </summary>
    public Rigidbody2D _Rigidbody
    {
        get
        {
            return this.GetComponent<Rigidbody2D>();
        }
    }

    private void Start()
    {
        base.Start();

        // Starts Static so the block stays put until Update picks another type. The state becomes
        // Moved when the block was placed away from OriginalPos, so OriginalPos must hold its
        // placed position.
        ChangeBodyType(RigidbodyType2D.Static);

        if (OriginalPos != this.transform.position)
            e_moveableobjstate = e_MoveableObjectState.Moved;

        // DamageNeedle needs at least one entry. The needle stays hidden until a heavy fall.
        DamageNeedle[0].SetActive(false);
    }

    // 스위치 블럭으로 스위치 위에 있는 경우.
    public void OnSwitch()
    {
        // Called by Obj_Switch_ObjOn every frame the block sits on an object switch. b_isOnSwitch
        // lets Update release a carried block even while the player is still detected.
        b_isOnSwitch = true;

        for(int i = 0; i < playerchecker.Length; ++i)
            playerchecker[i].gameObject.SetActive(false);
        
        for (int i = 0; i < tutoFinder.Length; ++i)
            tutoFinder[i].gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Order matters. The sensors update the flags first, and SetBodyType picks the body type
        // from them. The constraints written below replace any that SetBodyType wrote, so they are
        // the ones in force for the frame.
        PlayerCheck();
        GroundCheck();
        WallCheck();
        SetBodyType();

        if (b_isPlayerOn.Equals(false))
        {
            // If the player is no longer detected while carrying, the block is dropped: it becomes
            // Dynamic with X unfrozen so it can fall or slide, and the player's mover is told to
            // stop carrying.
            if (b_isCarrying.Equals(true))
            {
                _Rigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;
                ChangeBodyType(RigidbodyType2D.Dynamic);

                Singleton<PlayerBase>.Instance._Mover.StopCarryObject();
            }
            else
                _Rigidbody.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
        }
        else
        {
            // With the player detected, a carried block is released only once it sits on a switch.
            // In every other case X stays frozen.
            if(b_isOnSwitch.Equals(true) && b_isCarrying.Equals(true))
            {
                _Rigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;
                ChangeBodyType(RigidbodyType2D.Dynamic);

                Singleton<PlayerBase>.Instance._Mover.StopCarryObject();
            }
            else
                _Rigidbody.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
        }
            
    }

    void PlayerCheck()
    {
        // The player counts as present if any checker reports it. With an empty playerchecker
        // array the flag keeps its previous value.
        for (int i = 0; i < playerchecker.Length; ++i)
        {
            // 플레이어가 적어도 체커 1개에 있으면 플레이어 있다고 판정
            if (playerchecker[i].b_isPlayerOn.Equals(true))
            {
                b_isPlayerOn = true;
                break;
            }
            else
                b_isPlayerOn = false;
        }
    }

    void GroundCheck()
    {
        // 땅에 있는지 검사
        if (groundchecker[0].b_isOnGround.Equals(true))
        {
            // Reads groundchecker[0] for standing and [1], [2] for the cliff test below, so three
            // checkers are required. On a CanDownJump platform the block is reparented to that
            // platform unless it is being carried.
            if (groundchecker[0].col.GetComponent<Platform_Base>())
            {
                // 만약 밟고 있는 것이 캔 다운점프이면 가능하도록 bool변수 변경
                if (groundchecker[0].col.GetComponent<Platform_Base>().PlaformType == E_PlatformType.CanDownJump)
                {
                    b_isOnCanDownPlatform = true;

                    // 만약 들고 있는 상태가 아니면 플랫폼 위에 있는 것으로 또한 인식(몬스터는 플랫폼 개념이 아님)
                    if (!b_isCarrying)
                        gameObject.transform.parent = groundchecker[0].col.transform;

                }
                else // 밟고 있는 플랫폼이 리프는 플랫폼이 아닌 경우 불가능하도로 변경
                    b_isOnCanDownPlatform = false;
            }

            // Landing is the change from airborne to grounded, so FalledOperation runs once per
            // landing, not on every grounded frame.
            if (b_isOnGround.Equals(false))
            {

                b_isOnGround = true;

                FalledOperation();
            }
        }
        else
        {
            // 몬스터 통해 떨어질 때 else문으로 분류됨.

            if( MonsterFinder != null)
            {
                // 몬스터와 충돌했을 때 Attack
                if (MonsterFinder.b_isOnMonster.Equals(true))
                {
                    // With a MonsterFinder, touching a monster while airborne tries the fall
                    // attack on every such frame, using the height recorded when the block left
                    // the ground.
                    FallAttack();
                }
                if (b_isOnGround)
                {
                    // The fall start is captured only on the change from grounded to airborne, so
                    // f_FallStartPos holds the takeoff height, not the current one.
                    f_FallStartPos = this.transform.position.y;
                }
                b_isOnGround = false;

            }

            else
            {
                if (b_isOnGround.Equals(true))
                {
                    f_FallStartPos = this.transform.position.y;
                }
                b_isOnGround = false;
            }
           

        }

        // 절벽에 있는지 검사
        if (groundchecker[1].b_isOnGround == groundchecker[2].b_isOnGround)
        {
            // 모두 땅에 없는 경우
            if (groundchecker[0].b_isOnGround.Equals(false) && groundchecker[1].b_isOnGround.Equals(false) && groundchecker[2].b_isOnGround.Equals(false))
            {
                if (b_isOnGround.Equals(true))
                {
                    f_FallStartPos = this.transform.position.y;
                }
                b_isOnGround = false;

            }

            else
                b_isOnCliff = false;
        }
        else
        {
            // The two edge checkers disagree, so one side hangs over nothing and the block is on a
            // cliff. When they agree, all three checkers off the ground also marks the block
            // airborne; otherwise b_isOnCliff clears.
            b_isOnCliff = true;
        }

        
    }

    void WallCheck()
    {
        // 벽에 있는지 검사
        for (int i = 0; i < wallchecker.Length; ++i)
        {
            // 오브젝트의 담당벽이 닿은 벽이면 그 벽에서 멈춰야 하고 벽이 아니면 담당 벽의 방향으로 밀고감.
            if (wallchecker[i].b_isOnWall.Equals(true))
            {
                // The loop stops at the first checker touching a wall, before that checker's
                // monster test. A checker's monster test runs only when it is off the wall, so the
                // flags describe the last checker evaluated. For example, if [0] touches neither
                // and [1] touches a wall, b_isOnWall is true and b_isOnMonster is false.
                b_isOnWall = true;
                break;
            }
            else
                b_isOnWall = false;

            if (wallchecker[i].b_isOnMonster.Equals(true))
            {
                b_isOnMonster = true;
                break;
            }
            else
                b_isOnMonster = false;
        }

    }

    void SetBodyType()
    {

        if (b_isOnGround.Equals(true))
        {
            
            // On the ground next to a monster, X is frozen and the body type is left unchanged.
            if (b_isOnMonster.Equals(true))
                _Rigidbody.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;

            // 벽에서 굴러갈 수 있도록.
            else if (b_isOnWall.Equals(true))
            {
                // Against a wall, wallchecker[0] with left held, or [1] with right held, makes the
                // block Dynamic. The opposite key for each makes it Kinematic. With no matching
                // key the body type stays as it was. At least two wall checkers are required.
                if (wallchecker[0].b_isOnWall.Equals(true) && Singleton<PlayerBase>.Instance.b_Keypressed_LeftArrow.Equals(true) ||
                    wallchecker[1].b_isOnWall.Equals(true) && Singleton<PlayerBase>.Instance.b_Keypressed_RightArrow.Equals(true))
                    ChangeBodyType(RigidbodyType2D.Dynamic);
                else if (wallchecker[0].b_isOnWall.Equals(true) && Singleton<PlayerBase>.Instance.b_Keypressed_RightArrow.Equals(true) ||
                    wallchecker[1].b_isOnWall.Equals(true) && Singleton<PlayerBase>.Instance.b_Keypressed_LeftArrow.Equals(true))
                    ChangeBodyType(RigidbodyType2D.Kinematic);
                else
                {
                    // 그냥 벽에 부딪혔을 땐 안움직이는 속도를 그대로 유지(플레이어의 방향 키 입력이 벽의 방향과 반대가 아니면)
                }

                // 벽(돌)을 누를 때도 굴러가는 소리 나도록
                if (Singleton<PlayerBase>.Instance._Mover.b_isCarryingObject &&
                    Singleton<PlayerBase>.Instance._Mover.b_isMoving.Equals(true))
                {
                    // The slide sound loops while the player carries, moves and holds an arrow
                    // key, and stops otherwise.
                    if (Singleton<PlayerBase>.Instance.b_Keypressed_LeftArrow.Equals(true) ||
                        Singleton<PlayerBase>.Instance.b_Keypressed_RightArrow.Equals(true))
                        PlaySlide();
                    else
                        EndSlide();
                }

                else
                {
                    EndSlide();
                }

            }

            else
            {
                // On open ground, a carried and moving block with an arrow key held goes Kinematic
                // and plays the slide sound. In any other case the sound stops and the block is
                // handed back to physics as Dynamic.
                if (Singleton<PlayerBase>.Instance._Mover.b_isCarryingObject && Singleton<PlayerBase>.Instance._Mover.b_isMoving.Equals(true))
                {
                    if (Singleton<PlayerBase>.Instance.b_Keypressed_LeftArrow.Equals(true) ||
                        Singleton<PlayerBase>.Instance.b_Keypressed_RightArrow.Equals(true))
                        { ChangeBodyType(RigidbodyType2D.Kinematic); PlaySlide(); }
                    else
                    {
                        EndSlide();
                        ChangeBodyType(RigidbodyType2D.Dynamic);
                    }
                    
                }
                else
                {
                    EndSlide();
                    ChangeBodyType(RigidbodyType2D.Dynamic);
                }
                    
            }

        }
        else
        {
            // Airborne and not on a monster, the block falls under physics and any carry is forced
            // to end. On a monster the body type stays unchanged.
            if (b_isOnMonster.Equals(false))
            {
                ChangeBodyType(RigidbodyType2D.Dynamic);

                if (Singleton<PlayerBase>.Instance._Mover.b_isCarryingObject)
                    Singleton<PlayerBase>.Instance._Mover.StopCarryObject();
            }
        }

    }

    void FalledOperation()
    {
        // Ignored until FadeCanvas reports b_StartOperation, so landings before then neither drop
        // a carry nor deal damage.
        if (Singleton<FadeCanvas>.Instance.b_StartOperation.Equals(true))
        {
            if (b_isCarrying.Equals(true))
            {
                _Rigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;
                ChangeBodyType(RigidbodyType2D.Dynamic);

                Singleton<PlayerBase>.Instance._Mover.StopCarryObject();
            }

            FallAttack();
        }
        
    }

    void FallAttack()
    {
        // A heavy fall needs a drop of more than 5 units. For example, takeoff y 12 and landing y
        // 6 gives 12 > 11, so the needle shows for 0.5 s and the camera shakes. Takeoff y 10 gives
        // 10 > 11, which is false, so it is a light fall with no effect.
        if( f_FallStartPos > transform.position.y + 5.0f)
        {
            //비석추락
            PlayAudio(SFX_FallLoc);
            DamageNeedle[0].SetActive(true);
            // Invoke finds EndFallAttack by its name string, so renaming that method stops the
            // needle from being hidden.
            Invoke("EndFallAttack", 0.5f);
            CamShake(0);
        }
        else
        {
            // 가벼운 추락
        }
    }

    public void EndFallAttack()
    {
        DamageNeedle[0].SetActive(false);
    }

    void PlaySlide()
    {
        PlayAudio_NotOneShot(SFX_SlideObj);
    }

    void EndSlide()
    {
        StopAudio_NotOneShot(SFX_SlideObj);
    }

    void ChangeBodyType(RigidbodyType2D type)
    {
        // Writes the body type only when it differs from the current one.
        if(!_Rigidbody.bodyType.Equals(type))
            _Rigidbody.bodyType = type;
    }

}
