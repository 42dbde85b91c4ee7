/*
 * Runs a breakable or switchable scene object. Hits arrive through Damaged, which filters them by
 * weapon type and number and by the side the player stands on, then lowers a hit count through
 * DamageCalc and DamagedOperation. DamagedOperation plays the animation and disables the collider
 * of the damageddata entry whose n_HP matches the count. At zero it schedules DeadOperation, drops
 * items, applies status gains and plays break effects. DeadOperation records MySpawnID with
 * ObjectManager, and Start reads that record on the next load to restore the broken look.
 * Non-breakable objects in the Switch state instead toggle b_isSwitchOn, may save it with
 * SceneItemManager, and drive SwitchItems through SwitchOperation.
 */
using UnityEngine;
using static AttackHitBox;
public class Object_Base : MonoBehaviour
{
	#region 스테이터스
	/// <summary>
	/// Idle objects take hits and can break, Destroyed ones are finished, and Switch marks an
	/// object whose hits toggle a switch instead; Start only refills the hit count for an Idle
	/// object.
	/// </summary>
	public enum ObjectState 
	{ 
		Idle, Destroyed, Switch
    }

	[Header("현재 상태")]
	public ObjectState e_state;

	#endregion

	#region 공통사항
	public Obj_Type obj_Type;
	[Header("공통사항")]
	[Tooltip("지나갈수 있는 오브젝트")] public bool b_isPassAble;
	[Tooltip("파괴가능 오브젝트")] public bool b_isBreakAble;
	/// <summary>
	/// Looks the Animator up with GetComponent on every access rather than keeping a reference.
	/// </summary>
	public Animator _Anim => GetComponent<Animator>();

	/// <summary>
	/// Key under which ObjectManager stores the broken state and SceneItemManager stores the switch
	/// state.
	/// </summary>
	public int MySpawnID;
	#endregion

	#region 파괴 정보
	[Header("파괴 관련")]

	#region 데미지
	[Tooltip("데미지를 받는게 아니라 타격횟수를 받음")]
	public int n_MaxHPCount;
	/// <summary>
	/// Counts hits left, not damage; Start sets it to n_MaxHPCount, or to 0 when the object was
	/// saved as broken.
	/// </summary>
	public int n_CurrentHPCount;
	[Tooltip("이 데미지 이상 받으면 한번에 부서짐 (2타무기들 불편하니까 - 안쓰려면 0이하의 수치. )")]
	public int n_DamagedbyPowerfulAttack;

	[Tooltip("오브젝트 부술 수 있는 타입 (일단 히트는 다 됨 안부서져서 그렇지)")]
	public AttackSpeacialObj e_ObjectAttackableType;
	[Tooltip("부술 수 있는 무기 타입_번호")]
	public int n_SpeacialObjNo;

	#endregion

	#region 부서지는 방법 관련
	[Tooltip("부서진 정보를 저장하지 않는 경우")]
	public bool b_DontSaveDestroyed;
	[Tooltip("부서지면 흔적도 사라지는 타입")]
	public bool b_isDesappearable;
	[Tooltip("플레이어 위치에 따른 피격판정")] public bool b_UseDamagedByPlayerPos;
	/// <summary>
	/// Damaged compares this with CustomMath.AisBiggerThanB(player x, object x), and the hit only
	/// counts when the two agree.
	/// </summary>
	[Tooltip("플레이어가 오른쪽 : True, 왼쪽 : False")] public bool b_PlayerisOnLR;
	#endregion
	[Tooltip("사라지는 시간")]
	public float f_DestroyTime;

	#region  부서지는 정체 (스태틱)
	/// <summary>
	/// Each entry is one damage stage: when the hit count equals n_HP, str_anim plays and
	/// col_DestroyedCollider is turned off, while n_DamagedSfx indexes sfx_Damaged or sfx_Blocked.
	/// The last entry's animation serves as the fully broken look.
	/// </summary>
	[System.Serializable]
	public struct DamagedStatus
	{

		public int n_HP;
		public string str_anim;
		public int n_DamagedSfx;

		public Collider2D col_DestroyedCollider;
	}

	[Tooltip("부서지는 정보")]
	public DamagedStatus[] damageddata;
	#endregion
	#endregion

	#region 사운드
	public SFX_Manager.SFXData[] sfx_ForAnim;

	public SFX_Manager.SFXData[] sfx_Damaged;
	public SFX_Manager.SFXData[] sfx_Blocked;
	public SFX_Manager.SFXData sfx_Dead;
	#endregion

