/*
 * Applies a configured bundle of player rewards when IncreaseStatus is called with an index into
 * increasedata. Each IncreaseData entry holds on/off flags plus the amounts and ID arrays that
 * those flags use. IncreaseStatus checks the flags in a fixed order and calls one helper per
 * effect. Each helper writes to the PlayerBase status singleton or to StaticDataManager's
 * playerstatusdata. After the effects, IncreaseStatus unblocks player type changes, can play a
 * sound, shows ability messages and refreshes StatusUI. Important-item and enchant counts are
 * clamped to their stored maximum instead of going past it.
 */
using UnityEngine;
using TMPro;

public class NPC_StatusIncreaser : MonoBehaviour
{
    /// <summary>
    /// One reward bundle: its bool flags choose which effects run, and the int fields and arrays
    /// below give the amounts and target IDs that those effects read.
    /// </summary>
    [System.Serializable]
    #region Increase Data

    // 증가 데이터를 오버 라이드하기 위한 데이타 파싱
    public struct IncreaseData
    {
        public bool b_isReUseable;

        public int n_StatusIncreaserID;

        //이미 사용했는지 여부
        public bool b_IsUsed;

        /// <summary>
        /// When true, IncreaseStatus skips its closing status sound effect; all other effects still
        /// run.
        /// </summary>
        public bool b_BlockAudio;

        //어떤 스탯을 증가할건지
        [Header("증가하는 스탯 종류")]
        public bool b_Restore_CurrentHP;
        public bool b_Max_CurrentHP;
        public bool b_Restore_CurrentMP;
        public bool b_Max_CurrentMP;
        public bool b_Max_CurrentPotion;
        public bool b_CurrentCoin;
        public bool b_Increase_SpecificPoint;
        public bool b_Gain_Ability;
        public bool b_Gain_Weapon;
        public bool b_Gain_Important;
        public bool b_Increase_Important;
        public bool b_Increase_WeaponEnchant;
        public bool b_AideOn;

        //증가시킬 스탯수치
        [Header("증가하는 스탯 수치")]
        public int n_Increase_MaxHP;
        public int n_Increase_CurrentHP;
        public int n_Increase_MaxMP;
        public int n_Increase_CurrentMP;
        public int n_Increase_CurrentCoin;
        public int n_Increase_EXP;
        public int n_Increase_LV;
        public int n_Increase_SpecificPoint;
        /// <summary>
        /// Index into Item_Importantdata whose cap and current count IncreaseImportant changes.
        /// </summary>
        public int n_increase_ImportantItem;
        /// <summary>
        /// Written as the new n_MaxItem before the count is added, so the clamp in
        /// IncreaseImportant compares against this value.
        /// </summary>
        public int n_Set_ImportantItemMaxAmount;
        public int n_increase_ImportantItemCurAmount;
        public int n_increase_WeaponEnchant;

        //증가시킬능력 번호
        [Header("얻는 능력 번호")]
        public int[] n_GainAbility;

        [Header("얻는 무기 번호")]
        public int[] n_GainWeapon;
        public GameObject GainWeaponSystemMessage;

        [Header("얻는 중요 아이템 번호")]
        public int[] n_Important;

        [Header("강화할 무기 번호")]
        public int[] n_WeaponEnchant;
    }
    #endregion

    // 데이터 파싱
    public IncreaseData[] increasedata;

    private NPC_Base mNPC;
    /// <summary>
    /// Looks up NPC_Base on this GameObject on first use and caches it; while the lookup returns
    /// null, it is repeated on each access.
    /// </summary>
    private NPC_Base npc
    {
        get
        {
            if (mNPC == null)
            {
                mNPC = GetComponent<NPC_Base>();
            }
            return mNPC;
        }
    }



    private void Update()
    {
    }


