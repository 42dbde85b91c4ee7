/*
 * Turns a monster's PlayerBlocker objects off while a collider tagged MainGroundChecker stays in
 * this trigger, and back on once it leaves.
 */
using FMODUnity;
using UnityEngine;

public class MonsterBlocker_HeadChecker : MonoBehaviour
{
	/// <summary>
	/// Sets each object in the mover's PlayerBlocker array to the given state; an empty array
	/// changes nothing.
	/// </summary>
	private void SetBlocker(bool _TF)
	{
		if (this.mymonster._Mover.PlayerBlocker.Length > 0)
		{
			for (int i = 0; i < this.mymonster._Mover.PlayerBlocker.Length; i++)
			{
				this.mymonster._Mover.PlayerBlocker[i].SetActive(_TF);
			}
		}
	}

	private void OnTriggerStay2D(Collider2D collision)
	{
		if (collision.CompareTag("MainGroundChecker"))
		{
			this.col = collision;
			// The flag limits the switch to the first stay callback instead of every physics step.
			if (!this.b_isPlayerOn)
			{
				this.b_isPlayerOn = true;
				this.SetBlocker(false);
			}
		}
	}

	private void OnTriggerExit2D(Collider2D collision)
	{
		// Exit acts only after a matching stay, so the blockers are re-enabled once per contact.
		if (collision.CompareTag("MainGroundChecker") && this.b_isPlayerOn)
		{
			this.b_isPlayerOn = false;
			this.col = null;
			this.SetBlocker(true);
		}
	}

	public bool b_isPlayerOn;

	public MonsterBase mymonster;

	public Collider2D col;

	private string strname_Bot = "PhysicsCollider_Bot";

	private string strname_Box = "PhysicsCollider_Box";

	private string strname_Cap = "PhysicsCollider_Cap";
}