	#region 카메라
	public Com.LuisPedroFonseca.ProCamera2D.ShakePreset[] ShakeData;
	#endregion

	#region 드롭 아이템
	[Header("드랍 아이템")]
	public Transform[] tr_DropItemPos;
	public DropItem[] dropitem;
	#endregion

	#region 스텟증감
	[Header("회복")]
	public NPC_StatusIncreaser statusincreaser;
	#endregion

	#region 스위치
	[Header("스위치")]
	public bool b_isSwitchOn;
	public bool b_UseSwitchBlock;
	public bool b_isSwitchBlocked;
	//스위치 아이템 켜짐/꺼짐 bool변수

	[Header("스위치 애니메이션 변경")]
	public string Str_SwitchOn;
	public string Str_SwitchOff;
	public string SFX_SwitchOn;
	public string SFX_SwitchOff;
	/// <summary>
	/// Targets for SwitchOperation, which may activate them, play Str_SwitchItemOn/Off on their
	/// Animator, or retarget their Platform_Moving, depending on the b_UseSwitch flags.
	/// </summary>
	public GameObject[] SwitchItems;

	[Header("스위치 아이템 애니메이션 변경")]
	public string Str_SwitchItemOn;
	public string Str_SwitchItemOff;

	public bool b_UseSwitchActive;
	public bool b_UseSwitchChange;
	public bool b_UseSwitchMovePlatform;
	public bool b_UseSwitchSave;
	public bool b_SwitchDefaultTrue;
	/// <summary>
	/// The Positive value is used when the switch turns on and the Negative one when it turns off;
	/// a value below zero makes SwitchOperation send -1 as the platform's n_SwitchMoveTo.
	/// </summary>
	public int n_SetMovePlatformTarget_Positive;
	public int n_SetMovePlatformTarget_Negative;
	//n은 변경할 움직이는 플랫폼 포인트 번호(해당 인게임 오브젝트 가지고 잇는사항.)

	#endregion

	#region 개별 정보 (아이템)
	[Tooltip("이 씬에서 이 아이템의 번호 (건드릴필요X)")]
	public int n_ItemNointhisScene;
	[Tooltip("이 씬에서 이 아이템의 번호의 위치 (건드릴필요x")]
	public int n_ItemPosinthisScene;
	#endregion

	[Tooltip("이 씬에서 나를 부른 것 (건드릴필요X)")]
	public GameObject myParent;
	#region 아이템 드롭 관련
	[Header("아이템 드롭 관련")]
	public DropItemData[] dropitemdata;
	public struct DropItemData { 
		[Tooltip("떨어뜨리는 아이템")] public GameObject dropItem;
		[Tooltip("확률")] public float f_DropRate;
	}

    public BoomAndTracking boomNTracking;
	public CrushRockEffect crushRockEffect;
	#endregion


