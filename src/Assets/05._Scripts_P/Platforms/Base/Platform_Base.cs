/*
 * Drives one platform from trigger contacts and the player's state. OnTriggerStay2D and
 * OnTriggerExit2D track whether the player's main GroundChecker and a movable object are on it,
 * and FixedUpdate then applies damage over time and rail pushes, and stops or pushes the object.
 * For CanDownJump platforms, FixedUpdate also flips the layer and tag between the solid pair
 * (Platform, Platformer_NonPass) and the pass-through pair (Platform_PlayerPass, Platformer_Pass)
 * by comparing the player's foot height with FootCheck. BlockChangeLayer holds the layer for 0.25
 * seconds after a change to solid.
 */
using UnityEngine;
using FMODUnity;
using static Object_Base;

public class Platform_Base : MonoBehaviour
{
	public E_PlatformType PlaformType;
	public E_PlatformMaterial PlatformMaterial;
	//Falling값을 위해.
	public BoxCollider2D boxcol;
	public bool b_isSizeByBoxCol;
	public bool b_isMoveShake;

	public float f_DownMoveTime;

	/// <summary>
	/// Set only by the main GroundChecker in OnTriggerStay2D, and cleared when it exits.
	/// </summary>
	public bool b_isPlayerOn;                //밟음 판정 => FallWhenUpper
	public bool b_FallWhenUpper;             //해당 블럭 위에서 떨어졌는지 체크 (점프통과블럭)
	public bool b_JumpWhenDowner;            //해당 블럭 아래에서 점프했는지 체크(점프통과블럭)

	[Header("데미지를 주는 플랫폼 전용")]
	[Tooltip("데미지를 주는 플랫폼 (넉백없음)")]
	public bool b_UseDamage;
	[Tooltip("데미지")]
	public int n_Damage;
	[Tooltip("간격")]
	public float f_DOTDelay;
	/// <summary>
	/// Time since the last damage tick; it grows only while the player stands on a damaging
	/// platform.
	/// </summary>
	float f_DOTTimer;

	public bool b_isMovePlatformOn;

	[Header("레일 플랫폼 전용")]
	[Tooltip("속도")]
	public float f_RailSpeed;

	[Header("레일 플랫폼 (좌우) 전용")]
	public bool b_UseRail;
	[Tooltip("방향 (true 오른쪽/ false 왼쪽")]
	public bool b_isMoveRight;

	[Header("레일 플랫폼 (상하)전용")]
	public bool b_UseUpDownRail;
	[Tooltip("방향 (true 위 / false 아래)")]
	public bool b_isMoveUp;

	/// <summary>
	/// The movable object currently on the platform; FixedUpdate reads its Rigidbody2D every
	/// physics step while b_isMovePlatformOn is true.
	/// </summary>
	public Collider2D objcol;
	/// <summary>
	/// While true, FixedUpdate's last branch and ChangeLayer_PlatformPass leave the platform solid.
	/// </summary>
	public bool blockChangeLayer;

	/// <summary>
	/// FootCheck is computed only when a BoxCollider2D is assigned, because the fallback formula
	/// reads boxcol.
	/// </summary>
	private void Awake()
	{
		if (boxcol != null)
		{
			Check_FootPos();
		}
	}

