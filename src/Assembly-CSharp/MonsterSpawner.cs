/*
 * After being enabled, this waits half a second, reads chapter and stage numbers from the loaded
 * scene name, then fills each configured spawn point with a monster taken from the scene pooler on
 * the same GameObject. Each serialized SpawnerData entry pairs one monster prefab with an array of
 * spawn positions. Each position's SpawnedMonster field remembers the instance placed there. A
 * point gets a pooled monster when it has none, or when its remembered monster's GameObject is
 * inactive. b_SpawnFinished turns true once a pass completes.
 */
using UnityEngine;

/// <summary>
/// ObjectPool + Spawner 조합이므로 ObjectPooler_Scene이 있어야 합니다.
/// </summary>
public class MonsterSpawner : Singleton<MonsterSpawner>
{
    /// <summary>
    /// Cached lazily by _Pooler. GetComponent means the pooler must sit on this same GameObject.
    /// </summary>
    private ObjectPooler_Scene mPooler;
    public ObjectPooler_Scene _Pooler
    {
        get
        {
            // Unity's overloaded null check also treats a destroyed component as null, so the
            // lookup repeats in that case.
            if (mPooler == null)
            {
                mPooler = GetComponent<ObjectPooler_Scene>();
            }
            return mPooler;
        }
    }
    /// <summary>
    /// Pass-through to the FadeCanvas singleton instance.
    /// </summary>
    public FadeCanvas _fadecanvas { get { return FadeCanvas.Instance; } }
    public enum E_ReSpawnType
    {
        AfterSaved, Always
    }
    [System.Serializable]
    public struct SpawnPosData
    {
        public Transform Tr_SpawnPos;   //생성되거나 활성화 되는 위치
        public bool b_CanSpawn;         //생성되거나 활성화 가능 여부
        public E_ReSpawnType e_ReSpawnType; //게임 내 특정 구역 기준으로 재생성 or 활성화/비활성화 가능 여부
        public MonsterBase SpawnedMonster;  //생성되서 유지되고 있는 몬스터
    }
    [System.Serializable]
    public struct SpawnerData
    {
        public GameObject MonsterToSpawn; //여러군데 생성되는 몬스터
        public SpawnPosData[] SpawnPosData;
        /// <summary>
        /// SpawnByTag and str_Tag are indexed with the spawn-position index, so when SpawnByTag is
        /// non-empty both need at least as many elements as SpawnPosData.
        /// </summary>
        public bool[] SpawnByTag;
        public string[] str_Tag;
        public bool takeLightMask;        //몬스터가 불 켜는지 확인하는 용도

    }
    public SpawnerData[] spawndata;
    public bool b_SpawnFinished;