	/// <summary>
	/// Rebuilds the saved state before the first frame: a broken object either vanishes or shows
	/// its last stage with every stage collider off. SwitchOperation runs last so a Switch object
	/// shows its current on/off look.
	/// </summary>
	protected void Start()
	{
		// 파괴되버린 오브젝트는 아예 파괴된채로 가있고
		if (ObjectManager.Instance.CheckDestroyObject(MySpawnID))
		{
			// 사라지는 타입이라면 아예 꺼버리고
			if (b_isDesappearable)
            {
				gameObject.SetActive(false);
            }
			// 아니라면 파괴된 채로 (마지막 애니메이션으로 나가게)
			else 
			{
				// Plays from normalized time 0 on the default layer (-1), so the final stage shows
				// at once.
				_Anim.Play(damageddata[damageddata.Length - 1].str_anim, -1, 0);
				for (int i = 0; i < damageddata.Length; i++)
				{
					if (damageddata[i].col_DestroyedCollider != null)
					{
						damageddata[i].col_DestroyedCollider.enabled = false;
					}
				}
				n_CurrentHPCount = 0;
			}
		}
		else
       {
			// 파괴되지 않앗던 하던 오브젝트이고 스위치 / 괴해진 것을 제외한다면 일단 최대 체력
            if (e_state != ObjectState.Destroyed && e_state != ObjectState.Switch)
            {
				// Only Idle objects get a full count; a Destroyed or Switch object keeps its
				// serialized value.
				n_CurrentHPCount = n_MaxHPCount;
			}
        }
		SwitchOperation();
	}
	/// <summary>
	/// Called by DamageCalc each time the count changes.
	/// </summary>
	public void DamagedOperation()
	{
		#region 파괴
		// A Destroyed object only re-shows the last stage and disables every stage collider.
		if (e_state == ObjectState.Destroyed)
        {
            for (int i = 0; i < damageddata.Length; i++)
            {
                _Anim.Play(damageddata[damageddata.Length-1].str_anim);
                if (damageddata[i].col_DestroyedCollider != null)
                {
                    damageddata[i].col_DestroyedCollider.enabled = false;
                }
            }
        }
		#endregion
		else
		{
			#region 파괴시 아이템 드롭
			// Breaking needs the Idle state as well as a count at or below zero. Dead only
			// schedules DeadOperation, so the state stays Idle until f_DestroyTime passes, and in
			// the meantime the count check in Damaged keeps further hits out.
			if (n_CurrentHPCount <= 0 && e_state == ObjectState.Idle)
			{
				Dead(f_DestroyTime);
				PlayAudio(sfx_Dead.str_FmodSFX_Loc);
				if (obj_Type == Obj_Type.Restore)
				{
					if (boomNTracking != null)
					{
						boomNTracking.OnParticle();
					}
				}
				DropItems();
				StatusIncrease();

				// An assigned CrushRockEffect replaces the generic CameraEffectManager break
				// effect.
				if (crushRockEffect == null)
				{
					CameraEffectManager.BrokeObject(obj_Type, transform.position);
				}
				else
				{
					crushRockEffect.OnBreakParticle(transform.position);
				}




			}
			#endregion
			#region 파괴시 변경
			// Matching is exact: with n_MaxHPCount 3 and stages at n_HP 2, 1 and 0, the first
			// one-count hit lowers the count to 2 and plays the n_HP 2 stage from its start.
			for (int i = 0; i < damageddata.Length; i++)
			{
				if (damageddata[i].n_HP == n_CurrentHPCount)
				{
					if (damageddata[i].str_anim != null)
					{
						_Anim.Play(damageddata[i].str_anim, -1, 0);
					}
					if (damageddata[i].col_DestroyedCollider != null)
					{
						damageddata[i].col_DestroyedCollider.enabled = false;
					}
				}
			}
			#endregion
		}
	}
	/// <summary>
	/// Leaves the count alone once it reaches zero or the object is Destroyed; DamagedEffect runs
	/// after either branch.
	/// </summary>
	public void Damaged(int n_Damage, AttackSpeacialObj e_Attacktype, int _WeaponNo)
	{
		//이 오브젝트는 파괴될 수 있는 오브젝트입니다.
		if (b_isBreakAble)
        {
			if(n_CurrentHPCount > 0 && e_state != ObjectState.Destroyed)
            {
				#region 카운트
				// 기본 피해치-들이 약오브젝트인지 비교(?)
				// 강한 오브젝트
				if (n_Damage < n_DamagedbyPowerfulAttack && n_DamagedbyPowerfulAttack > 0)
				{
					// Here the damage is below a positive n_DamagedbyPowerfulAttack, and the hit
					// removes n_MaxHPCount at once: with a threshold of 3, damage 2 clears a full
					// count of 3. Unless the object accepts e_AnyAttack, both the weapon number
					// and the attack type must match.
					if(e_ObjectAttackableType != AttackSpeacialObj.e_AnyAttack)
                    {
						if(n_SpeacialObjNo == _WeaponNo && e_ObjectAttackableType == e_Attacktype)
                        {
							if (b_UseDamagedByPlayerPos)
							{
								// With b_UseDamagedByPlayerPos set, a hit from the other side is
								// ignored.
								if (b_PlayerisOnLR == CustomMath.AisBiggerThanB(PlayerBase.Instance.transform.position.x, transform.position.x))
								{
									DamageCalc(n_MaxHPCount);
								}
							}
							else 
							{
								DamageCalc(n_MaxHPCount);
							}							
						}
                    }
					else
                    {
						if (b_UseDamagedByPlayerPos)
						{
							if (b_PlayerisOnLR == CustomMath.AisBiggerThanB(PlayerBase.Instance.transform.position.x, transform.position.x))
							{
								DamageCalc(n_MaxHPCount);
							}
						}
						else
						{
							DamageCalc(n_MaxHPCount);
						}
					}
				}
				else
				{
					// Damage at or above the threshold, or any damage when the threshold is 0 or
					// less, removes one count.
					if (e_ObjectAttackableType != AttackSpeacialObj.e_AnyAttack)
					{
						if (n_SpeacialObjNo == _WeaponNo && e_ObjectAttackableType == e_Attacktype)
						{
							if (b_UseDamagedByPlayerPos)
							{
								if (b_PlayerisOnLR == CustomMath.AisBiggerThanB(PlayerBase.Instance.transform.position.x, transform.position.x))
								{
									DamageCalc(1);
								}
							}
							else
							{
								DamageCalc(1);
							}
						}
					}
					else
					{
						if (b_UseDamagedByPlayerPos)
						{
							if (b_PlayerisOnLR == CustomMath.AisBiggerThanB(PlayerBase.Instance.transform.position.x, transform.position.x))
							{
								DamageCalc(1);
							}
						}
						else
						{
							DamageCalc(1);
						}
					}
				}
				#endregion

				// These sounds play whether or not a DamageCalc call above went through.
				// Position-checked objects play the sfx_Blocked entry of every stage when that
				// array is non-empty; other objects play the sfx_Damaged entry of each stage that
				// matches the new count.
				if (b_UseDamagedByPlayerPos)
				{
					for (int i = 0; i < damageddata.Length; i++)
					{
						if (sfx_Blocked.Length > 0)
						{
							PlayAudio(sfx_Blocked[damageddata[i].n_DamagedSfx].str_FmodSFX_Loc);
						}
					}
				}
				else
				{
					for (int i = 0; i < damageddata.Length; i++)
					{
						if (n_CurrentHPCount == damageddata[i].n_HP)
						{
							PlayAudio(sfx_Damaged[damageddata[i].n_DamagedSfx].str_FmodSFX_Loc);
						}
					}
				}
			}
		}
		//이 오브젝트는 파괴될 수 없는 오브젝트입니다.
		//Switch만 작동
		else
        {
			// Non-breakable objects react only in the Switch state, and not during the BlockSwitch
			// window that moving a platform starts.
			if (e_state == ObjectState.Switch)
            {
				if (!b_isSwitchBlocked)
                {
					b_isSwitchOn = !b_isSwitchOn;
					// The saved value is keyed by MySpawnID.
					if (b_UseSwitchSave)
					{
						if (b_isSwitchOn)
						{
							SceneItemManager.Instance.SetSwitchTrue(MySpawnID);
						}
						else
						{
							SceneItemManager.Instance.SetSwitchFalse(MySpawnID);
						}
					}
					SwitchOperation();
				}
            }
        }
		DamagedEffect();
	}
	/// <summary>
	/// Subtracts and immediately re-evaluates the stages; the count is not clamped, so it can go
	/// below zero.
	/// </summary>
	private void DamageCalc(int _Damage)
	{
		n_CurrentHPCount -= _Damage;
		DamagedOperation();
	}
	public void DamagedEffect()
	{
	}

