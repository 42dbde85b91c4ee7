/*
 * Drives a monster's animation, sound, hit tint and dead-state choice from the state held in its
 * MonsterBase. AnimOperation reads the monster's current action and plays a clip from the matching
 * AnimData array, deferring attack phases to the attacker's current process. Sounds go out as FMOD
 * one-shots at the monster's position, and DamageColor starts a tint that FixedUpdate clears after
 * a short timer. The Animator and MonsterBase are fetched lazily from this object and then cached.
 */
using System;
using FMODUnity;
using UnityEngine;

public class MonsterEffector : MonoBehaviour
{
	public MonsterBase monster
	{
		get
		{
			if (this.mMonster == null)
			{
				this.mMonster = base.GetComponent<MonsterBase>();
			}
			return this.mMonster;
		}
	}

	public Animator _Anim
	{
		get
		{
			if (this.mAnim == null)
			{
				this.mAnim = base.GetComponent<Animator>();
			}
			return this.mAnim;
		}
	}

	/// <summary>
	/// Picks and plays one clip per call based on e_CurrentAction; arrays used without a length
	/// check must be non-empty or the index throws.
	/// </summary>
	public void AnimOperation()
	{
		switch (this.monster.e_CurrentAction)
		{
		case MonsterBase.E_Action.e_Idle:
		{
			this.n_rand = UnityEngine.Random.Range(0, this.anim_Idle.Length);
			// The re-check against normalizedTime 1.2 sits on the same clip chosen this call, so
			// both paths end in a Play of that clip.
			if (this._Anim.GetCurrentAnimatorStateInfo(0).IsName(this.anim_Idle[this.n_rand].str_AnimName))
			{
				if (this._Anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.2f)
				{
					this._Anim.Play(this.anim_Idle[this.n_rand].str_AnimName);
					return;
				}
			}
			this._Anim.Play(this.anim_Idle[this.n_rand].str_AnimName);
			return;
		}
		case MonsterBase.E_Action.e_Moving:
			// Chase clip while the current action's find area sees the player, indexed through the
			// mover's current move pattern; otherwise returning home; otherwise wandering.
			if (this.monster.actiondata[this.monster.n_CurrentAction].col_FindPlayerArea.b_isPlayerOn)
			{
				this._Anim.Play(this.anim_Move[this.monster._Mover.movepattern[this.monster._Mover.n_CurrentMovepattern].n_MoveAnimNo].str_AnimName);
				return;
			}
			if (this.monster._Mover.b_isGoToStartpos)
			{
				this.n_rand = UnityEngine.Random.Range(0, this.anim_MoveBackToStartPos.Length);
				this._Anim.Play(this.anim_MoveBackToStartPos[this.n_rand].str_AnimName);
				return;
			}
			this.n_rand = UnityEngine.Random.Range(0, this.anim_Wondering.Length);
			this._Anim.Play(this.anim_Wondering[this.n_rand].str_AnimName);
			return;
		case MonsterBase.E_Action.e_FindDelaying:
			this.n_rand = UnityEngine.Random.Range(0, this.anim_Finding.Length);
			this._Anim.Play(this.anim_Finding[this.n_rand].str_AnimName);
			return;
		// The three attack phases all play the clip named by the attacker's current process, not
		// an entry from their own arrays.
		case MonsterBase.E_Action.e_AttackReady:
			this.n_rand = UnityEngine.Random.Range(0, this.anim_AttackReady.Length);
			this.PlayAttackProcessAnim();
			return;
		case MonsterBase.E_Action.e_Attacking:
			this.n_rand = UnityEngine.Random.Range(0, this.anim_Attack.Length);
			this.PlayAttackProcessAnim();
			return;
		case MonsterBase.E_Action.e_AttackEnd:
			this.n_rand = UnityEngine.Random.Range(0, this.anim_AttackEnd.Length);
			this.PlayAttackProcessAnim();
			return;
		case MonsterBase.E_Action.e_Damaged:
			// With an empty damaged or dead array nothing is played and the switch falls through
			// to its end.
			if (this.anim_Damaged.Length > 0)
			{
				this.n_rand = UnityEngine.Random.Range(0, this.anim_Damaged.Length);
				this._Anim.Play(this.anim_Damaged[this.n_rand].str_AnimName);
				return;
			}
			break;
		case MonsterBase.E_Action.e_Dead:
			if (this.anim_Dead.Length > 0)
			{
				// When state-driven death is on, the index set by ChangeDeadState picks the clip
				// instead of a random one.
				if (this.b_UseStateDead)
				{
					this._Anim.Play(this.anim_Dead[this.n_animStateDead].str_AnimName);
					return;
				}
				this.n_rand = UnityEngine.Random.Range(0, this.anim_Dead.Length);
				this._Anim.Play(this.anim_Dead[this.n_rand].str_AnimName);
				return;
			}
			break;
		case MonsterBase.E_Action.e_Special:
			// n_RequestedAnim must already hold a valid index into anim_Speacial before the
			// special action runs.
			this._Anim.Play(this.anim_Speacial[this.n_RequestedAnim].str_AnimName);
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// Resolves the name via monsterattack[n_CurrentAttackPattern].attackprocess[n_CurrentProcess];
	/// timeshow, when assigned, is given the same name before the clip starts.
	/// </summary>
	private void PlayAttackProcessAnim()
	{
		if (this.timeshow != null)
		{
			this.timeshow.InitTime(this.monster._Attacker.monsterattack[this.monster._Attacker.n_CurrentAttackPattern].attackprocess[this.monster._Attacker.monsterattack[this.monster._Attacker.n_CurrentAttackPattern].n_CurrentProcess].str_ProcessAnimName);
		}
		this._Anim.Play(this.monster._Attacker.monsterattack[this.monster._Attacker.n_CurrentAttackPattern].attackprocess[this.monster._Attacker.monsterattack[this.monster._Attacker.n_CurrentAttackPattern].n_CurrentProcess].str_ProcessAnimName);
	}

	public void PlayAudio_Damaged()
	{
		if (this.sfx_Damaged.Length > 0 && this.sfx_Damaged != null)
		{
			this.PlayAudio(this.sfx_Damaged[UnityEngine.Random.RandomRange(0, this.sfx_Damaged.Length - 1)].str_FmodSFX_Loc);
		}
	}

	public void PlayAudio_Defend()
	{
		if (this.sfx_Defend.Length > 0 && this.sfx_Defend != null)
		{
			this.PlayAudio(this.sfx_Defend[UnityEngine.Random.RandomRange(0, this.sfx_Defend.Length - 1)].str_FmodSFX_Loc);
		}
	}

	public void PlayAudio_Dead()
	{
		if (this.sfx_Dead.str_FmodSFX_Loc != null)
		{
			this.PlayAudio(this.sfx_Dead.str_FmodSFX_Loc);
		}
	}

	public void PlayChangeBGM_Dead()
	{
		if (this.b_UseDeadBGMChange && this.sfx_DeadBGMChange.str_FmodSFX_Loc != null)
		{
			Singleton<BGM_Manager>.Instance.PlayBGM(this.sfx_DeadBGMChange.str_FmodSFX_Loc, 0f);
		}
	}

	/// <summary>
	/// Skips null or empty paths; otherwise fires the FMOD event once at the object's current world
	/// position.
	/// </summary>
	public void PlayAudio(string str_SFXtoPlayLoc)
	{
		if (str_SFXtoPlayLoc != null && str_SFXtoPlayLoc != string.Empty)
		{
			RuntimeManager.PlayOneShot(str_SFXtoPlayLoc, base.gameObject.transform.position);
		}
	}

	/// <summary>
	/// Tints every listed sprite with the first damaged AnimColor and restarts the timer, so
	/// anim_Damaged needs at least one entry.
	/// </summary>
	public void DamageColor()
	{
		this.isHit = true;
		this.hitTimer = 0f;
		Color animColor = this.anim_Damaged[0].AnimColor;
		for (int i = 0; i < this._SpriteRenderer.Length; i++)
		{
			this._SpriteRenderer[i].color = animColor;
		}
	}

	private void FixedUpdate()
	{
		if (this.isHit)
		{
			// Inside FixedUpdate deltaTime is the fixed step; at 0.02 s the timer reaches 0.16 on
			// the eighth step and the sprites return to white.
			this.hitTimer += Time.deltaTime;
			if (this.hitTimer > 0.15f)
			{
				for (int i = 0; i < this._SpriteRenderer.Length; i++)
				{
					this._SpriteRenderer[i].color = Color.white;
				}
				this.isHit = false;
				this.hitTimer = 0f;
			}
		}
	}

	public void BossStep(int _bossIndex)
	{
		// Only index 1 reaches the camera shake manager; other values do nothing.
		if (_bossIndex == 1)
		{
			Singleton<CameraShakeManager>.Instance.BossStep(_bossIndex);
		}
	}

	public void ChangeDeadState(int _deadstate)
	{
		// Ignored unless state-driven death is enabled, leaving n_animStateDead unchanged.
		if (!this.b_UseStateDead)
		{
			return;
		}
		this.n_animStateDead = _deadstate;
	}

	private MonsterBase mMonster;

	private Animator mAnim;

	public SpriteRenderer[] _SpriteRenderer;

	public AnimationTimeShow timeshow;

	[Header("애니메이션 정보")]
	public MonsterEffector.AnimData[] anim_Idle;

	public MonsterEffector.AnimData[] anim_Move;

	public MonsterEffector.AnimData[] anim_MoveBackToStartPos;

	public MonsterEffector.AnimData[] anim_AttackReady;

	public MonsterEffector.AnimData[] anim_Attack;

	public MonsterEffector.AnimData[] anim_AttackEnd;

	public MonsterEffector.AnimData[] anim_Finding;

	public MonsterEffector.AnimData[] anim_Wondering;

	public MonsterEffector.AnimData[] anim_OnPlayerFront;

	public MonsterEffector.AnimData[] anim_Damaged;

	public bool b_UseStateDead;

	public int n_animStateDead;

	public MonsterEffector.AnimData[] anim_Dead;

	public MonsterEffector.AnimData[] anim_Speacial;

	/// <summary>
	/// Last random index drawn in AnimOperation, overwritten on every draw.
	/// </summary>
	private int n_rand;

	public int n_RequestedAnim;

	[Header("사운드 정보")]
	public SFX_Manager.SFXData[] sfx_ForAnim;

	public SFX_Manager.SFXData[] sfx_Damaged;

	public SFX_Manager.SFXData[] sfx_Defend;

	public SFX_Manager.SFXData sfx_Dead;

	public bool b_UseDeadBGMChange;

	public SFX_Manager.SFXData sfx_DeadBGMChange;

	public BossRageEffectBlackOut bossBlackOut;

	private bool isHit;

	private float hitTimer;

	/// <summary>
	/// Pairs an Animator state name with the colour used when that entry tints the sprites.
	/// </summary>
	[Serializable]
	public struct AnimData
	{
		public string str_AnimName;

		public Color AnimColor;
	}
}
