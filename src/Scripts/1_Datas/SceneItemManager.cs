/*
 * Spawns inspector-defined scene items and restores switch states, with state persisted in
 * StaticDataManager.n_EventObjectActive and indexed by each entry's ItemID. Stored values are
 * compared against two formulas per ID: (13 + ID) * 11 and (57 + ID) * 11. On each enable,
 * SpawnOperation runs after a delay. It derives b_CanSpawn from the stored value, spawns or spawns
 * and then kills items, writes default codes for switches, and pushes the states to the switch
 * objects. Each spawned item receives a spawn ID of 1000 * itemIndex + posIndex. The SetCanSpawn
 * methods decode that ID and rewrite the stored code, and the SetSwitch methods do the same for
 * switches by switch index.
 */
using UnityEngine;

/// <summary>
/// A singleton, so other scripts reach this through Instance.
/// </summary>
public class SceneItemManager : Singleton<SceneItemManager>
{
    #region struct, enums
    //값에 -1000하면 해당 맵 인덱스에 있는 인덱스 나옴
    public enum E_ReSpawnType    //스테이지 시작/보스방가면 초기화 / 리스팟볼때마다 초기화 / 저장시 초기화 
    {
        /// <summary>
        /// In SetCanSpawnFalse, None and AfterSaved both store the blocked code, while Always
        /// stores nothing. An Always item is therefore spawnable again on the next SpawnOperation
        /// unless something else writes its slot.
        /// </summary>
        None = 0, Always, AfterSaved
    }

    [System.Serializable]
    public struct ItemPosData
    {
        public int ItemID;
        public Transform tr_itempos;
        public E_ReSpawnType e_Respawntype;
        public e_SceneItemState e_itemstate;
        /// <summary>
        /// Overwritten at the start of every SpawnOperation from the stored value, so inspector
        /// values do not last.
        /// </summary>
        public bool b_CanSpawn;     //StaticData에 저장되는 값
    }

    [System.Serializable]
    public struct SceneItemData
    {
        public GameObject items;
        public ItemPosData[] posdata;
    }

    [System.Serializable]
    public struct SwitchData
    {
        public int ItemID;
        public Object_Base obj_switch;
        public bool b_SavedSwitch;
    }

    public enum e_SceneItemState
    {
        /// <summary>
        /// Destroyed items are still spawned and then killed when blocked. BlockSpawn items are not
        /// spawned at all.
        /// </summary>
        Destroyed, BlockSpawn
    }
    #endregion

    public SceneItemData[] itemdata;
    public SwitchData[] switchdata;
    private Transform tmpTr;
    public int n_Chapter = -1, n_Stage = -1;

    public bool b_SpawnFinished = false;