	/// <summary>
	/// Invoke calls by method name, so renaming DeadOperation breaks the call without a compile
	/// error.
	/// </summary>
	public void Dead(float _Destroytime)
	{
		Invoke("DeadOperation", _Destroytime);
	}
	/// <summary>
	/// Final break step: hides the object or shows its last stage, records MySpawnID with
	/// ObjectManager unless b_DontSaveDestroyed is set, and only then marks the object Destroyed.
	/// </summary>
	void DeadOperation()
    {
		if (b_isDesappearable)
        {
			//이 게임오브젝트 영원히 꺼버림
			gameObject.SetActive(false);
        }
		else
        {
			_Anim.Play(damageddata[damageddata.Length - 1].str_anim, -1, 0);
			for (int i = 0; i < damageddata.Length; i++)
			{
				if (damageddata[i].col_DestroyedCollider != null)
				{
					damageddata[i].col_DestroyedCollider.enabled = false;
				}
			}

		}
		if(!b_DontSaveDestroyed)
        { 
			ObjectManager.Instance.AddDestroyObject(MySpawnID);
		}
		e_state = ObjectState.Destroyed;
	}

	/// <summary>
	/// Does nothing outside the Switch state. Each enabled b_UseSwitch option is applied in turn,
	/// so several can act on the same SwitchItems.
	/// </summary>
	void SwitchOperation()
    {
		if (e_state == ObjectState.Switch)
		{
			// 스위치가 켜지면 
			if (b_isSwitchOn)
			{
				_Anim.Play(Str_SwitchOn);
				PlayAudio(SFX_SwitchOn);
			}
			// 스위치가 꺼지면
			else
			{
				_Anim.Play(Str_SwitchOff);
				PlayAudio(SFX_SwitchOff);
			}
			//스위치 작동
			if (b_UseSwitchActive)
			{
				//스위치가 켜지면 
				if (b_isSwitchOn)
                {
					for (int i = 0; i < SwitchItems.Length; i++)
					{
						SwitchItems[i].SetActive(true);
					}
                }
				//스위치가 꺼지면
				else
                {
					for (int i = 0; i < SwitchItems.Length; i++)
					{
						SwitchItems[i].SetActive(false);
					}
				}
			}
			//스위치 변경
			if(b_UseSwitchChange)
            {
				//스위치가 켜지면 
				if (b_isSwitchOn)
				{
					for (int i = 0; i < SwitchItems.Length; i++)
					{
						// Items without an Animator are skipped.
						if (SwitchItems[i].GetComponent<Animator>())
						{
							SwitchItems[i].GetComponent<Animator>().Play(Str_SwitchItemOn);
						}
					}
				}
				//스위치가 꺼지면
				else
				{
					for (int i = 0; i < SwitchItems.Length; i++)
					{
						if (SwitchItems[i].GetComponent<Animator>())
						{
							SwitchItems[i].GetComponent<Animator>().Play(Str_SwitchItemOff);
						}
					}
				}
			}
			//스위치 무빙 플랫폼
			if (b_UseSwitchMovePlatform)
            {
				if (b_isSwitchOn)
				{
					for (int i = 0; i < SwitchItems.Length; i++)
					{
						if (SwitchItems[i].GetComponent<Platform_Moving>())
						{
							// Each platform is stopped, given a target and restarted, and
							// BlockSwitch keeps the switch from toggling again for 1.1 times the
							// platform's f_MoveTime.
							SwitchItems[i].GetComponent<Platform_Moving>().StopMove();
							BlockSwitch(SwitchItems[i].GetComponent<Platform_Moving>().f_MoveTime);
							if (n_SetMovePlatformTarget_Positive >= 0)
							{
								SwitchItems[i].GetComponent<Platform_Moving>().b_isSwitchOn = true;
								SwitchItems[i].GetComponent<Platform_Moving>().n_SwitchMoveTo = n_SetMovePlatformTarget_Positive;
							}
							else
							{
								// When switching on, a negative target sends -1 and still sets the
								// platform's b_isSwitchOn to true.
								SwitchItems[i].GetComponent<Platform_Moving>().n_SwitchMoveTo = -1;
								SwitchItems[i].GetComponent<Platform_Moving>().b_isSwitchOn = true;
							}
							SwitchItems[i].GetComponent<Platform_Moving>().StopAndReMove();
						}
					}
				}
				else
				{
					for (int i = 0; i < SwitchItems.Length; i++)
					{
						if (SwitchItems[i].GetComponent<Platform_Moving>())
						{
							SwitchItems[i].GetComponent<Platform_Moving>().StopMove();
							BlockSwitch(SwitchItems[i].GetComponent<Platform_Moving>().f_MoveTime);
							if (n_SetMovePlatformTarget_Negative >= 0)
							{
								SwitchItems[i].GetComponent<Platform_Moving>().b_isSwitchOn = true;
								SwitchItems[i].GetComponent<Platform_Moving>().n_SwitchMoveTo = n_SetMovePlatformTarget_Negative;
							}
							else
							{
								// When switching off, a negative target sets the platform's
								// b_isSwitchOn to false instead.
								SwitchItems[i].GetComponent<Platform_Moving>().n_SwitchMoveTo = -1;
								SwitchItems[i].GetComponent<Platform_Moving>().b_isSwitchOn = false;
							}
							SwitchItems[i].GetComponent<Platform_Moving>().StopAndReMove();
						}
					}
				}
			}

		}
		
	}