	//Check
	void OnTriggerStay2D(Collider2D collision)
	{
		if (LayerController.IsSameLayer(collision.gameObject, "GroundChecker"))
		{
			if (collision.gameObject.GetComponent<GroundChecker>().b_isMainChecker)
			{
				b_isPlayerOn = true;
			}
		}
		//※ Object Layer가 무서운 녀석임.
		if (LayerController.IsSameLayer(collision.gameObject, "Object") && collision.gameObject.GetComponent<Object_Moveable>())
		{
			// Any Object-layer collider with Object_Moveable becomes the tracked object; any other
			// collider clears it only if it is the one stored.
			b_isMovePlatformOn = true;
			objcol = collision;
		}
		else if (collision == objcol)
		{
			b_isMovePlatformOn = false;
			objcol = null;
		}

	}
	void OnTriggerExit2D(Collider2D collision)
	{
		if (LayerController.IsSameLayer(collision.gameObject, "GroundChecker"))
		{
			if (collision.gameObject.GetComponent<GroundChecker>().b_isMainChecker)
			{
				// Leaving a rail platform resets the player's rail movement and speed and the
				// attacker's rail values.
				if (b_isPlayerOn && b_UseRail)
				{
					PlayerBase.Instance._Mover.EndRailMove();
					PlayerBase.Instance._Mover.EndRailWallMove();
					PlayerBase.Instance._Mover.ResetSpeed();
					PlayerBase.Instance._Attacker.n_isOnRailforAttackMove = 0;
					PlayerBase.Instance._Attacker.f_RailMoveforAttackMove = 0;
				}
				b_isPlayerOn = false;
			}
		}
		//※ Object Layer가 무서운 녀석임.
		if (LayerController.IsSameLayer(collision.gameObject, "Object") && collision.gameObject.GetComponent<Object_Moveable>())
		{
			// Both branches clear the tracked object, so any collider leaving the trigger drops
			// it.
			b_isMovePlatformOn = false;
			objcol = null;
		}
		else
		{
			b_isMovePlatformOn = false;
			objcol = null;
		}
	}
	private void FixedUpdate()
	{
		if (b_isPlayerOn)
		{
			if (b_UseDamage)
			{
				// The damage is skipped while b_SpePoisonWaterSwim is set.
				if (!PlayerBase.Instance._Status.b_SpePoisonWaterSwim)
					DamagedOnPlatform();
			}
			if (b_UseRail)
			{
				ChangeSpeedOnRailPlatform();
			}
		}
		// A moving platform recomputes FootCheck every step because its position changes.
		if (movingplatform != null)
        {
			if (boxcol != null)
			{
				Check_FootPos();
			}
		}
		
		if (b_isMovePlatformOn)
        {
			if (b_UseRail)
			{
				ChangeSpeedOnRailPlatform_Obj();
			}
			else
            {
				// On a non-rail platform the object's velocity is zeroed every physics step.
				objcol.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			}
        }
		if (boxcol != null)
		{
			Debug.DrawLine(new Vector2(PlayerBase.Instance.transform.position.x, PlayerBase.Instance._Mover.FootPos.transform.position.y),
					new Vector3(transform.position.x, transform.position.y + boxcol.size.y * 0.5f + boxcol.offset.y));
		}
		if (boxcol != null)
		{
			// The top of the box is y + size.y*0.5 + offset.y, which is 2.5 at y 2, size.y 1 and
			// offset 0; a fall that started above it sets b_FallWhenUpper.
			if (CustomMath.AisBiggerThanB(PlayerBase.Instance._Mover.f_FallStartPos, transform.position.y + boxcol.size.y * 0.5f + boxcol.offset.y))
			{
				b_FallWhenUpper = true;
			}
			else
			{
				b_FallWhenUpper = false;
			}
			// This bound subtracts the full size.y, which gives 1 at y 2, size.y 1 and offset 0; a
			// jump that started above it clears b_JumpWhenDowner.
			if (CustomMath.AisBiggerThanB(PlayerBase.Instance._Mover.f_JumpStartPos, transform.position.y - boxcol.size.y - boxcol.offset.y))
			{
				b_JumpWhenDowner = false;
			}
			else
			{
				b_JumpWhenDowner = true;
			}
		}

		


		// Dashing leaves the layer as it is, and jumping or down-jumping clears the block first so
		// the platform turns passable at once. Feet above FootCheck make it solid; otherwise it
		// turns passable unless a recent change is still blocked.
		if (PlaformType == E_PlatformType.CanDownJump)
		{
			if (PlayerBase.Instance._Mover.b_isDashing)
			{
				return;
			}
			if (PlayerBase.Instance._Mover.b_isJumping)
			{
				if (blockChangeLayer)
				{
					UnBlockChangeLayer();
				}
				ChangeLayer_PlatformPass();
			}
			else if (PlayerBase.Instance._Mover.b_isDownJumping)
			{
				if (blockChangeLayer)
				{
					UnBlockChangeLayer();
				}
				ChangeLayer_PlatformPass();
			}
			else if (CustomMath.AisBiggerThanB(PlayerBase.Instance._Mover.FootPos.transform.position.y, FootCheck.y))
			{
				//체공시나 사다리 탈 때 이쪽으로옴, 기존 충돌 레이어로 가서 충돌 진행 해야함.
				ChangeLayer_Platform_Landed();
			}
			else
			{
				if (!blockChangeLayer)
					ChangeLayer_PlatformPass();
			}
		}
	}

	public void DamagedOnPlatform()
	{
		// Called from FixedUpdate, so deltaTime is the fixed step. With f_DOTDelay 0.5, damage
		// lands on the first step after 0.5 s have built up, and then the timer restarts from 0.
		f_DOTTimer += Time.deltaTime;
		if (f_DOTTimer > f_DOTDelay)
		{
			PlayerBase.Instance._Status.Damaged(n_Damage, (int)Damagedirection.common);
			f_DOTTimer = 0;
		}
	}