    private void OnEnable()
    {
        // Each enable schedules another full spawn pass half a second later.
        Invoke("SpawnOperation", 0.5f);
    }
    public void SpawnOperation()
    {
        for (int i = 0; i < itemdata.Length; i++)
        {
            for (int j = 0; j < itemdata[i].posdata.Length; j++)    //아이템 오브젝트 포지션 배열
            {
                // Only the (13 + ID) * 11 code blocks spawning. For ItemID 4, only 187 blocks; 0
                // and every other value leave the item spawnable.
                if (StaticDataManager.Instance.n_EventObjectActive[itemdata[i].posdata[j].ItemID] == (13 + itemdata[i].posdata[j].ItemID) * 11)
                {
                    itemdata[i].posdata[j].b_CanSpawn = false;
                }
                else
                {
                    itemdata[i].posdata[j].b_CanSpawn = true;
                }
            }
        }

        for (int i = 0; i < itemdata.Length; i++)
        {
            for (int j = 0; j < itemdata[i].posdata.Length; j++)    //아이템 오브젝트 포지션 배열
            {
                if (itemdata[i].posdata[j].b_CanSpawn == true)      //스폰해야할때
                {
                    // Raises the marker by half the prefab's BoxCollider2D height, so an item
                    // centred on the marker has its bottom edge at the original marker height. The
                    // marker transform itself is moved.
                    itemdata[i].posdata[j].tr_itempos.position = new Vector3(itemdata[i].posdata[j].tr_itempos.position.x, itemdata[i].posdata[j].tr_itempos.position.y + (itemdata[i].items.GetComponent<BoxCollider2D>().size.y * 0.5f));
                    // worldPositionStays false keeps the prefab's local transform under the
                    // marker. The next line takes child 0, so the marker must have had no other
                    // children.
                    Instantiate(itemdata[i].items, itemdata[i].posdata[j].tr_itempos, false);
                    Object_Base tmpobject = itemdata[i].posdata[j].tr_itempos.GetChild(0).gameObject.transform.GetComponent<Object_Base>();
                    tmpobject.n_ItemNointhisScene = i;//아이템 배열번호 넘기기, 스폰배열번호 넘기기(인스펙터에서 설정해도 되긴하는데)
                    tmpobject.n_ItemPosinthisScene = j;
                    // For itemdata index 2 and position 5, the ID is 2005. The SetCanSpawn methods
                    // split it back, which needs fewer than 1000 positions per item.
                    tmpobject.MySpawnID = 1000 * i + j;
                    tmpobject.myParent = itemdata[i].posdata[j].tr_itempos.gameObject;
                    //오브젝트 풀러 객체 활성화 비활성화 할때 Onenable이 불리지 않아서                                                                               
                    itemdata[i].posdata[j].tr_itempos.GetChild(0).gameObject.SetActive(false);
                    itemdata[i].posdata[j].tr_itempos.GetChild(0).gameObject.SetActive(true);
                }
                else//스폰할필요없을때(어디 시차의 최초실행이 아니라 어디서 데이터를 불러옵니다가 불렸을때
                {
                    switch (itemdata[i].posdata[j].e_itemstate)
                    {
                        case e_SceneItemState.BlockSpawn:
                            //안나타나도 되는데 부숴진거면 이건 안필요함
                            break;

                        case e_SceneItemState.Destroyed:       //파괴돼서 저장되어 있는 상태
                            itemdata[i].posdata[j].tr_itempos.position = new Vector3(itemdata[i].posdata[j].tr_itempos.position.x, itemdata[i].posdata[j].tr_itempos.position.y + (itemdata[i].items.GetComponent<BoxCollider2D>().size.y * 0.5f));
                            Instantiate(itemdata[i].items, itemdata[i].posdata[j].tr_itempos, false);
                            Object_Base tmpobject = itemdata[i].posdata[j].tr_itempos.GetChild(0).gameObject.transform.GetComponent<Object_Base>();
                            tmpobject.n_ItemNointhisScene = i;//아이템 배열번호 넘기기, 스폰배열번호 넘기기(인스펙터에서 설정해도 되긴하는데)
                            tmpobject.n_ItemPosinthisScene = j;
                            tmpobject.MySpawnID = 1000 * i + j;
                            tmpobject.myParent = itemdata[i].posdata[j].tr_itempos.gameObject;

                            //오브젝트 풀러 객체 활성화 비활성화 할때 Onenable이 불리지 않아서                                                                               
                            itemdata[i].posdata[j].tr_itempos.GetChild(0).gameObject.SetActive(false);
                            itemdata[i].posdata[j].tr_itempos.GetChild(0).gameObject.SetActive(true);
                            // A breakable item saved as destroyed is spawned, set to Destroyed
                            // with 0 HP, and killed after 0.1 s. A non-breakable one stays
                            // spawned.
                            if (tmpobject.b_isBreakAble)
                            {
                                tmpobject.e_state = Object_Base.ObjectState.Destroyed;
                                tmpobject.n_CurrentHPCount = 0;
                                tmpobject.Dead(0.1f);
                            }
                            break;
                    }
                }
            }
        }

        if (switchdata != null && switchdata.Length > 0)
        {
            for (int i = 0; i < switchdata.Length; i++)
            {
                // Switch objects already exist in the scene. Their MySpawnID is the plain array
                // index, which SetSwitchTrue and SetSwitchFalse take back.
                Object_Base tmpobject = switchdata[i].obj_switch;
                tmpobject.n_ItemNointhisScene = i;//아이템 배열번호 넘기기, 스폰배열번호 넘기기(인스펙터에서 설정해도 되긴하는데)
                tmpobject.MySpawnID = i;

                // && binds tighter than ||. Any slot holding 0, or holding neither code for its
                // ID, is reset to the switch's default. For ItemID 2, the codes are 649 and 165.
                if (StaticDataManager.Instance.n_EventObjectActive[switchdata[i].ItemID] == 0 || StaticDataManager.Instance.n_EventObjectActive[switchdata[i].ItemID] != (57 + switchdata[i].ItemID) * 11 && StaticDataManager.Instance.n_EventObjectActive[switchdata[i].ItemID] != (13 + switchdata[i].ItemID) * 11)
                {
                    if (switchdata[i].obj_switch.b_SwitchDefaultTrue )//디폴트 기본 true
                    {
                        StaticDataManager.Instance.n_EventObjectActive[switchdata[i].ItemID] = (57 + switchdata[i].ItemID) * 11;
                    }
                    else//디폴트 기본 false
                    {
                        StaticDataManager.Instance.n_EventObjectActive[switchdata[i].ItemID] = (13 + switchdata[i].ItemID) * 11;
                    }
                }

                #region Data Save/Load
                if (StaticDataManager.Instance.n_EventObjectActive[switchdata[i].ItemID] == (57 + switchdata[i].ItemID) * 11) /*스위치 on*/   //스위치에 저장한 값이 (57+ID)x11 이면 스위치온상태로 저장되있다는 얘기
                {
                    switchdata[i].b_SavedSwitch = true;
                }
                else if (StaticDataManager.Instance.n_EventObjectActive[switchdata[i].ItemID] == (13 + switchdata[i].ItemID) * 11)     /*스위치 off*/
                {
                    switchdata[i].b_SavedSwitch = false;
                }
                else if (StaticDataManager.Instance.n_EventObjectActive[switchdata[i].ItemID] != 0)
                {
                    StaticDataManager.Instance.DataError();
                }
                #endregion

                // Copies the restored state onto the switch object and lets it apply that state
                // itself.
                switchdata[i].obj_switch.b_isSwitchOn = switchdata[i].b_SavedSwitch;
                switchdata[i].obj_switch.DoSwitchOperation();
            }
        }

    }

