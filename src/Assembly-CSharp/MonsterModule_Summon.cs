/*
 * Counts the monsters currently summoned and, after every change, compares that count with a
 * threshold to enable or disable chosen actions on the MonsterBase of SummonMonster. Start runs
 * the check once so the flags match the starting count before any add or reduce call.
 */
using UnityEngine;

public class MonsterModule_Summon : MonoBehaviour
{
	public void Start()
	{
		this.CheckCurrentSummoned();
	}

	public void AddMyMonster(int i)
	{
		this.n_CurrentSummonedMonster += i;
		this.CheckCurrentSummoned();
	}

	public void ReduceMyMonster(int i)
	{
		this.n_CurrentSummonedMonster -= i;
		this.CheckCurrentSummoned();
	}

	/// <summary>
	/// Example with LessThan and threshold 3: two summoned enables the actions, three disables
	/// them. None leaves the flags as they are.
	/// </summary>
	private void CheckCurrentSummoned()
	{
		switch (this.e_whenSummon)
		{
		case MonsterModule_Summon.e_WhenSummonMonster.None:
			break;
		case MonsterModule_Summon.e_WhenSummonMonster.LessThan:
			if (this.n_WhenSummonMonster > this.n_CurrentSummonedMonster)
			{
				this.SetFinderActive(true);
				return;
			}
			this.SetFinderActive(false);
			return;
		case MonsterModule_Summon.e_WhenSummonMonster.Equal:
			if (this.n_WhenSummonMonster == this.n_CurrentSummonedMonster)
			{
				this.SetFinderActive(true);
				return;
			}
			this.SetFinderActive(false);
			return;
		case MonsterModule_Summon.e_WhenSummonMonster.MoreThan:
			if (this.n_WhenSummonMonster < this.n_CurrentSummonedMonster)
			{
				this.SetFinderActive(true);
				return;
			}
			this.SetFinderActive(false);
			break;
		default:
			return;
		}
	}

	/// <summary>
	/// For each index in ActionToEnable, writes the flag only on actions marked
	/// b_UseEnablebySummon; unmarked actions are left alone and an error is logged.
	/// </summary>
	private void SetFinderActive(bool _TF)
	{
		for (int i = 0; i < this.ActionToEnable.Length; i++)
		{
			if (this.SummonMonster.GetComponent<MonsterBase>().actiondata[this.ActionToEnable[i]].b_UseEnablebySummon)
			{
				this.SummonMonster.GetComponent<MonsterBase>().actiondata[this.ActionToEnable[i]].b_isEnabledbySummon = _TF;
			}
			else
			{
				Debug.LogError("Action에서 소환으로 액션 켜고 끄기 체크한다고 설정 (b_UseEnablebySummon)");
			}
		}
	}

	[Header("소환몬스터용 모듈")]
	public GameObject SummonMonster;

	public int n_WhenSummonMonster;

	/// <summary>
	/// Kept in step by AddMyMonster and ReduceMyMonster; the count is not clamped, so reducing past
	/// zero makes it negative.
	/// </summary>
	public int n_CurrentSummonedMonster;

	/// <summary>
	/// Indices into the actiondata array of SummonMonster's MonsterBase, each expected to be in
	/// range.
	/// </summary>
	public int[] ActionToEnable;

	public MonsterModule_Summon.e_WhenSummonMonster e_whenSummon;

	public enum e_WhenSummonMonster
	{
		None,
		LessThan,
		Equal,
		MoreThan
	}
}