	/// <summary>
	/// Public entry to SwitchOperation for callers outside this class.
	/// </summary>
	public void DoSwitchOperation()
    {
		SwitchOperation();
	}
	public void DropItems()
	{
		// 0 ~ 100
		float f_WinningNumber = UnityEngine.Random.Range(0, 100);

		// The int overload of Random.Range gives a roll from 0 to 99. An entry drops when
		// f_DropRate exceeds 100 minus that roll, so a rate of 30 needs a roll of 71 or more (29
		// of the 100 values), and a rate above 100 always drops.
		for (int i = 0; i < dropitem.Length; i++)
		{
			if(dropitem[i].f_DropRate > 100 - f_WinningNumber)
            {
				for(int j=0; j< dropitem[i].e_DropItem.Length; j++)
                {
					// Every item in the entry is taken from the pool, placed, and only then
					// activated.
					GameObject itemGet = ObjectPooler_DropItem.Instance.GetObject(dropitem[i].e_DropItem[j]);
					if (tr_DropItemPos.Length != 0 && tr_DropItemPos.Length >= i)
					{
						//DropItem 위치 있는 경우
						if (tr_DropItemPos.Length > 1)
						{
							// Integer Range excludes the maximum, so PosNumber is always a valid
							// index, and each item picks its own spot.
							int PosNumber = UnityEngine.Random.RandomRange(0, tr_DropItemPos.Length);
							itemGet.transform.position = tr_DropItemPos[PosNumber].position;
							itemGet.transform.rotation = tr_DropItemPos[PosNumber].rotation;
						}
						else if (tr_DropItemPos.Length == 1)
						{
							itemGet.transform.position = tr_DropItemPos[0].position;
							itemGet.transform.rotation = tr_DropItemPos[0].rotation;
						}
					}
					else
					{
						// Without drop positions the item appears on this object.
						itemGet.transform.position = gameObject.transform.position;
						itemGet.transform.rotation = gameObject.transform.rotation;
					}

					itemGet.SetActive(true);
				}			

			}
        }
	}
	/// <summary>
	/// Only index 0 of the increaser is applied, and only when increasedata has entries.
	/// </summary>
	public void StatusIncrease()
    {
        if (statusincreaser != null)
        {
			if (statusincreaser.increasedata.Length > 0)
            {
				statusincreaser.IncreaseStatus(0);
            }
        }
	}