	public void ChangeSpeedOnRailPlatform()
	{
		// 1 : 나 레일위에올라와있음.
		PlayerBase.Instance._Attacker.n_isOnRailforAttackMove = 1;
		PlayerBase.Instance._Attacker.f_RailMoveforAttackMove = f_RailSpeed;
		// An idle player is carried along the rail; a moving player gains f_RailSpeed when facing
		// the rail's direction and loses it otherwise.
		if (PlayerBase.Instance._Mover.b_isIdle)
		{
			if (b_isMoveRight)
			{
				PlayerBase.Instance._Mover.RailMovePlayerRight(f_RailSpeed);
			}
			else
			{
				PlayerBase.Instance._Mover.RailMovePlayerLeft(f_RailSpeed);
			}
		}
		else
		{
			if (PlayerBase.Instance._Mover.b_isFacingRight == b_isMoveRight)
			{
				PlayerBase.Instance._Mover.AddSpeed(f_RailSpeed);
			}
			else
			{
				PlayerBase.Instance._Mover.AddSpeed(-f_RailSpeed);
			}
		}
	}
	public void ChangeSpeedOnRailPlatform_Obj()
	{
		// An object is left alone while the player carries one; otherwise it gets the rail speed
		// on x and keeps its y velocity.
		if (PlayerBase.Instance._Mover.b_isCarryingObject)
		{
			return;
		}
		else
        {
			if (b_isMoveRight)
			{
				objcol.GetComponent<Rigidbody2D>().velocity = new Vector2(f_RailSpeed, objcol.GetComponent<Rigidbody2D>().velocity.y);
			}
			else
			{
				objcol.GetComponent<Rigidbody2D>().velocity = new Vector2(-f_RailSpeed, objcol.GetComponent<Rigidbody2D>().velocity.y);
			}
		}
	}
	/// <summary>
	/// Queues UnBlockChangeLayer by name after 0.25 seconds; FixedUpdate can end the block earlier
	/// by calling UnBlockChangeLayer directly.
	/// </summary>
	public void BlockChangeLayer()
    {
		blockChangeLayer = true;
		Invoke("UnBlockChangeLayer", 0.25f);
    }

	public void UnBlockChangeLayer()
    {
		blockChangeLayer = false;
    }
	 
	/// <summary>
	/// Only a passable platform is made solid, and doing so starts the block.
	/// </summary>
	public void ChangeLayer_Platform_Falling()
	{
		//Platformer_Pass만 Character Only로 바뀌고 일반일 때는 바뀌지 않게.
		if (gameObject.CompareTag("Platformer_Pass"))
		{
			BlockChangeLayer();
			Debug.LogError("NonPass");
			LayerController.ChangeLayer(gameObject, "Platform");
			StringTagManager.ChangeTag(gameObject, "Platformer_NonPass");
		}
	}
	//착지시 부분 처리
	void ChangeLayer_Platform_Landed()
	{
		// Layer and tag are changed separately, each only when not already solid, and each change
		// calls BlockChangeLayer; a player inside the trigger stops falling.
		if (gameObject.CompareTag("Platformer_Pass"))
		{
			if (gameObject.layer != LayerMask.NameToLayer("Platform"))
			{
				BlockChangeLayer();
				Debug.LogError("NonPass");
				LayerController.ChangeLayer(gameObject, "Platform");
				if (b_isPlayerOn)
				{
					PlayerBase.Instance._Mover.StopFalling();
				}
			}
			if (!gameObject.CompareTag("Platformer_NonPass"))
			{
				BlockChangeLayer();
				StringTagManager.ChangeTag(gameObject, "Platformer_NonPass");
			}
			
			//땅에 착지한 경우.
			//트리거 범위안에 있는 경우
			if (b_isPlayerOn)
			{
				PlayerBase.Instance._Mover.StopFalling();
			}
		}
	}
	//체공시 부분 처리
	public void ChangeLayer_PlatformPass()
	{
		//점프시

		if (gameObject.CompareTag("Platformer_NonPass"))
		{
			// Runs only from the solid tag, and both the layer change and the tag change are
			// skipped while blocked.
			if (gameObject.layer != LayerMask.NameToLayer("Platform_PlayerPass"))
			{
				if (!blockChangeLayer)
				{
					Debug.LogError("Pass");
					LayerController.ChangeLayer(gameObject, "Platform_PlayerPass");
				}
			}
			if (!gameObject.CompareTag("Platformer_Pass"))
			{
				if (!blockChangeLayer)
				{
					StringTagManager.ChangeTag(gameObject, "Platformer_Pass");
				}
			}
		}
	}


	//소리 재생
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

	//OneShot이 아닌 경우에는 게임 오브젝트 켜고 / 플레이 종료시 꺼주기
	public void PlayAudio_NotOneShot(GameObject effector)
	{


		// Unlike PlayAudio, this is not gated by FadeCanvas.
		if (effector)
		{
			effector.SetActive(true);
		}
	}
	public void StopAudio_NotOneShot(GameObject effector)
	{
		if (effector)
		{
			effector.gameObject.SetActive(false);
		}
	}

	#region 일직선 이동 플랫폼 전용

	[Header("일직선 이동 플랫폼 전용")]
	public Platform_Moving movingplatform;
	public Transform FootChecker;

	/// <summary>
	/// The height the player's foot must exceed for a CanDownJump platform to turn solid.
	/// </summary>
	public Vector2 FootCheck;
	public void Check_FootPos()
	{
		// A moving platform uses its FootChecker position; without one it logs an error and falls
		// back to the formula below.
		if (movingplatform)
		{
			if (!FootChecker)
			{
				Debug.LogError(gameObject.name + "귀찮더라도 FootChecker 위치 지정");
			}
			else
			{
				FootCheck = FootChecker.position;
				return;
			}
		}
		// The top of the scaled box, e.g. at y 0, localScale.y 2, size.y 1 and offset.y 0.1 it is
		// 0 + 2*1*0.5 + 0.1 = 1.1; the offset is not scaled.
		FootCheck = new Vector3(transform.position.x, transform.position.y + (transform.localScale.y * boxcol.size.y * 0.5f + boxcol.offset.y));
	}
	#endregion
}
