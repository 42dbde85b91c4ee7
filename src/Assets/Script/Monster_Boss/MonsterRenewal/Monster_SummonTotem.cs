/*
 * A summoner monster that counts its live summons and turns BlockedFinder on or off by comparing
 * that count with n_WhenSummonMonster under the chosen rule. Callers report changes through
 * AddMyMonster and ReduceMyMonster, and each call rechecks the rule immediately.
 */
using UnityEngine;

public class Monster_SummonTotem : MonsterBase
{
    [Header("소환토템 전용")]
    public GameObject SummonMonster;   // 소환될 몬스터

    /// <summary>
    /// The threshold for the count. For LessThan with 3, counts 0 to 2 enable the finder and counts
    /// of 3 or more disable it.
    /// </summary>
    public int n_WhenSummonMonster; // 조건
    public int n_CurrentSummonedMonster; // 현재 몬스터 숫자
    public GameObject BlockedFinder;

    public e_WhenSummonMonster e_whenSummon;


    public enum e_WhenSummonMonster
    {
        None,
        LessThan,
        Equal,
        MoreThan
    }

    private void Update()
    {
        // Forwards to MonsterBase's Update, which this method hides.
        base.Update();
    }

    public void AddMyMonster(int i)
    {
        n_CurrentSummonedMonster += i;
        CheckCurrentSummoned();
    }

    public void ReduceMyMonster(int i)
    {
        // No lower bound is applied, so reducing past zero leaves a negative count.
        n_CurrentSummonedMonster -= i;
        CheckCurrentSummoned();
    }

    private void CheckCurrentSummoned()
    {
        switch(e_whenSummon)
        {
            // With None, the count never changes BlockedFinder.
            case e_WhenSummonMonster.None:
                break;
            case e_WhenSummonMonster.LessThan:
                if (n_WhenSummonMonster > n_CurrentSummonedMonster)
                {
                    BlockedFinder.SetActive(true);
                }
                else
                {
                    BlockedFinder.SetActive(false);
                    // Whenever the finder is switched off, its b_isPlayerOn is also cleared, so
                    // the flag does not stay true while the object is inactive.
                    BlockedFinder.GetComponent<PlayerFinder>().b_isPlayerOn = false;
                }
                break;
            case e_WhenSummonMonster.Equal:
                if (n_WhenSummonMonster == n_CurrentSummonedMonster)
                {
                    BlockedFinder.SetActive(true);
                }
                else
                {
                    BlockedFinder.SetActive(false);
                    BlockedFinder.GetComponent<PlayerFinder>().b_isPlayerOn = false;
                }
                break;
            case e_WhenSummonMonster.MoreThan:
                if (n_WhenSummonMonster < n_CurrentSummonedMonster)
                {
                    BlockedFinder.SetActive(true);
                }
                else
                {
                    BlockedFinder.SetActive(false);
                    BlockedFinder.GetComponent<PlayerFinder>().b_isPlayerOn = false;
                }
                break;
        }
    }
}