    /*이 아이템 스폰 가능하게 만들기, 하단에 스폰 불가능하게 하는 함수*/
    public void SetCanSpawnTrue(int spawnID)
    {
        // Splits the spawn ID: 2005 gives item index 2 and position 5.
        int chapter = spawnID / 1000;
        int pos = spawnID - chapter * 1000;
        itemdata[chapter].posdata[pos].b_CanSpawn = true;
        //이 함수가 호출됐다는건 저장되어 있을수도 있다는 뜻, 저장되어 있는상태가 있으니 다시 true로 바꿀 필요가 있음
        switch (itemdata[chapter].posdata[pos].e_itemstate)
        {
            case e_SceneItemState.Destroyed:       //이벤트 오브젝트상태를 파괴된 상태(최초의 상태)로
                // Storing (57 + ID) * 11 means the next SpawnOperation no longer sees the blocked
                // code, so the item spawns again.
                StaticDataManager.Instance.n_EventObjectActive[itemdata[chapter].posdata[pos].ItemID] = (57 + itemdata[chapter].posdata[pos].ItemID) * 11;
                break;
            case e_SceneItemState.BlockSpawn:      //이벤트 오브젝트상태를 안나오는 상태로
                /*이쪽은 switch에서 섯팅 될거라 여기선 필요없음*/
                break;
        }
            
    }
    /*이 아이템 스폰 금지*/   
    public void SetCanSpawnFalse(int spawnID)
    {        
        int chapter = spawnID / 1000;
        int pos = spawnID - chapter * 1000;
        // Only the in-memory flag changes for Always items. The stored code is written only for
        // None and AfterSaved.
        itemdata[chapter].posdata[pos].b_CanSpawn = false;          
        
        switch (itemdata[chapter].posdata[pos].e_Respawntype)      //만약 해당 오브젝트를 못나오게 했을때 데이터 처리해주기, 리스팟돌때마다 처리/보스가서 처리..같은거
        {
            case E_ReSpawnType.None:    //스테이지 시작/보스방가면 초기화
                StaticDataManager.Instance.n_EventObjectActive[itemdata[chapter].posdata[pos].ItemID] = (13 + itemdata[chapter].posdata[pos].ItemID) * 11;
                break;
            case E_ReSpawnType.Always:  //리스팟볼때마다 초기화 
                break;
            case E_ReSpawnType.AfterSaved:
                StaticDataManager.Instance.n_EventObjectActive[itemdata[chapter].posdata[pos].ItemID] = (13 + itemdata[chapter].posdata[pos].ItemID) * 11;
                break;
        }      

    }
    /*이 스위치 ON*/
    public void SetSwitchTrue(int _SwitchID)
    {
        // _SwitchID is the switchdata index that SpawnOperation gave the switch as MySpawnID. The
        // code stored is (57 + ItemID) * 11, which SpawnOperation restores as on.
        int ID = _SwitchID;

        switchdata[_SwitchID].b_SavedSwitch = true;
        StaticDataManager.Instance.n_EventObjectActive[switchdata[ID].ItemID] = (57 + switchdata[ID].ItemID) * 11;
    }
    /*이 스위치 OFF*/ 
    public void SetSwitchFalse(int _SwitchID)
    {
        int ID = _SwitchID;

        switchdata[_SwitchID].b_SavedSwitch = false;
        // Stores (13 + ItemID) * 11, which SpawnOperation restores as off.
        StaticDataManager.Instance.n_EventObjectActive[switchdata[ID].ItemID] = (13 + switchdata[ID].ItemID) * 11;
    }
}
