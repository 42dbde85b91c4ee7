/*
 * Counts down a group of monsters and changes the saved event state once they are all gone. Update
 * performs one search, after the fade canvas starts operating, for objects with str_TargetsTag and
 * with SummonedMonster. The public CheckMonsterRemain marks destroyed, inactive or dead entries.
 * When every entry is marked, it either activates the next wave and searches again after that
 * wave's summon time, or, after two seconds, writes the configured event-monster flag and runs
 * every disabler with mode 1. When the search finds no monsters, the disablers run with mode 0 at
 * once.
 */
using System.Collections.Generic;
using UnityEngine;

public class Event_MonsterDead : Singleton<Event_MonsterDead>
{
    [Tooltip("Tag로 찾기. 몬스터의 Tag를 EventMonster나 Boss로 바꾼 후 찾기")]
    public string str_TargetsTag;
    public List<GameObject> Monster;
    public bool[] b_MonsterDead;
    public int n_AllDeadChecker;
    public bool b_MonsterAllDead;
    
    public Event_DisableObj[] Disabler;

    #region

    public bool b_UseMonsterWave;
    public int n_CurrentWaveCount;
    /// <summary>
    /// Waves are used in order from index 0; WaveSet turns wave mode off after the last one.
    /// </summary>
    public MonsterWave[] monsterwave;

    [System.Serializable]
    public struct MonsterWave
    {
        public int n_WaveCount;
        public GameObject[] monstersummonbullets;
        public float f_SummonedTime;
    }
    #endregion

    [Tooltip("몬스터가 다 죽으면 상태를 바꿀 이벤트 번호")]
    public int n_StaticEventMonsterActiveNo;
    [Tooltip("몬스터가 다 죽으면 바뀔 상태 (True : 이벤트 활성화, False : 이벤트 비활성화)")]
    public bool b_StaticEventMonsterActive;

    /// <summary>
    /// Set by FindMonster so that Update searches only once; later searches come from the Invoke in
    /// CheckMonsterRemain.
    /// </summary>
    private bool b_FindEnd;
    private bool b_CheckEnd;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Singleton<FadeCanvas>.Instance.b_StartOperation && !b_FindEnd)
        {
            FindMonster();
        }
    }

    public void FindMonster()
    {

        // The list and the b_MonsterDead array are built from the same two tag searches, so index
        // i refers to the same monster in both.
        List<GameObject> tempMonster = new List<GameObject>();

        for (int i = 0; i < GameObject.FindGameObjectsWithTag(str_TargetsTag).Length; i++)
        {
            tempMonster.Add(GameObject.FindGameObjectsWithTag(str_TargetsTag)[i]);
        }


        for (int i = 0; i < GameObject.FindGameObjectsWithTag("SummonedMonster").Length; i++)
        {
            tempMonster.Add(GameObject.FindGameObjectsWithTag("SummonedMonster")[i]);
        }

        b_MonsterDead = new bool[GameObject.FindGameObjectsWithTag(str_TargetsTag).Length + GameObject.FindGameObjectsWithTag("SummonedMonster").Length];
        for (int i = 0; i < b_MonsterDead.Length; i++)
        {
            b_MonsterDead[i] = false;
        }
        // The whole list is replaced, so marks from an earlier wave are discarded together with
        // the old array.
        Monster = tempMonster;
        b_FindEnd = true;
    }

    /// <summary>
    /// Activates the summon objects of the current wave and advances the counter. With two waves,
    /// the first clear runs wave 0, the second runs wave 1 and resets the counter to 0, and the
    /// third clear falls through to InvokeDisable.
    /// </summary>
    public void WaveSet()
    {
        for (int i=0; i<monsterwave[n_CurrentWaveCount].monstersummonbullets.Length; i++)
        {
            monsterwave[n_CurrentWaveCount].monstersummonbullets[i].SetActive(true);
        }

        n_CurrentWaveCount++;
        if (n_CurrentWaveCount >= monsterwave.Length)
        {
            b_UseMonsterWave = false;
            n_CurrentWaveCount = 0;
        }
    }

    public void CheckMonsterRemain()
    {
        for (int i=0; i<Monster.Count; i++)
        {
            // A destroyed object compares equal to null under Unity's equality, so it counts as
            // dead without its MonsterBase being read.
            if ((Monster[i] == null) || (Monster[i].gameObject.active == false) || (Monster[i].GetComponent<MonsterBase>().b_isDead))
            {
                b_MonsterDead[i] = true;
            }
        }

        n_AllDeadChecker = 0;
        for (int i=0; i< b_MonsterDead.Length; i++)
        {
            if(b_MonsterDead[i] == true)
            {
                n_AllDeadChecker++;
                // The count can reach the array length only at the last index, once every entry is
                // marked.
                if(n_AllDeadChecker >= b_MonsterDead.Length)
                {
                    b_MonsterAllDead = true;
                }
            }

            if (b_MonsterAllDead)
            {
                if (b_UseMonsterWave)
                {
                    // The summon delay is read before WaveSet advances the counter, so it belongs
                    // to the wave being summoned. The extra 0.1 seconds makes the new search run
                    // after that delay has elapsed.
                    Invoke("FindMonster", monsterwave[n_CurrentWaveCount].f_SummonedTime + 0.1f);
                    WaveSet();
                    
                    b_MonsterAllDead = false;
                }
                else
                {
                    Invoke("InvokeDisable", 2.0f);
                }

            }
        }

        // With no monsters found the area counts as cleared and the disablers run with mode 0
        // immediately.
        if(b_MonsterDead.Length < 1)
        {
            b_CheckEnd = true;
            for (int i = 0; i < Disabler.Length; i++)
            {
                Disabler[i].DisablerOperation(0);
            }
        }
        
    }

    void InvokeDisable()
    {
        // The flag is written before the disablers run, because their MonsterDead entries read
        // that flag.
        SetEventMonsterActive(n_StaticEventMonsterActiveNo, b_StaticEventMonsterActive);

        b_CheckEnd = true;
        for (int i = 0; i < Disabler.Length; i++)
        {
            Disabler[i].DisablerOperation(1);
        }
    }

    void SetEventMonsterActive(int n_EventNo, bool b_EventActive)
    {
        if(b_EventActive)
        {
            Singleton<StaticDataManager>.Instance.SD_MonsterTrue(n_EventNo);
        }
        else
        {
            Singleton<StaticDataManager>.Instance.SD_MonsterFalse(n_EventNo);
        }
    }

}