    // 증가 펑션
    public void IncreaseStatus(int n_increaseIndex)
    {
        // Only b_IsUsed decides whether the bundle runs; this method reads it but does not set it,
        // so while it stays false the same index applies again on every call.
        if (!increasedata[n_increaseIndex].b_IsUsed)//데이터 오버라이드 참이면 스킵
        {
            if (increasedata[n_increaseIndex].b_Restore_CurrentHP)
            {
                IncreaseCurrentHP(n_increaseIndex);
            }
            if (increasedata[n_increaseIndex].b_Max_CurrentHP)
            {
                MaxCurrentHP();
            }
            if (increasedata[n_increaseIndex].b_Restore_CurrentMP)
            {
                IncreaseCurrentMP(n_increaseIndex);
            }
            if (increasedata[n_increaseIndex].b_Max_CurrentMP)
            {
                MaxCurrentMP();
            }
            if (increasedata[n_increaseIndex].b_Max_CurrentPotion)
            {
                MaxCurrentPotion();
            }
            if (increasedata[n_increaseIndex].b_CurrentCoin)
            {
                IncreaseCurrentCoin(n_increaseIndex);
            }
            if (increasedata[n_increaseIndex].b_Increase_SpecificPoint)
            {
                // The specific-point popup is shown before the points are added and saved.
                Singleton<PopUpUICanvas>.Instance.OnGetSpecificPoint();
                IncreaseSpecificPoint(n_increaseIndex);
            }
            if (increasedata[n_increaseIndex].b_Gain_Ability)
            {
                GainAbility(n_increaseIndex);
            }
            if (increasedata[n_increaseIndex].b_Gain_Weapon)
            {
                GainWeapon(n_increaseIndex);
            }
            if (increasedata[n_increaseIndex].b_AideOn)
            {
                Singleton<PlayerBase>.Instance._Status.SetAideOnHead(true);
            }
            if (increasedata[n_increaseIndex].b_Gain_Important)
            {
                GainImportant(n_increaseIndex);
            }
            if(increasedata[n_increaseIndex].b_Increase_Important)
            {
                IncreaseImportant(n_increaseIndex);
            }
            if(increasedata[n_increaseIndex].b_Increase_WeaponEnchant)
            {
                IncreaseWeaponEnchant(n_increaseIndex);
            }
            // Runs for every applied bundle, whichever flags were set.
            Singleton<PlayerBase>.Instance._Mover.UnBlockChangePlayerType();
            if(!increasedata[n_increaseIndex].b_BlockAudio)
            {
                // Plays entry 3 of the player's status sound list.
                Singleton<PlayerBase>.Instance._Effector.PlayAudio(Singleton<PlayerBase>.Instance._Effector.str_SFX_Status[3].str_FmodSFX_Loc);
            }

            // Iterates n_GainAbility even when b_Gain_Ability is false, so each listed ID gets its
            // message pass and NPC popup once; the array must be non-null here.
            for (int i = 0; i < increasedata[n_increaseIndex].n_GainAbility.Length; i ++)
            {
                PopGainAblilitySystemMessage(increasedata[n_increaseIndex].n_GainAbility[i]);
            }

            // Refreshes after all effects so the UI shows every change together.
            Singleton<StatusUI>.Instance.InitAll();
            Singleton<PlayerBase>.Instance._Status.CheckSpecific();
        }
        else
        {
            // A bundle already marked used applies nothing; the only effect is clearing the
            // player's NPC dialog flag.
            if (Singleton<PlayerBase>.Instance.b_isNPCDialog)
                Singleton<PlayerBase>.Instance.b_isNPCDialog = false;
        }

    }

    //  Status 

    #region Status
    public void IncreaseCurrentHP(int _index)
    {
        // No cap is applied here; the bundle's amount is passed straight to AddCurrentHP.
        Singleton<PlayerBase>.Instance._Status.AddCurrentHP(increasedata[_index].n_Increase_CurrentHP);
    }
    public void MaxCurrentHP()
    {
        // Fills HP to the n_MaxHP value stored in StaticDataManager, not to an amount from the
        // bundle.
        Singleton<PlayerBase>.Instance._Status.SetCurrentHP(Singleton<StaticDataManager>.Instance.playerstatusdata.n_MaxHP);
    }
    public void IncreaseCurrentMP(int _index)
    {
        Singleton<PlayerBase>.Instance._Status.AddCurMPbyObject(increasedata[_index].n_Increase_CurrentMP);
    }
    public void MaxCurrentMP()
    {
        Singleton<PlayerBase>.Instance._Status.SetCurrentMP(Singleton<StaticDataManager>.Instance.playerstatusdata.n_MaxMP);
    }
    public void MaxCurrentPotion()
    {
        // The potion cap is read from important item 0, the same entry that GainImportant sets to
        // a cap of 3 when it is unlocked.
        Singleton<PlayerBase>.Instance._Status.SetCurrentPotion(Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[0].n_MaxItem);
    }
    public void IncreaseCurrentCoin(int _index)
    {
        Singleton<PlayerBase>.Instance._Status.AddCurrentCoin(increasedata[_index].n_Increase_CurrentCoin);
    }
    public void IncreaseSpecificPoint(int _index)
    {
        Singleton<PlayerBase>.Instance._Status.AddCurrentSpecificPoint(increasedata[_index].n_Increase_SpecificPoint);
        // Saves right after the points are added, so the new total is stored before IncreaseStatus
        // continues.
        Singleton<StaticDataManager>.Instance.Save_SavePassive();
    }
    #endregion

    //  Ability 

    #region Ability
    public void GainAbility(int _index)
    {
        for (int i = 0; i < increasedata[_index].n_GainAbility.Length; i++)
        {
            Singleton<PlayerBase>.Instance._Status.SetAbilityTrue(increasedata[_index].n_GainAbility[i]);
            // Refreshes StatusUI once per ability ID; IncreaseStatus refreshes it again at the
            // end.
            Singleton<StatusUI>.Instance.InitAll();
        }
    }