    /// <summary>
    /// Stays -1 when the scene name has no matching chapter or stage marker.
    /// </summary>
    public int n_Chapter=-1;
    public int n_Stage=-1;
    // Update is called once per frame
    void Update()
    {
    }
    private void OnEnable()
    {
        // Invoke looks the method up by its name string, so renaming SpawnOperation would silently
        // stop this call.
        Invoke("SpawnOperation", 0.5f);
    }
    public void SpawnOperation()
    {
        // Takes the first single digit 0 to 9 where "Ch" plus that digit appears in the scene
        // name. For example, "Ch3_12" gives 3.
        for (int chNo = 0; chNo < 10; chNo++)
        {
            if (Application.loadedLevelName.Contains("Ch" + chNo))
            {
                n_Chapter = chNo;
                break;
            }
            else
                n_Chapter = -1;
        }
        // Counts down from 29 so two-digit stages win over their one-digit prefixes. For "Ch3_12",
        // "_12" matches before "_1" is tried, giving 12.
        for (int stNo = 29; stNo >= 0; stNo--)
        {
            if (Application.loadedLevelName.Contains("_" + stNo))
            {
                n_Stage = stNo;
                break;
            }
            else
                n_Stage = -1;

        }

        PoolMonster();
        // Raised only after PoolMonster has returned.
        b_SpawnFinished = true;
    }
    void PoolMonster()
    {
        // Visits every spawner entry and each of its positions. Points with b_CanSpawn false are
        // left untouched.
        for (int i = 0; i < spawndata.Length; i++)
        {
            for (int j = 0; j < spawndata[i].SpawnPosData.Length; j++)
            {
                if (spawndata[i].SpawnPosData[j].b_CanSpawn)
                {
                    if (spawndata[i].SpawnPosData[j].SpawnedMonster == null)
                    {
                        GameObject tempMonster = _Pooler.GetObject(spawndata[i].MonsterToSpawn);
                        // MonsterBase may sit on the pooled object's root or on one of its
                        // children, so the root is checked first.
                        if (tempMonster.GetComponent<MonsterBase>())
                        {
                            spawndata[i].SpawnPosData[j].SpawnedMonster = tempMonster.GetComponent<MonsterBase>();
                        }
                        else if (tempMonster.GetComponentInChildren<MonsterBase>())
                        {
                            spawndata[i].SpawnPosData[j].SpawnedMonster = tempMonster.GetComponentInChildren<MonsterBase>();
                        }
                        else
                            Debug.LogError("몬스터가 업서");
                        // Packs both indices into one ID. Entry 2, position 7 gives 2007. IDs stay
                        // distinct while each entry has fewer than 1000 positions.
                        spawndata[i].SpawnPosData[j].SpawnedMonster.MySpawnID = i * 1000 + j;
                        tempMonster.transform.position = spawndata[i].SpawnPosData[j].Tr_SpawnPos.position;

                        // An optional MonsterSetTelPos on the spawn point hands its teleport
                        // targets to one attack step of this monster, chosen by its pattern and
                        // action numbers. The freshly allocated array is immediately replaced by
                        // the component's own array reference.
                        if (spawndata[i].SpawnPosData[j].Tr_SpawnPos.GetComponent<MonsterSetTelPos>())
                        {
                            MonsterSetTelPos tr = spawndata[i].SpawnPosData[j].Tr_SpawnPos.GetComponent<MonsterSetTelPos>();
                            spawndata[i].SpawnPosData[j].SpawnedMonster._Attacker.monsterattack[tr.n_AttackPatternNo].attackprocess[tr.n_AttackActionNo].Tr_SceneTeleportPos = new Transform[tr.TR_SceneTelPos.Length];
                            spawndata[i].SpawnPosData[j].SpawnedMonster._Attacker.monsterattack[tr.n_AttackPatternNo].attackprocess[tr.n_AttackActionNo].Tr_SceneTeleportPos = tr.TR_SceneTelPos;
                        }
                        tempMonster.transform.rotation = spawndata[i].SpawnPosData[j].Tr_SpawnPos.rotation;

                        // Assigning parent keeps the world pose just set, so the monster stays at
                        // the spawn point while becoming its child.
                        tempMonster.transform.parent = spawndata[i].SpawnPosData[j].Tr_SpawnPos;
                        // Tagging is opt-in per position. An empty SpawnByTag array skips it for
                        // the whole entry.
                        if (spawndata[i].SpawnByTag.Length > 0 && spawndata[i].SpawnByTag[j])
                        {
                            tempMonster.tag = spawndata[i].str_Tag[j];
                        }
                        // Activated last, after position, ID, teleport targets and tag are in
                        // place.
                        tempMonster.SetActive(true);
                    }
                    else
                    {
                        //이미 생성된 몬스터를 재활성화 시키기 위해 아래의 조건문으로 들어와 작동됌
                        GameObject tempMonster = _Pooler.GetObject(spawndata[i].MonsterToSpawn);
                        // active is the legacy self-active flag. Only an inactive remembered
                        // monster is replaced, by the pooled object fetched above, repeating the
                        // fresh-spawn steps without the teleport setup.
                        if (!spawndata[i].SpawnPosData[j].SpawnedMonster.gameObject.active)
                        {
                            if (tempMonster.GetComponent<MonsterBase>())
                            {
                                spawndata[i].SpawnPosData[j].SpawnedMonster = tempMonster.GetComponent<MonsterBase>();
                            }
                            else if (tempMonster.GetComponentInChildren<MonsterBase>())
                            {
                                spawndata[i].SpawnPosData[j].SpawnedMonster = tempMonster.GetComponentInChildren<MonsterBase>();
                            }
                            else
                                Debug.LogError("몬스터가 업서");
                            spawndata[i].SpawnPosData[j].SpawnedMonster.MySpawnID = i * 1000 + j;
                            tempMonster.transform.position = spawndata[i].SpawnPosData[j].Tr_SpawnPos.position;
                            tempMonster.transform.rotation = spawndata[i].SpawnPosData[j].Tr_SpawnPos.rotation;

                            tempMonster.transform.parent = spawndata[i].SpawnPosData[j].Tr_SpawnPos;
                            if (spawndata[i].SpawnByTag.Length > 0 && spawndata[i].SpawnByTag[j])
                            {
                                tempMonster.tag = spawndata[i].str_Tag[j];
                            }
                            tempMonster.SetActive(true);
                        }
                        else //재활성화 할 필요 없이 존재하고 있다면 넘어감
                        {
                        }
                    }
                }

            }
        }
    }
    public void SetCanSpawnTrue(int spawnID)
    {
    }
    public void SetCanSpawnFalse(int spawnID)
    {
    }
}
