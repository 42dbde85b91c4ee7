/*
 * Pooled 2D projectile: when enabled, it launches along its right axis after a short delay, runs a
 * lifetime coroutine, and each frame Update applies the chosen movement pattern on top of the
 * rigidbody velocity. Overlap checks against the layers and tags flagged in destroytype route to
 * DestroyThisBullet, which plays a particle once and starts a second timer that ends in
 * DestroyBullet returning the object to ObjectPooler_Monster. ReflectThisBullet turns the bullet
 * away from the player and lets it hit monsters until DestroyBullet restores those flags.
 * StopObject and Resume, reached through the StopManager registration made in Awake, freeze
 * velocity, gravity, animators and both timers.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class BulletBase : MonoBehaviour, StopInterface
{
	[Header("이동 속도, 시간 관련")]
	[Tooltip("움직이기 시작하는 시간")]
	public float f_MoveStartDelay = 0.05f;
	public SpriteRenderer _Sprite;
	private Rigidbody2D mRigidBody;
	/// <summary>
	/// When false, every launch or speed change uses the negated speed, so the bullet travels along
	/// -transform.right.
	/// </summary>
	public bool b_isGoRight;
	public bool b_ShootToBack;
	public bool isStopUI;
	[Tooltip("이동속도")]
	public float f_MoveSpeed;
	[Tooltip("랜덤 조정 (위 아래로 이 수치만큼 바뀜)")]
	public float f_RandomSpeedRange;
	[Tooltip("지속시간")]
	public float f_MoveTime;
	public Animator[] stopAnim;

	[Header("Bullet Type")]
	public e_BulletMoveType e_Movetype;
	/// <summary>
	/// Shared timer for e_SpeedChange and e_Excelerate; reset on enable and in InitData.
	/// </summary>
	private float f_movetypetimer;

	[Header("속도변화 전용")]
	[Tooltip("몇초 후에 속도가 바뀔지")]
	public float f_ChangeTime;
	[Tooltip("바뀔 속도")]
	public float f_ChangeMoveSpeed;

	[Header("가속 전용")]
	[Tooltip("몇초마다 가속할지")]
	public float f_ExcelerateTime;
	[Tooltip("가속할 속도")]
	public float f_ExcelerateSpeed;

	[Tooltip("없어지는 조건에 맞은 후 사라지는 시간 (애니메이션 돌리기용)")]
	public float f_DestroyTime;
	/// <summary>
	/// Set by DestroyThisBullet so the fade timer starts only once per life; cleared in InitData.
	/// </summary>
	public bool b_DestroyCalled;

	[Header("반사 관련")]
	[Tooltip("반사 가능 여부(체크 안하면 칼로 쳐내면 파괴됨)")]
	public bool b_CanReflect;
	[Tooltip("건드리면안됨")]
	public bool b_isReflected;
	[Tooltip("건드리면안됨")]
	public bool b_CanAttackMonster;
	/// <summary>
	/// Snapshot of destroytype.b_Monster taken in StartMove, so DestroyBullet can undo the true
	/// value that ReflectThisBullet writes.
	/// </summary>
	public bool b_OriginDestroyType_Monster;

	[Header("소환 관련")]
	public MonsterBase MotherMonster;

	[Header("삼각함수 관련")]
	public Vector2 v_Trigonometric;
	private float f_TrigoDurationChecker;
	private float ypos;
	public bool b_UseSpriteEquilibrium;

	/// <summary>
	/// Guards the destroy particle so it plays once per life even though overlaps repeat every
	/// physics step.
	/// </summary>
	private bool b_OnParticle;
	public bool b_NonUseParticle;
	[System.Serializable]
	public struct DestroyType
	{
		public bool b_Ground;
		public bool b_Wall;
		public bool b_Water;
		public bool b_CanDownJumpPlatform;
		public bool b_Player;
		public bool b_PlayerAttack;
		public bool b_Object;
		public bool b_Monster;
		public bool b_MonsterAttack;
		public bool b_Obstacle;
	}
	[Header("부서지는 타입")]
	public DestroyType destroytype;
	public Coroutine _DestroyCoroutine;
	public Coroutine _ExtinctCoroutine;

    /// <summary>
    /// Multiplier for both lifetime timers: 1 while running, 0 while stopped by StopObject, which
    /// freezes the countdown.
    /// </summary>
    public int stoptime = 1;

    /// <summary>
    /// Lazily caches the Rigidbody2D that RequireComponent guarantees.
    /// </summary>
    public Rigidbody2D _Rigidbody
    {
        get
        {
            if (mRigidBody == null)
            {
                mRigidBody = GetComponent<Rigidbody2D>();
            }

            return mRigidBody;
        }
    }


	/// <summary>
	/// Velocity and gravity saved by StopObject and restored by Resume.
	/// </summary>
	private Vector2 oldVelocity;
    private float oldGravityScale;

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

	public enum e_BulletMoveType
	{
		e_Normal,
		e_SpeedChange,
		e_Excelerate,
		e_Sin,
		e_Cos,
		e_Tan
	}

	void Start()
	{
		if (GetComponent<SpriteRenderer>())
		{
			_Sprite = GetComponent<SpriteRenderer>();
		}
		else if (GetComponentInChildren<SpriteRenderer>())
		{
			_Sprite = GetComponentInChildren<SpriteRenderer>();
		}
	}

	protected void OnEnable()
	{
		f_movetypetimer = 0.0f;
		f_TrigoDurationChecker = 0;
		// Movement begins only once FadeCanvas reports b_StartOperation; bullets carrying an
		// AttackHitBox launch at once, others after f_MoveStartDelay through a name-based Invoke,
		// so renaming StartMove would silently stop them.
		if (Singleton<FadeCanvas>.Instance.b_StartOperation)
		{
			if (GetComponent<AttackHitBox>())
			{
				StartMove();
			}
			else
				Invoke("StartMove", f_MoveStartDelay);
		}
	}

	void Awake()
	{
		SetStopInterFace();
	}

	/// <summary>
	/// Returns pooled state to a fresh bullet: velocity and rotation zeroed, timers and pending
	/// DestroyBullet invokes cleared, and the particle and destroy guards reopened for the next
	/// life.
	/// </summary>
	public void InitData()
	{
		_Velocity = Vector3.zero;
		transform.rotation = Quaternion.identity;
		f_movetypetimer = 0.0f;
		StopCoroutine(CoroutineDestroy());
		StopCoroutine(CoroutineExtinct());
		_DestroyCoroutine = null;
		f_TrigoDurationChecker = 0;
		CancelInvoke("DestroyBullet");
		b_OnParticle = false;
		b_DestroyCalled = false;
	}
	// Update is called once per frame
	protected void Update()
	{
		if (!isStopUI)
		{
			switch (e_Movetype)
			{
				case e_BulletMoveType.e_Normal:
					break;
				case e_BulletMoveType.e_SpeedChange:
					// Once f_ChangeTime has passed, the timer stops advancing and the new speed is
					// reapplied every frame, overriding any outside change to velocity.
					if (f_movetypetimer > f_ChangeTime)
					{
						if (b_isGoRight)
						{
							_Velocity = transform.right.normalized * f_ChangeMoveSpeed;
						}
						else
						{
							_Velocity = transform.right.normalized * -f_ChangeMoveSpeed;
						}
					}
					else
					{
						f_movetypetimer += Time.deltaTime;
					}
					break;

				case e_BulletMoveType.e_Excelerate:
					// Every f_ExcelerateTime seconds, adds or subtracts f_ExcelerateSpeed on x
					// only, then restarts the timer; the sign depends on b_isGoRight and on the
					// quaternion's y component, not an Euler angle.
					if (f_movetypetimer > f_ExcelerateTime)
					{
						if (b_isGoRight)
						{
							if (transform.localRotation.y >= 0)
							{
								_Velocity = new Vector3(_Velocity.x + f_ExcelerateSpeed, _Velocity.y);
							}
							else
								_Velocity = new Vector3(_Velocity.x - f_ExcelerateSpeed, _Velocity.y);
						}
						else
						{
							if (transform.localRotation.y > 0)
							{
								_Velocity = new Vector3(_Velocity.x - f_ExcelerateSpeed, _Velocity.y);
							}
							else
								_Velocity = new Vector3(_Velocity.x +f_ExcelerateSpeed, _Velocity.y);
						}
						f_movetypetimer = 0.0f;
					}
					else
					{
						f_movetypetimer += Time.deltaTime;
					}
					break;
				case e_BulletMoveType.e_Sin:
					// The trig cases replace only the y velocity each frame, keeping the x
					// velocity from launch.
					f_TrigoDurationChecker += Time.deltaTime * v_Trigonometric.x;
					ypos = Mathf.Sin(f_TrigoDurationChecker) * v_Trigonometric.y;
					_Velocity = new Vector2(_Velocity.x, ypos);

					break;
				case e_BulletMoveType.e_Cos:
					f_TrigoDurationChecker += Time.deltaTime * v_Trigonometric.x;
					ypos = Mathf.Cos(f_TrigoDurationChecker) * v_Trigonometric.y;
					_Velocity = new Vector2(_Velocity.x, ypos);
					break;
				case e_BulletMoveType.e_Tan:
					f_TrigoDurationChecker += Time.deltaTime * v_Trigonometric.x;
					// The absolute value keeps e_Tan moving upward or still, with spikes near each
					// odd multiple of pi/2 in phase.
					ypos = Mathf.Abs(Mathf.Tan(f_TrigoDurationChecker) * v_Trigonometric.y);
					_Velocity = new Vector2(_Velocity.x, ypos);
					break;
			}
		}
		else
		{
			// While stopped, position is rewritten from x and y alone, which sets z to 0.
			transform.position = new Vector3(transform.position.x, transform.position.y);
		}
	}

	/// <summary>
	/// Counts the lifetime f_MoveTime one frame per yield, then pools the bullet through
	/// DestroyBullet; a stoptime or timeScale of 0 adds nothing, pausing the count.
	/// </summary>
	public IEnumerator CoroutineDestroy()
	{
		float timer = 0;
		while (CustomMath.AisBiggerThanB(f_MoveTime, timer))
		{
            timer += Time.deltaTime * stoptime * Time.timeScale;

            yield return null;
		}

		DestroyBullet();
	}

	/// <summary>
	/// Same timer for f_DestroyTime, started by DestroyThisBullet to give a hit animation time
	/// before pooling.
	/// </summary>
	public IEnumerator CoroutineExtinct()
	{
		float timer = 0;
		while(CustomMath.AisBiggerThanB(f_DestroyTime, timer))
		{
            timer += Time.deltaTime * stoptime * Time.timeScale;

            yield return null;
		}
		DestroyBullet();
	}

	void StartMove()
	{
		float randomValue = 0;
		// Example: f_MoveSpeed 10 and f_RandomSpeedRange 2 give a launch speed between 8 and 12,
		// negated when b_isGoRight is false.
		randomValue = UnityEngine.Random.Range(-f_RandomSpeedRange, f_RandomSpeedRange);
		if (b_isGoRight)
		{
			_Velocity = transform.right.normalized * (f_MoveSpeed + randomValue);
		}
		else
			_Velocity = transform.right.normalized * -(f_MoveSpeed+ randomValue);

		// A coroutine can only start on an active object; any earlier lifetime timer is stopped
		// first so only one runs.
		if (gameObject.activeSelf)
		{
			if (_DestroyCoroutine != null)
			{
				StopCoroutine(_DestroyCoroutine);
			}

			_DestroyCoroutine = StartCoroutine(CoroutineDestroy());
		}

		// Floor of 0.05 seconds for the fade timer.
		if(f_DestroyTime< 0.05)
		{
			f_DestroyTime = 0.05f;
		}

		if(b_UseSpriteEquilibrium)
		{
			// Counter-rotates the sprite by the bullet's z angle so it stays upright while the
			// body flies at an angle; DestroyBullet resets it.
			_Sprite.gameObject.transform.Rotate(0, 0, -transform.eulerAngles.z);
		}
		b_OriginDestroyType_Monster = destroytype.b_Monster;

	}

	protected void OnDisable()
	{
		InitData();
	}

	public void DestroyBullet()
	{
		// Undoes reflection side effects so the pooled object comes back as a plain monster
		// bullet.
		LayerController.ChangeLayer(gameObject, "Attack");
		destroytype.b_Monster = b_OriginDestroyType_Monster;
		b_isReflected = false;
		b_CanAttackMonster = false;
		if (_DestroyCoroutine != null)
		{
			StopCoroutine(_DestroyCoroutine);
		}
		transform.position = Vector3.zero;
		transform.rotation = Quaternion.identity;

		// Position and rotation are reset before the object is handed to the pool.
		ObjectPooler_Monster.current.PoolObject(gameObject);

		if (b_UseSpriteEquilibrium)
		{
			_Sprite.gameObject.transform.rotation = Quaternion.identity;
		}
	}

	#region DestroyAreaEnter
	/// <summary>
	/// Runs every physics step while overlapping, so several checks may fire at once; the guards in
	/// DestroyThisBullet leave repeats doing nothing beyond zeroing velocity.
	/// </summary>
	protected void OnTriggerStay2D(Collider2D collision)
	{
		CheckDestroyLayer(collision);
	}

	void CheckDestroyLayer(Collider2D collision)
	{
		if (destroytype.b_Player)
		{
			if (LayerController.IsSameLayer(collision.gameObject, "Player_Hit"))
			{
				DestroyThisBullet();
			}
		}

		if (destroytype.b_Ground)
		{
			if (LayerController.IsSameLayer(collision.gameObject, "Platform") &&
				collision.CompareTag("Ground"))
			{
				DestroyThisBullet();
			}
		}

		if (destroytype.b_Wall)
		{
			if (LayerController.IsSameLayer(collision.gameObject, "Platform") &&
				collision.CompareTag("Ground"))
			{
				DestroyThisBullet();
			}
		}

		if(destroytype.b_CanDownJumpPlatform)
		{
			// Only platforms tagged Platformer_NonPass, on either platform layer, end the bullet
			// here.
			if(LayerController.IsSameLayer(collision.gameObject, "Platform") ||
				LayerController.IsSameLayer(collision.gameObject, "Platform_PlayerPass"))
			{
				if(collision.CompareTag("Platformer_NonPass"))
				{
					DestroyThisBullet();
				}
			}
		}
		if (destroytype.b_Water)
		{
			if (LayerController.IsSameLayer(collision.gameObject, "Platform") &&
				collision.CompareTag("Water"))
			{
				DestroyThisBullet();
			}
		}

		// Objects and monsters share the ObjMon_Hit layer; the component found decides which
		// destroytype flag applies.
		if(LayerController.IsSameLayer(collision.gameObject,"ObjMon_Hit"))
		{
			if(collision.GetComponent<Object_Base>() && destroytype.b_Object)
			{
				DestroyThisBullet();
			}

			if(collision.GetComponent<MonsterBase>() || collision.GetComponent<MonsterDamagedArea>())
			{
				if(destroytype.b_Monster)
					DestroyThisBullet();
			}
		}

		// Independent of destroytype: anything on the Attack layer that is not a bullet ends this
		// one, and another bullet does so only once it has been reflected.
		if(LayerController.IsSameLayer(collision.gameObject, "Attack"))
		{
			if(collision.GetComponent<BulletBase>())
			{
				if(collision.GetComponent<BulletBase>().b_isReflected)
					DestroyThisBullet();
			}
			else
				DestroyThisBullet();
		}

		if(destroytype.b_Obstacle)
		{
			if(LayerController.IsSameLayer(collision.gameObject, "Obstacle"))
			{
				DestroyThisBullet();
			}
		}
	}

	/// <summary>
	/// Halts the bullet, plays the destroy particle at most once and starts the f_DestroyTime fade
	/// once; that fade then pools it through DestroyBullet.
	/// </summary>
	public void DestroyThisBullet()
	{
		_Velocity = Vector2.zero;

		if (!b_NonUseParticle && !b_OnParticle)
		{
			b_OnParticle = true;
			Singleton<ParticleManager>.Instance.OnProjectileDestroy(transform.position);

		}

		if (!b_DestroyCalled)
		{
			if (_ExtinctCoroutine != null)
				StopCoroutine(_ExtinctCoroutine);

			_ExtinctCoroutine = StartCoroutine(CoroutineExtinct());
			b_DestroyCalled = true;
		}


	}

	public void ReflectThisBullet()
	{
		// Non-reflectable bullets are simply destroyed by the sword hit.
		if(b_CanReflect)
		{
			b_isReflected = true;
			b_CanAttackMonster = true;
			destroytype.b_Monster = true;
			_Velocity = Vector2.zero;
			// Rotation is reset so transform.right is world +x and the new direction depends only
			// on which side the player stands.
			transform.rotation = Quaternion.identity;
			MonsterAttackBase MAttackInfo = GetComponent<MonsterAttackBase>(); 
			// Player to the right: the bullet flies left at f_MoveSpeed with no random spread,
			// sprite flipped and knockback centre mirrored on x; otherwise the mirror case sends
			// it right.
			if(CustomMath.AisBiggerThanB(Singleton<PlayerBase>.Instance.transform.position.x, transform.position.x))
			{
				_Sprite.flipX = true;
				if (MAttackInfo != null && MAttackInfo.Tr_KnockBackCenterTransform != transform)
				{
					MAttackInfo.Tr_KnockBackCenterTransform.localPosition = new Vector2(-1 * MAttackInfo.Tr_KnockBackCenterTransform.localPosition.x, MAttackInfo.Tr_KnockBackCenterTransform.localPosition.y);
				}

				_Velocity = transform.right.normalized * -1 * f_MoveSpeed;

				Singleton<ParticleManager>.Instance.OnProjectileHit_BySword(transform.position, false);
			}
			else
			{
				_Sprite.flipX = false;
				if (MAttackInfo && MAttackInfo.Tr_KnockBackCenterTransform != transform)
				{
					MAttackInfo.Tr_KnockBackCenterTransform.localPosition = new Vector2(-1 * MAttackInfo.Tr_KnockBackCenterTransform.localPosition.x, MAttackInfo.Tr_KnockBackCenterTransform.localPosition.y);
				}

				_Velocity = transform.right.normalized * f_MoveSpeed;

				Singleton<ParticleManager>.Instance.OnProjectileHit_BySword(transform.position, true);
			}
		}
		else
		{
			DestroyThisBullet();
		}
	}
	#endregion

	public void SetStopInterFace()
    {
		Singleton<StopManager>.Instance.AddStopInterface(this);
    }
    public void StopObject()
    {
		isStopUI = true;
		// Saves then zeroes velocity and gravity, freezes the listed animators, and zeroes
		// stoptime to pause both timers.
		oldVelocity = new Vector2(_Velocity.x, _Velocity.y);
		_Velocity = Vector2.zero;
		oldGravityScale = _Rigidbody.gravityScale;
		_Rigidbody.gravityScale = 0f;
		for (int i = 0; i < stopAnim.Length; i++)
		{
			stopAnim[i].speed = 0f;
		}
		stoptime = 0;
	}

    public void Resume()
    {
		isStopUI = false;
		// A zero saved velocity is not written back, leaving the current velocity as it is.
		if (oldVelocity != Vector2.zero)
		{
			_Velocity = oldVelocity;
		}
		_Rigidbody.gravityScale = oldGravityScale;
		for (int i = 0; i < stopAnim.Length; i++)
		{
			stopAnim[i].speed = 1f;
		}
		stoptime = 1;
	}
}