    public void PopGainAblilitySystemMessage(int _index)
    {
        // Ability ID 12 also switches the status UI on; every ID, including 12, then goes on to
        // the NPC popup.
        switch (_index)
        {
            case 12 :
                Singleton<PlayerBase>.Instance._Status.SetStatusUI(true);
                break;
            default :
                break;
        }

        // The popup is optional: without an NPC_Base or its _UIPopup, only the ID-specific step
        // runs.
        if (npc != null && npc._UIPopup != null)
            npc._UIPopup.PopUp();
    }
    #endregion

    // Weapon

    #region Weapon
    public void GainWeapon(int _index)
    {
        for (int i = 0; i < increasedata[_index].n_GainWeapon.Length; i ++)
        {
            Singleton<PlayerBase>.Instance._Status.SetWeaponTrue(increasedata[_index].n_GainWeapon[i]);
        }
        // Called once after all listed weapons are unlocked, not once per weapon.
        Singleton<PlayerBase>.Instance._Status.CheckWeapon();
    }
    #endregion

    // Important

    #region Important
    public void GainImportant(int _index)
    {
        for (int i = 0; i < increasedata[_index].n_Important.Length; i++)
        {
            // Each listed ID is enabled; IDs 0 and 4 also get fixed caps of 3 and 4, and other IDs
            // keep their existing n_MaxItem.
            Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[increasedata[_index].n_Important[i]].b_ItemEnabled = true;
            if (increasedata[_index].n_Important[i] == 0)
            {
                Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[increasedata[_index].n_Important[i]].n_MaxItem = 3;
            }
            if (increasedata[_index].n_Important[i] == 4)
            {
                Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[increasedata[_index].n_Important[i]].n_MaxItem = 4;
            }
        }
    }

    public void IncreaseImportant(int _index)
    {
        // The cap is overwritten first, so the clamp below compares against the new cap. Example:
        // current 2, add 3, new cap 4 gives 2 + 3 = 5 > 4, so the count becomes 4; with add 1 it
        // becomes 3. If the new cap is below the current count and the add is 0, the count is
        // lowered to the cap.
        Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[increasedata[_index].n_increase_ImportantItem].n_MaxItem
            = increasedata[_index].n_Set_ImportantItemMaxAmount;
        if (Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[increasedata[_index].n_increase_ImportantItem].n_CurrentItem + increasedata[_index].n_increase_ImportantItemCurAmount
            <= Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[increasedata[_index].n_increase_ImportantItem].n_MaxItem)
        {
            Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[increasedata[_index].n_increase_ImportantItem].n_CurrentItem
            = Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[increasedata[_index].n_increase_ImportantItem].n_CurrentItem + increasedata[_index].n_increase_ImportantItemCurAmount;
        }
        else
        {
            Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[increasedata[_index].n_increase_ImportantItem].n_CurrentItem
            = Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[increasedata[_index].n_increase_ImportantItem].n_MaxItem;
        }
    }
    #endregion


    // Weapon Enchant

    #region Weapon Enchant
    public void IncreaseWeaponEnchant(int _index)
    {
        // Every weapon ID in n_WeaponEnchant gets the same n_increase_WeaponEnchant amount,
        // clamped to that weapon's own n_MaxItem. For example, current 1, add 2, max 2 gives 2.
        for (int i = 0; i < increasedata[_index].n_WeaponEnchant.Length; i ++)
        {
            
            if (Singleton<StaticDataManager>.Instance.playerstatusdata.Item_WeaponEnchantdata[increasedata[_index].n_WeaponEnchant[i]].n_CurrentItem + increasedata[_index].n_increase_WeaponEnchant <=
                Singleton<StaticDataManager>.Instance.playerstatusdata.Item_WeaponEnchantdata[increasedata[_index].n_WeaponEnchant[i]].n_MaxItem)
            {
                Singleton<StaticDataManager>.Instance.playerstatusdata.Item_WeaponEnchantdata[increasedata[_index].n_WeaponEnchant[i]].n_CurrentItem =
                    Singleton<StaticDataManager>.Instance.playerstatusdata.Item_WeaponEnchantdata[increasedata[_index].n_WeaponEnchant[i]].n_CurrentItem + increasedata[_index].n_increase_WeaponEnchant;
            }
            else
            {
                Singleton<StaticDataManager>.Instance.playerstatusdata.Item_WeaponEnchantdata[increasedata[_index].n_WeaponEnchant[i]].n_CurrentItem =
                    Singleton<StaticDataManager>.Instance.playerstatusdata.Item_WeaponEnchantdata[increasedata[_index].n_WeaponEnchant[i]].n_MaxItem;
            }
        }
    }
    #endregion

    #region SkillEnchant
    private int tmpforsend;
    #endregion

    #region Skill
    #endregion

    #region Elena

    #endregion
}