	/// <summary>
	/// n_Audio is an index into sfx_ForAnim.
	/// </summary>
	public void PlayAudioForAnim(int n_Audio)
	{
		PlayAudio(sfx_ForAnim[n_Audio].str_FmodSFX_Loc);
	}
	/// <summary>
	/// Sounds play only once FadeCanvas reports b_StartOperation, and null or empty event paths are
	/// skipped; the one-shot plays at this object's position.
	/// </summary>
	public void PlayAudio(string str_SFXtoPlayLoc)
	{
		if (FadeCanvas.Instance.b_StartOperation)
		{
			if (str_SFXtoPlayLoc != null && str_SFXtoPlayLoc != string.Empty)
			{
				FMODUnity.RuntimeManager.PlayOneShot(str_SFXtoPlayLoc, transform.position);
			}
		}
	}
	/// <summary>
	/// Same gate, but the one-shot plays at _pos.
	/// </summary>
	public void PlayAudio(Vector2 _pos,string str_SFXtoPlayLoc)
	{
		if (FadeCanvas.Instance.b_StartOperation)
		{
			if (str_SFXtoPlayLoc != null && str_SFXtoPlayLoc != string.Empty)
			{
				FMODUnity.RuntimeManager.PlayOneShot(str_SFXtoPlayLoc, _pos);
			}
		}
	}

	//OneShot이 아닌 경우에는 게임 오브젝트 켜고 / 플레이 종료시 꺼주기
	public void PlayAudio_NotOneShot(GameObject effector)
	{
		if (FadeCanvas.Instance.b_StartOperation)
		{
			if (effector)
			{
				effector.SetActive(true);
			}
		}
	}
	/// <summary>
	/// Unlike PlayAudio_NotOneShot, this is not gated by the fade flag.
	/// </summary>
	public void StopAudio_NotOneShot(GameObject effector)
	{
		if (effector)
		{
			effector.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// _ShakeNo indexes ShakeData.
	/// </summary>
	public void CamShake(int _ShakeNo)
	{
		CameraEffectManager.BaseShakeEffect(ShakeData[_ShakeNo], true);
	}

	/// <summary>
	/// Sets the block flag and queues UnBlockSwitch, so f_Time 2 keeps the switch blocked for 2.2
	/// seconds. Several calls queue several UnBlockSwitch calls, and the first one to fire clears
	/// the flag.
	/// </summary>
	public void BlockSwitch(float f_Time)
    {
		b_isSwitchBlocked = true;
		Invoke("UnBlockSwitch", f_Time * 1.1f);
    }
	public void UnBlockSwitch()
	{
		b_isSwitchBlocked = false;
	}


}
