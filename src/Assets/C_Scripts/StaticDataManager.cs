/*
 * Keeps the player's persistent game state in one long-lived object and moves it between memory
 * and SaveGameFree storage. Each save section (base progress, passives, shop levels, coins, bought
 * maps, runners, visited maps, world objects, options, NPC progress, quest target) has its own
 * storage key and its own Init, Load and Save methods. A missing section is rebuilt from defaults
 * and written back without touching the others. LoadData first resets everything through
 * InitalAll, then loads each section into playerstatusdata or into other singleton managers. Only
 * after that does it derive max HP, MP and potion count, because those read the loaded shop levels
 * and passives. The same object also counts play time once per second and holds a dirt-mana pool
 * that is folded into MP when a scene starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BayatGames.SaveGameFree;
using UnityEngine.SceneManagement;
using System.Text;

public class StaticDataManager : Singleton<StaticDataManager>
{
    /// <summary>
    /// Order in which this instance woke, copied from the static loadCount; only the instance that
    /// receives 0 is kept across scene loads.
    /// </summary>
    private int loadIndex;
    /// <summary>
    /// Static, so it counts every instance of this component created during the run, including
    /// copies placed in later scenes.
    /// </summary>
    private static int loadCount;
    [SerializeField]
    private bool[] AbilCheck = new bool[20];

    public bool Immotal = true;
    [Header("에디터")]
    public bool EDITMODE;

    /// <summary>
    /// Save-slot summaries for menus; Load_SaveBase fills index 0 from the stored base section,
    /// either from the file or from fresh defaults.
    /// </summary>
    public SaveData[] maindata = new SaveData[3];
    [Header("메인 데이터")]
    public PlayerData playerstatusdata;
    public int n_CurrentSlot;
    [Tooltip("현재 게임 진행도 (메뉴에 표시되는 %")]
    public static int n_CurrentGameProgress;
    [Tooltip("현재 플레이 시간")]
    public static int n_CurrentPlayTime;
    [Tooltip("현재 이벤트 진행도 (메뉴에 표시되는 % 아님)")]
    public int n_Progress;
    [Tooltip("시작위치")]
    public string str_CurrentSceneName;
    /// <summary>
    /// Spawn position index inside the scene, stored as i_StartPosition in the base section and
    /// reset to 0 by InitalAll.
    /// </summary>
    public int n_StartPos;
    public static bool b_UseJump;
    public static bool b_JumpToLeft;
    public bool b_UseWarpGate;
    public e_WeaponType LastWeaponType;

    [Header("이벤트")]
    [Tooltip("기본적으로 False")]
    public int[] n_EventLoadOnceActive;
    [Tooltip("기본적으로 False")]
    public bool[] n_EventMonsterActive;
    [Tooltip("기본적으로 False")]
    public int[] n_EventObjectActive;


    bool b_CalledPreMPAdd;
    float preMPAddTimer;

    [Header("몬스터 리스폰")]
    [Tooltip("기본적으로 True")]
    public MonsterReSpawn_Chapter[] MonsterSpawnData;
    
    #region 세이브 관련

    /// <summary>
    /// Each constant is the SaveGame key of one section; every Load_* method checks its key with
    /// SaveGame.Exists before reading, so sections can be present or absent independently.
    /// </summary>
    const string str_SaveBase = "SaveBase";
    const string str_SavePassive = "SavePassive";
    const string str_SaveShopitem = "SaveShopitem";
    const string str_SaveCoin = "SaveCoin";
    const string str_SaveMapitem = "SaveMapitem";
    const string str_SaveFugitive = "SaveFugitive";
    const string str_SaveMapvisit = "SaveMapvisit";
    const string str_SaveObject = "SaveObject";
    const string str_SaveOptionSetting = "SaveOptionSetting";


    /// <summary>
    /// Serialisable snapshot of the base section; the flag arrays are plain bools because the Get*
    /// helpers flatten the EnabledItem and ItemData arrays before saving.
    /// </summary>
    private class SaveBase
    {
        public bool b_IsNewGame;
        public int i_PlayTime;
        public string str_SaveScene;
        public int i_StartPosition;
        public int i_LastWeapon;
        public int i_LastForm;
        public bool[] ba_Abilities;
        public bool[] ba_ImportantItems;
        public bool[] ba_Flower;
        public bool[] ba_Weapon;
        public bool[] ba_KillBoss;
        public bool[] ba_Tuto;
    }

    private class SavePassive
    {
        public bool[] ba_Passives;
        public int i_SP;
    }
    private class SaveShopItem
    {
        public int i_BoughtPotion;
        public int i_BoughtHP;
        public int i_BoughtMP;
    }
    private class SaveCoin
    {
        public int i_Coin;
    }
    private class SaveMapItem
    {
        public bool[] ba_BoughtMap;
    }
    private class SaveFugitive
    {
        public int[] ia_FugitiveRunners;
        public int[] ia_ReceiveRunners;
        public int[] ia_TalkRunners;
    }
    private class SaveMapVisit
    {
        public int[] ia_VisitMap;
        public int[] ia_VisitSecretArea;
    }
    private class SaveObject
    {
        public int[] ia_DestroyObjects;
        public int[] ia_UseSPTombs;
    }
    private class SaveOptionSetting
    {
        public float f_soundVolume;
        public float f_BGMVolume;
        public int i_LangType;
        public int i_ResolType;
        public bool b_FullScreen;
        public bool b_VSync;
    }
    /// <summary>
    /// Public, unlike the other snapshots, because instances of it are handed to
    /// Manager_NPCProgress.SetLoadNPCData.
    /// </summary>
    public class SaveNPCProgress
    {
        public bool b_FirstMeet;
        public int i_Progress;
    }
    /// <summary>
    /// Cached snapshots: each Save_* method overwrites the fields of its object and writes it, and
    /// each successful Load_* replaces the object with the deserialised copy.
    /// </summary>
    SaveBase saveBase = new SaveBase();
    SavePassive savePassive = new SavePassive();
    SaveShopItem saveShopitem = new SaveShopItem();
    SaveCoin saveCoin = new SaveCoin();
    SaveMapItem saveMapitem = new SaveMapItem();
    SaveFugitive saveFugitive = new SaveFugitive();
    SaveMapVisit saveMapvisit = new SaveMapVisit();
    SaveObject saveObject = new SaveObject();
    SaveOptionSetting saveOptionSetting = new SaveOptionSetting();

    #endregion

    #region 플레이시간 관련
    /// <summary>
    /// Total stored at the last load; PlayTime is this plus the seconds counted since, e.g. 3600
    /// stored and 90 counted gives 3690.
    /// </summary>
    public int LastPlayTime;
    public int SavedTime;
    public int PlayTime;
    /// <summary>
    /// Seconds counted by CountTime since the last load or reset; a float, but it only ever grows
    /// by whole steps of 1.
    /// </summary>
    float tmpplaytime;

    #endregion 

    #region 마우스 관련

    /// <summary>
    /// 마우스 숨기기 및 플레이화면에선 Lock모드 만들기
    /// </summary>
    public void InitMouse(){
        // Hides the cursor and locks it to the window centre.
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    #endregion

    /// <summary>
    /// Keeps the first instance alive across scene changes and destroys any later copy. In the
    /// MainMenu scene it loads option settings and then the full game data, so menus start with
    /// stored values.
    /// </summary>
    private void Awake() {
        InitMouse();

        loadIndex = loadCount;
        loadCount += 1;

        if (loadIndex == 0) { DontDestroyOnLoad(gameObject); }
        else                        { Destroy(gameObject); }

        // Asks the engine to aim for 60 frames per second.
        Application.targetFrameRate = 60;

        // Records the active scene name; Awake uses it to decide whether to load saved data.
        str_CurrentSceneName = Application.loadedLevelName;
        if (str_CurrentSceneName == "MainMenu")
        {
            Load_OptionSetting();
            LoadAllData();
        }
        else
        {

        }

    }
    /// <summary>
    /// Starts the one-second play-time counter once for this object.
    /// </summary>
    void Start(){
        StartCoroutine(CountTime());
    }

    /// <summary>
    /// Adds to the pending dirt-mana pool and redraws the MP display; the pool is only moved into
    /// current MP by SceneStartPreMPCheck.
    /// </summary>
    public void AddDirtMana(int _dirt){
        playerstatusdata.n_DirtManaCount += _dirt;
        Singleton<StatusUI>.Instance.InitMP();
    }

    public void ReduceDirtMana(int _dirt){
        // Subtracts from the pool; a result below zero is logged as an error and clamped to 0,
        // e.g. 5 minus 8 ends at 0.
        playerstatusdata.n_DirtManaCount -= _dirt;

        if (playerstatusdata.n_DirtManaCount < 0){
            Debug.LogError("여기 들어오면 이상한건데..일단확인");
            playerstatusdata.n_DirtManaCount = 0;
        }
    }

    public void ReducePreMp(int _mp){
        Singleton<StatusUI>.Instance.InitMP();
    }

    /// <summary>
    /// Folds any positive pool into current MP and empties it, e.g. MP 40 with a pool of 25 becomes
    /// 65 and the pool becomes 0; the display is refreshed afterwards.
    /// </summary>
    public void SceneStartPreMPCheck(){
        if (playerstatusdata.n_DirtManaCount > 0) {
            playerstatusdata.n_CurrentMP += playerstatusdata.n_DirtManaCount;
        }
        playerstatusdata.n_DirtManaCount = 0;
        Singleton<StatusUI>.Instance.InitMP();
    }

    /// <summary>
    /// Unity callback after a scene loads: updates the stored scene name and selects background
    /// music for every scene except LoadEmptyScene.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        str_CurrentSceneName = Application.loadedLevelName;
        if (str_CurrentSceneName != "LoadEmptyScene") {
            Singleton<BGM_Manager>.Instance.SetBGM();
        }
    }

    public IEnumerator CountTime(){
        // Time counts only outside MainMenu and while neither the main menu UI nor the world map
        // UI is open, so paused menu time is excluded.
        if (Application.loadedLevelName != "MainMenu" && Singleton<UIMainMenu>.Instance.isOn == false && Singleton<WorldMapUI>.Instance.isOn == false) {
            tmpplaytime++;
            PlayTime = LastPlayTime + (int)tmpplaytime;
        }
        yield return new WaitForSeconds(1);
        // After each one-second wait a new coroutine is started, which keeps the counter ticking
        // for the life of the object.
        StartCoroutine(CountTime());
    }

    /// <summary>
    /// Resets the save snapshots and the live player data to a new-game state, then fills HP, MP
    /// and potions to their maxima.
    /// </summary>
    public void InitalAll()
    {
        InitSaveData();
        InitSavePassive();
        InitSaveShopitem();
        InitSaveCoin();
        InitSaveMapitem();
        InitSaveFugitive();
        InitSaveMapvisit();
        InitSaveObject();
        // Set after InitSaveData because InitImportantItems recreates the Item_Importantdata array
        // and resets this entry's maximum.
        playerstatusdata.Item_Importantdata[4].n_MaxItem = 4;
        playerstatusdata.n_CurrentSpecificPoint = 0;
        // 도주자
        playerstatusdata.n_AccumulatedFugitive = 0;
        playerstatusdata.n_MaxFugitve = 4;
        playerstatusdata.n_DirtManaCount = 0;

        // Must follow InitSaveShopitem and InitSavePassive, because the maxima read the shop
        // levels and passive flags those calls reset.
        CalculateMaxHP();
        CalculateMaxMP();
        CalculateMaxPotionQuantity();

        // With no shop levels or passives, this fills HP and MP to 100 and potions to 3.
        playerstatusdata.n_CurrentHP = playerstatusdata.n_MaxHP;
        playerstatusdata.n_CurrentMP = playerstatusdata.n_MaxMP;
        playerstatusdata.Item_Importantdata[0].n_CurrentItem = playerstatusdata.Item_Importantdata[0].n_MaxItem;
        playerstatusdata.n_CurrentWeapon = 0;
        // Player refresh runs only when a player object exists, e.g. not in the main menu.
        Singleton<Manager_NPCProgress>.Instance.InitNPCData();
        if (PlayerBase.Instance) {
            PlayerBase.Instance._Status.GetAll();
            PlayerBase.Instance.InitPlayerObject();
        }

        n_StartPos = 0;
    }

    /// <summary>
    /// Loads the game data into memory; Awake calls this from the main menu.
    /// </summary>
    public void LoadAllData(){
        LoadData(0);
    }
    

    public void CalculateMaxHP()
    {
        // Each bought HP level adds 20 to a base of 100, e.g. level 3 gives 160; CalculateMaxMP
        // follows the same rule with the MP level.
        playerstatusdata.n_MaxHP = 100 + Singleton<ItemSellerData>.Instance.GetHPLevel() * 20;
    }
    public void CalculateMaxMP()
    {
        playerstatusdata.n_MaxMP = 100 + Singleton<ItemSellerData>.Instance.GetMPLevel() * 20;
    }
    public void CalculateMaxPotionQuantity()
    {
        // Base of 3 potions plus one each for passive flags 5 and 16, e.g. both enabled gives 5;
        // the passive array must hold at least 17 entries.
        playerstatusdata.Item_Importantdata[0].n_MaxItem = 3 + (playerstatusdata.b_SpecificEnabled[5].b_Enabled == true ? 1 : 0) + (playerstatusdata.b_SpecificEnabled[16].b_Enabled == true ? 1 : 0);
    }
    public int GetMaxPotionQuantity()
    {
        return playerstatusdata.Item_Importantdata[0].n_MaxItem;
    }



    /// <summary>
    /// Starts from InitalAll, so any section missing from storage keeps its defaults; each present
    /// section then overwrites the matching live data.
    /// </summary>
    public void LoadData(int dataslot){
        InitalAll();

        Load_SaveBase();
        // Restored again because SetImportantItems rebuilds the array from saved flags, which
        // resets every other field of each entry.
        playerstatusdata.Item_Importantdata[4].n_MaxItem = 4;
        Load_SavePassive();
        Load_SaveShopitem();
        Load_SaveCoin();
        Load_SaveMapitem();
        Load_SaveFugitive();
        Load_SaveMapvisit();
        Load_SaveObject();

        // Repeats the start position assignment from Load_SaveBase so it holds even when the base
        // section had to be created fresh.
        n_StartPos = saveBase.i_StartPosition;

        // Computed after the shop and passive sections load, so the saved levels and flags decide
        // the maxima; current values are then refilled to full.
        CalculateMaxHP();
        CalculateMaxMP();
        CalculateMaxPotionQuantity();

        playerstatusdata.n_CurrentHP = playerstatusdata.n_MaxHP;
        playerstatusdata.n_CurrentMP = playerstatusdata.n_MaxMP;
        playerstatusdata.Item_Importantdata[0].n_CurrentItem = playerstatusdata.Item_Importantdata[0].n_MaxItem;

        // Maps the saved form number to a player type: 0 Lilly, 1 Aide with weapon 7 forced, 2
        // Lilly_Umbrella, 3 Lilly_Soul; any other number leaves Savedplayertype unchanged.
        switch (playerstatusdata.n_CurrentPlayerType)
        {
            case 0:
                playerstatusdata.Savedplayertype = PlayerMover.PlayerType.Lilly;
                break;
            case 1:
                playerstatusdata.Savedplayertype = PlayerMover.PlayerType.Aide;
                playerstatusdata.n_CurrentWeapon = 7;
                break;
            case 2:
                playerstatusdata.Savedplayertype = PlayerMover.PlayerType.Lilly_Umbrella;
                break;
            case 3:
                playerstatusdata.Savedplayertype = PlayerMover.PlayerType.Lilly_Soul;
                break;
        }
        // NPC progress and quest target are loaded last, after the base and world sections.
        Load_NPCProgress_ALL();
        Load_QuestTarget();

        if (PlayerBase.Instance)
            PlayerBase.Instance._Status.GetAll();
    }
    /// <summary>
    /// Reads the base section into maindata[0], the play-time counters, the current weapon and
    /// form, and the flag arrays held by this class and TutorialManager.
    /// </summary>
    public void Load_SaveBase()
    {
        if (SaveGame.Exists(str_SaveBase))
        {
            saveBase = SaveGame.Load<SaveBase>(str_SaveBase);
            maindata[0].b_isNewGame = saveBase.b_IsNewGame;
            maindata[0].n_PlayTime = saveBase.i_PlayTime;
            maindata[0].str_SavedScene = saveBase.str_SaveScene;
            Debug.Log(saveBase.str_SaveScene);
            n_StartPos = saveBase.i_StartPosition;
            LastPlayTime = maindata[0].n_PlayTime;
            // Resets the counted seconds so PlayTime resumes from the stored total.
            tmpplaytime = 0;
            PlayTime = maindata[0].n_PlayTime;
            playerstatusdata.n_CurrentWeapon = saveBase.i_LastWeapon;
            playerstatusdata.n_CurrentPlayerType = saveBase.i_LastForm;
            
            // Each setter resizes its live array to the saved length, so the stored data decides
            // how many entries exist.
            SetAbilities(saveBase.ba_Abilities);
            SetImportantItems(saveBase.ba_ImportantItems);
            SetFlowerItems(saveBase.ba_Flower);
            SetWeaponItems(saveBase.ba_Weapon);
            SetKillBoss(saveBase.ba_KillBoss);
            Singleton<TutorialManager>.Instance.SetLoadTutorial(saveBase.ba_Tuto);
        }
        else
        {
            // With no base file, fresh defaults are written to the slot summary first and then
            // saved; Save_SaveBase marks the stored copy as not new.
            InitSaveData();
            maindata[0] = new SaveData { b_isNewGame = saveBase.b_IsNewGame, n_PlayTime = saveBase.i_PlayTime, str_SavedScene = saveBase.str_SaveScene };
            Save_SaveBase();
        }
    }
    public void Load_SavePassive()
    {
        if(SaveGame.Exists(str_SavePassive))
        {
            // Restores the skill-point count and passive flags; the flags feed
            // CalculateMaxPotionQuantity later in LoadData.
            savePassive = SaveGame.Load<SavePassive>(str_SavePassive);
            playerstatusdata.n_CurrentSpecificPoint = savePassive.i_SP;
            SetPassive(savePassive.ba_Passives);
        }
        else
        {
            InitSavePassive();
            Save_SavePassive();
        }
    }
    public void Load_SaveShopitem()
    {
        if(SaveGame.Exists(str_SaveShopitem))
        {
            saveShopitem = SaveGame.Load<SaveShopItem>(str_SaveShopitem);
            // Shop levels live in ItemSellerData; the max HP and MP formulas read them back from
            // there.
            Singleton<ItemSellerData>.Instance.SetPotionLevel(saveShopitem.i_BoughtPotion);
            Singleton<ItemSellerData>.Instance.SetHPLevel(saveShopitem.i_BoughtHP);
            Singleton<ItemSellerData>.Instance.SetMPLevel(saveShopitem.i_BoughtMP);
        }
        else
        {
            InitSaveShopitem();
            Save_SaveShopitem();
        }
    }
    public void Load_SaveCoin()
    {
        if(SaveGame.Exists(str_SaveCoin))
        {
            saveCoin = SaveGame.Load<SaveCoin>(str_SaveCoin);
            SetCoin(saveCoin.i_Coin);
        }
        else
        {
            InitSaveCoin();
            Save_SaveCoin();
        }
    }
    public void Load_SaveMapitem()
    {
        if(SaveGame.Exists(str_SaveMapitem))
        {
            saveMapitem = SaveGame.Load<SaveMapItem>(str_SaveMapitem);
            // Bought map flags are owned by MapSellerManager; this section only carries them to
            // and from storage.
            Singleton<MapSellerManager>.Instance.SetChapterDetailMaps(saveMapitem.ba_BoughtMap);
        }
        else
        {
            InitSaveMapitem();
            Save_SaveMapitem();
        }
    }
    public void Load_SaveFugitive()
    {
        if(SaveGame.Exists(str_SaveFugitive))
        {
            saveFugitive = SaveGame.Load<SaveFugitive>(str_SaveFugitive);
            // Three runner arrays are stored and restored separately, one setter each on
            // UserData_WorldMap.
            Singleton<UserData_WorldMap>.Instance.SetRunnerFugitive(saveFugitive.ia_FugitiveRunners);
            Singleton<UserData_WorldMap>.Instance.SetRunnerReceive(saveFugitive.ia_ReceiveRunners);
            Singleton<UserData_WorldMap>.Instance.SetRunnerTalk(saveFugitive.ia_TalkRunners);
        }
        else
        {
            InitSaveFugitive();
            Save_SaveFugitive();
        }
    }
    public void Load_SaveMapvisit()
    {
        if(SaveGame.Exists(str_SaveMapvisit))
        {
            saveMapvisit = SaveGame.Load<SaveMapVisit>(str_SaveMapvisit);
            Singleton<UserData_WorldMap>.Instance.SetLoadVisitMap(saveMapvisit.ia_VisitMap);
            Singleton<UserData_WorldMap>.Instance.SetSecretArea(saveMapvisit.ia_VisitSecretArea);
        }
        else
        {
            InitSaveMapvisit();
            Save_SaveMapvisit();
        }
    }
    public void Load_SaveObject()
    {
        if(SaveGame.Exists(str_SaveObject))
        {
            saveObject = SaveGame.Load<SaveObject>(str_SaveObject);
            // Destroyed-object and used-tomb data are handed to ObjectManager.
            Singleton<ObjectManager>.Instance.SetDestroyObjectData(saveObject.ia_DestroyObjects);
            Singleton<ObjectManager>.Instance.SetUseTombsData(saveObject.ia_UseSPTombs);
        }
        else
        {
            InitSaveObject();
            Save_SaveObject();
        }
    }

    /// <summary>
    /// Applies saved volumes, language, resolution index, full screen and VSync to the option and
    /// resolution managers; without a file, defaults are prepared and the section is written.
    /// </summary>
    public void Load_OptionSetting(){
        if(SaveGame.Exists(str_SaveOptionSetting))
        {
            saveOptionSetting = SaveGame.Load<SaveOptionSetting>(str_SaveOptionSetting);
            Singleton<OptionManager>.Instance.sfxSoundScale = saveOptionSetting.f_soundVolume;
            Singleton<OptionManager>.Instance.bgmSoundScale = saveOptionSetting.f_BGMVolume;
            Singleton<OptionManager>.Instance.langType = (LangType)saveOptionSetting.i_LangType;
            Singleton<ScreenResolutionManager>.Instance.CurrentResolution = saveOptionSetting.i_ResolType;
            Singleton<ScreenResolutionManager>.Instance.isFullScreen = saveOptionSetting.b_FullScreen;
            Singleton<ScreenResolutionManager>.Instance.isVSync = saveOptionSetting.b_VSync;
        }
        else
        {
            Init_SaveOptionSetting();
            Save_SaveOptionSetting();
        }
    }

    /// <summary>
    /// Zeroes every play-time counter; InitSaveData calls it, so a new game starts at 0 seconds.
    /// </summary>
    public void InitPlayTime()
    {
        LastPlayTime = 0;
        SavedTime = 0;
        tmpplaytime = 0;
        PlayTime = 0;
    }
    /// <summary>
    /// Clears all SecurityPlayerPrefs and SaveGame data, then writes the option section back from
    /// the current manager values so settings outlive the wipe, and finally resets the game state
    /// in memory.
    /// </summary>
    public void ResetData() {
        SecurityPlayerPrefs.DeleteAll();
        SecurityPlayerPrefs.Save();
        SaveGame.DeleteAll();
        Save_SaveOptionSetting();
        InitalAll();
    }


    /// <summary>
    /// Shows the save pop-up, then writes every section in order; NPC progress, and with it the
    /// quest target, is written last.
    /// </summary>
    public void SaveData(int dataslot)
    {
        Singleton<PopUpUICanvas>.Instance.OnSaveUI();
        Save_SaveBase();
        Save_SavePassive();
        Save_SaveShopitem();
        Save_SaveCoin();
        Save_SaveMapitem();
        Save_SaveFugitive();
        Save_SaveMapvisit();
        Save_SaveObject();
        // The confirm sound plays only when a player exists and FadeCanvas reports
        // b_StartOperation as true.
        if (PlayerBase.Instance != null) {
            if (!Singleton<FadeCanvas>.Instance.b_StartOperation) {
            } else {
                FMODUnity.RuntimeManager.PlayOneShot("event:/SFX/UI_MENU/sfx_save_confirm", gameObject.transform.position);
            }
        }

        Save_NPCProgress_ALL();
    }

    public void Save_SaveBase()
    {
        // Any save marks the data as no longer a new game.
        saveBase.b_IsNewGame = false;
        saveBase.i_PlayTime = PlayTime;
        // Stores the current scene name so a load can return the player to it.
        saveBase.str_SaveScene = Application.loadedLevelName;
        saveBase.i_StartPosition = n_StartPos;
        saveBase.i_LastWeapon = playerstatusdata.n_CurrentWeapon;
        saveBase.i_LastForm = playerstatusdata.n_CurrentPlayerType;

        // Get* helpers copy the live flags into fresh bool arrays, except GetKillBoss, which
        // returns the live array itself.
        saveBase.ba_Abilities = GetAbilities();
        saveBase.ba_ImportantItems = GetImportantItems();
        saveBase.ba_Flower = GetFlowerItems();
        saveBase.ba_Weapon = GetWeaponItems();
        saveBase.ba_KillBoss = GetKillBoss();
        saveBase.ba_Tuto = Singleton<TutorialManager>.Instance.GetAllTutorial();
        SaveGame.Save(str_SaveBase, saveBase);
    }
    public void Save_SavePassive()
    {
        savePassive.i_SP = playerstatusdata.n_CurrentSpecificPoint;
        savePassive.ba_Passives = GetPassive();
        SaveGame.Save(str_SavePassive, savePassive);
    }
    public void Save_SaveShopitem()
    {
        saveShopitem.i_BoughtPotion = Singleton<ItemSellerData>.Instance.GetPotionLevel();
        saveShopitem.i_BoughtHP = Singleton<ItemSellerData>.Instance.GetHPLevel();
        saveShopitem.i_BoughtMP = Singleton<ItemSellerData>.Instance.GetMPLevel();
        SaveGame.Save(str_SaveShopitem, saveShopitem);
    }
    public void Save_SaveCoin()
    {
        saveCoin.i_Coin = GetCoin();
        SaveGame.Save(str_SaveCoin, saveCoin);
    }
    public void Save_SaveMapitem()
    {
        saveMapitem.ba_BoughtMap = Singleton<MapSellerManager>.Instance.GetChapterDetailMaps();
        SaveGame.Save(str_SaveMapitem, saveMapitem);
    }
    public void Save_SaveFugitive()
    {
        saveFugitive.ia_FugitiveRunners = Singleton<UserData_WorldMap>.Instance.GetRunnerFugitive();
        saveFugitive.ia_ReceiveRunners = Singleton<UserData_WorldMap>.Instance.GetRunnerReceive();
        saveFugitive.ia_TalkRunners = Singleton<UserData_WorldMap>.Instance.GetRunnerTalk();
        SaveGame.Save(str_SaveFugitive, saveFugitive);
    }
    public void Save_SaveMapvisit()
    {
        saveMapvisit.ia_VisitMap = Singleton<UserData_WorldMap>.Instance.GetSaveVisitMap();
        saveMapvisit.ia_VisitSecretArea = Singleton<UserData_WorldMap>.Instance.GetSecretArea();
        SaveGame.Save(str_SaveMapvisit, saveMapvisit);
    }
    public void Save_SaveObject()
    {
        saveObject.ia_DestroyObjects = Singleton<ObjectManager>.Instance.GetDestroyObjects();
        saveObject.ia_UseSPTombs = Singleton<ObjectManager>.Instance.GetUseSPTombs();
        SaveGame.Save(str_SaveObject, saveObject);
    }

    public void Save_SaveOptionSetting()
    {
        saveOptionSetting.f_soundVolume = Singleton<OptionManager>.Instance.sfxSoundScale;
        saveOptionSetting.f_BGMVolume = Singleton<OptionManager>.Instance.bgmSoundScale;
        saveOptionSetting.i_LangType = (int)Singleton<OptionManager>.Instance.langType;
        saveOptionSetting.i_ResolType = Singleton<ScreenResolutionManager>.Instance.CurrentResolution;
        saveOptionSetting.b_FullScreen = Singleton<ScreenResolutionManager>.Instance.isFullScreen;
        saveOptionSetting.b_VSync = Singleton<ScreenResolutionManager>.Instance.isVSync;
        SaveGame.Save(str_SaveOptionSetting, saveOptionSetting);
    }
    /// <summary>
    /// Updates only the cached resolution value; nothing is written to storage until
    /// Save_SaveOptionSetting runs.
    /// </summary>
    public void Save_SaveOptionSetting_Resol(){
        saveOptionSetting.i_ResolType = Singleton<ScreenResolutionManager>.Instance.CurrentResolution;
    }


    #region NPC진행도

    /// <summary>
    /// Format for per-NPC keys, e.g. index 3 becomes NPC_3; the plain NPC key is a marker meaning
    /// per-NPC data was saved.
    /// </summary>
    const string str_NPCProgress = "NPC_{0}";
    const string str_NPCSaveCheck = "NPC";
    const string str_TombProgress = "Tomb_{0}";
    const string str_TombSaveCheck = "Tomb";
    const string str_QuestLine = "QuestTarget";
    /// <summary>
    /// Shared builder for NPC key strings, cleared before each use by both the save and the load
    /// paths.
    /// </summary>
    StringBuilder sb = new StringBuilder();

    /// <summary>
    /// Writes the marker first, then one key per entry in NpcProgress, from NPC_0 up to length
    /// minus one.
    /// </summary>
    public void Save_NPCProgress_ALL(){
        SaveGame.Save(str_NPCSaveCheck, true);
        for (int i = 0; i < Singleton<Manager_NPCProgress>.Instance.NpcProgress.Length; i++){
            Save_NPCProgress_Target(i);
        }
    }
    public void Save_NPCProgress_Target(int _index){
        // Empties the shared builder so the key holds only this index.
        sb.Remove(0, sb.Length);
        sb.AppendFormat(str_NPCProgress, _index);
        SaveNPCProgress save_nPCProgress = new SaveNPCProgress();

        save_nPCProgress.b_FirstMeet = Singleton<Manager_NPCProgress>.Instance.NpcProgress[_index].b_isFirstMeet;
        save_nPCProgress.i_Progress = Singleton<Manager_NPCProgress>.Instance.NpcProgress[_index].n_NPCProgress;

        SaveGame.Save(sb.ToString(), save_nPCProgress);

        // Each single-NPC save also rewrites the quest target, so a full save writes it once per
        // NPC.
        Save_QuestTarget();
    }

    #endregion

    #region 퀘스트

    /// <summary>
    /// Stores the quest target scene number returned by QuestLineManager under one fixed key.
    /// </summary>
    public void Save_QuestTarget()
    {
        SaveGame.Save(str_QuestLine, Singleton<QuestLineManager>.Instance.GetTargetScene());
    }
    public void Load_QuestTarget()
    {
        if(SaveGame.Exists(str_QuestLine))
        {
            // With no stored target, QuestLineManager is reset and its initial target is saved.
            Singleton<QuestLineManager>.Instance.SetTargetScene( SaveGame.Load<int>(str_QuestLine));
        }
        else
        {
            Singleton<QuestLineManager>.Instance.Init();
            Save_QuestTarget();
        }
    }

    #endregion

    /// <summary>
    /// When the marker exists, NPC data is reset and then each NPC_i key is read for the current
    /// NpcProgress length; otherwise defaults are built and saved.
    /// </summary>
    public void Load_NPCProgress_ALL(){
        if(SaveGame.Exists(str_NPCSaveCheck))
        {
            Singleton<Manager_NPCProgress>.Instance.InitNPCData();
            int _temp = Singleton<Manager_NPCProgress>.Instance.NpcProgress.Length;
            for (int i = 0; i < _temp; i++)
            {
                sb.Remove(0, sb.Length);
                sb.AppendFormat(str_NPCProgress, i);
                Singleton<Manager_NPCProgress>.Instance.SetLoadNPCData( i, SaveGame.Load<SaveNPCProgress>(sb.ToString()));
            }
        }
        else
        {
            Singleton<Manager_NPCProgress>.Instance.InitNPCData();
            Save_NPCProgress_ALL();
        }
    }

    /// <summary>
    /// Fills the base snapshot and the live arrays with new-game values: play time 0, scene
    /// Opening_1, start position 0, weapon 0 and the Lilly_Soul form; tutorial and quest state are
    /// reset as well.
    /// </summary>
    private void InitSaveData()
    {
        saveBase.b_IsNewGame = true;
        saveBase.i_PlayTime = 0;
        InitPlayTime();
        saveBase.str_SaveScene = "Opening_1";
        saveBase.i_StartPosition = 0;
        saveBase.i_LastWeapon = 0;
        saveBase.i_LastForm = (int)PlayerMover.PlayerType.Lilly_Soul;

        InitAbilities();
        InitImportantItems();
        InitFlowerItems();
        InitWeaponItems();
        InitKillBoss();
        Singleton<TutorialManager>.Instance.InitTutorial();
        Singleton<QuestLineManager>.Instance.Init();
    }
    private void InitSavePassive()
    {
        savePassive.i_SP = 0;
        InitPassive();
    }
    /// <summary>
    /// Each Init* helper resets the owning manager first and then copies its fresh values into the
    /// snapshot, so snapshot and manager agree.
    /// </summary>
    private void InitSaveShopitem()
    {
        Singleton<ItemSellerData>.Instance.InitALL();
        saveShopitem.i_BoughtPotion = Singleton<ItemSellerData>.Instance.GetPotionLevel();
        saveShopitem.i_BoughtHP = Singleton<ItemSellerData>.Instance.GetHPLevel();
        saveShopitem.i_BoughtMP = Singleton<ItemSellerData>.Instance.GetMPLevel();
    }
    private void InitSaveCoin()
    {
        InitCoin();
    }
    private void InitSaveMapitem()
    {
        Singleton<MapSellerManager>.Instance.InitALL();
        saveMapitem.ba_BoughtMap = Singleton<MapSellerManager>.Instance.GetChapterDetailMaps();
    }
    private void InitSaveFugitive()
    {
        Singleton<UserData_WorldMap>.Instance.InitFugitive();
        saveFugitive.ia_FugitiveRunners = Singleton<UserData_WorldMap>.Instance.GetRunnerFugitive();
        saveFugitive.ia_ReceiveRunners = Singleton<UserData_WorldMap>.Instance.GetRunnerReceive();
        saveFugitive.ia_TalkRunners = Singleton<UserData_WorldMap>.Instance.GetRunnerTalk();
    }
    private void InitSaveMapvisit()
    {
        Singleton<UserData_WorldMap>.Instance.InitVisitMap();
        saveMapvisit.ia_VisitMap = Singleton<UserData_WorldMap>.Instance.GetSaveVisitMap();
        saveMapvisit.ia_VisitSecretArea = Singleton<UserData_WorldMap>.Instance.GetSecretArea();
    }
    private void InitSaveObject()
    {
        Singleton<ObjectManager>.Instance.InitALL();
        saveObject.ia_DestroyObjects = Singleton<ObjectManager>.Instance.GetDestroyObjects();
        saveObject.ia_UseSPTombs = Singleton<ObjectManager>.Instance.GetUseSPTombs();
    }

    /// <summary>
    /// Defaults: full SFX and BGM volume, Korean language, resolution index 0, full screen and
    /// VSync on.
    /// </summary>
    private void Init_SaveOptionSetting()
    {
        saveOptionSetting.f_soundVolume = 1f;
        saveOptionSetting.f_BGMVolume = 1f;
        saveOptionSetting.i_LangType = (int)LangType.Kor;
        saveOptionSetting.i_ResolType = 0;
        saveOptionSetting.b_FullScreen = true;
        saveOptionSetting.b_VSync = true;
    }

    /// <summary>
    /// Twenty ability slots, with only the first three enabled on a new game.
    /// </summary>
    private void InitAbilities()
    {
        playerstatusdata.b_AbilityEnabled = new PlayerData.EnabledItem[20];
        for (int i = 0; i < 20; i++)
        {
            playerstatusdata.b_AbilityEnabled[i].b_Enabled = false;
        }
        playerstatusdata.b_AbilityEnabled[0].b_Enabled = true;
        playerstatusdata.b_AbilityEnabled[1].b_Enabled = true;
        playerstatusdata.b_AbilityEnabled[2].b_Enabled = true;
    }
    private bool[] GetAbilities()
    {
        bool[] _arr = new bool[playerstatusdata.b_AbilityEnabled.Length];
        for (int i = 0; i < _arr.Length; i++)
        {
            _arr[i] = playerstatusdata.b_AbilityEnabled[i].b_Enabled;
        }
        return _arr;
    }

    /// <summary>
    /// Creates a new array sized to the saved flags and sets only b_Enabled on each entry.
    /// </summary>
    private void SetAbilities(bool[] _array)
    {
        playerstatusdata.b_AbilityEnabled = new PlayerData.EnabledItem[_array.Length];
        for (int i = 0; i < _array.Length; i++)
        {
            playerstatusdata.b_AbilityEnabled[i].b_Enabled = _array[i];
        }
    }

    private void InitImportantItems()
    {
        // Seven important-item slots, all disabled; InitFlowerItems builds seven flower slots the
        // same way.
        playerstatusdata.Item_Importantdata = new ItemData[7];
        for (int i = 0; i < 7; i++)
        {
            playerstatusdata.Item_Importantdata[i].b_ItemEnabled = false;
        }
    }
    private bool[] GetImportantItems()
    {
        bool[] _arr = new bool[playerstatusdata.Item_Importantdata.Length];
        for (int i = 0; i < _arr.Length; i++)
        {
            _arr[i] = playerstatusdata.Item_Importantdata[i].b_ItemEnabled;
        }
        return _arr;
    }
    private void SetImportantItems(bool[] _array)
    {
        playerstatusdata.Item_Importantdata = new ItemData[_array.Length];
        for (int i = 0; i < _array.Length; i++)
        {
            playerstatusdata.Item_Importantdata[i].b_ItemEnabled = _array[i];
        }
    }
    private void InitFlowerItems()
    {
        playerstatusdata.item_Flowerdata = new ItemData[7];
        for (int i = 0; i < 7; i++)
        {
            playerstatusdata.item_Flowerdata[i].b_ItemEnabled = false;
        }
    }
    private bool[] GetFlowerItems()
    {
        bool[] _arr = new bool[playerstatusdata.item_Flowerdata.Length];
        for (int i = 0; i < _arr.Length; i++)
        {
            _arr[i] = playerstatusdata.item_Flowerdata[i].b_ItemEnabled;
        }
        return _arr;
    }
    private void SetFlowerItems(bool[] _array)
    {
        playerstatusdata.item_Flowerdata = new ItemData[_array.Length];
        for (int i = 0; i < _array.Length; i++)
        {
            playerstatusdata.item_Flowerdata[i].b_ItemEnabled = _array[i];
        }
    }

    /// <summary>
    /// Eight weapon slots, all locked at start.
    /// </summary>
    private void InitWeaponItems()
    {
        playerstatusdata.b_WeaponEnabled = new PlayerData.EnabledItem[8];
        for (int i = 0; i < 8; i++)
        {
            playerstatusdata.b_WeaponEnabled[i].b_Enabled = false;
        }
    }
    private bool[] GetWeaponItems()
    {
        bool[] _arr = new bool[playerstatusdata.b_WeaponEnabled.Length];
        for (int i = 0; i < _arr.Length; i++)
        {
            _arr[i] = playerstatusdata.b_WeaponEnabled[i].b_Enabled;
        }
        return _arr;
    }
    private void SetWeaponItems(bool[] _array)
    {
        playerstatusdata.b_WeaponEnabled = new PlayerData.EnabledItem[_array.Length];
        for (int i = 0; i < _array.Length; i++)
        {
            playerstatusdata.b_WeaponEnabled[i].b_Enabled = _array[i];
        }
    }

    private void InitKillBoss()
    {
        n_EventMonsterActive = new bool[30];
    }
    /// <summary>
    /// Returns the live array rather than a copy, so the base snapshot shares it until it is
    /// replaced.
    /// </summary>
    private bool[] GetKillBoss()
    {
        return n_EventMonsterActive;
    }
    /// <summary>
    /// Copies the saved flags into a new array of the saved length.
    /// </summary>
    private void SetKillBoss(bool[] _array)
    {
        n_EventMonsterActive = new bool[_array.Length];
        for (int i = 0; i < _array.Length; i++)
        {
            n_EventMonsterActive[i] = _array[i];
        }
    }

    private void InitCoin()
    {
        playerstatusdata.n_CurrentCoin = 0;
    }
    private int GetCoin()
    {
        return playerstatusdata.n_CurrentCoin;
    }
    private void SetCoin(int _coin)
    {
        playerstatusdata.n_CurrentCoin = _coin;
    }

    private void InitPassive()
    {
        // Twenty-four passive slots, all off; indexes 5 and 16 raise the potion maximum.
        playerstatusdata.b_SpecificEnabled = new PlayerData.EnabledItem[24];
        for (int i = 0; i < 24; i++)
        {
            playerstatusdata.b_SpecificEnabled[i].b_Enabled = false;
        }
    }
    private bool[] GetPassive()
    {
        bool[] _arr = new bool[playerstatusdata.b_SpecificEnabled.Length];
        for (int i = 0; i < _arr.Length; i++)
        {
            _arr[i] = playerstatusdata.b_SpecificEnabled[i].b_Enabled;
        }
        return _arr;
    }
    private void SetPassive(bool[] _array)
    {
        playerstatusdata.b_SpecificEnabled = new PlayerData.EnabledItem[_array.Length];
        for (int i = 0; i < _array.Length; i++)
        {
            playerstatusdata.b_SpecificEnabled[i].b_Enabled = _array[i];
        }
    }

    /// <summary>
    /// Indexes past the end of the array are ignored silently; otherwise the flag is set to
    /// b_State.
    /// </summary>
    public void SetPlayerDataAbility(int n_AbilityNo, bool b_State)
    {
        if (n_AbilityNo >= playerstatusdata.b_AbilityEnabled.Length)
        {
            return;
        }
        if (b_State)
        {
            playerstatusdata.b_AbilityEnabled[n_AbilityNo].b_Enabled = true;
        }
        else
        {
            playerstatusdata.b_AbilityEnabled[n_AbilityNo].b_Enabled = false;
        }
    }
    /// <summary>
    /// Same bound check and assignment as SetPlayerDataAbility, applied to the passive flags.
    /// </summary>
    public void SetPlayerDataSpecific(int n_SpecificNo, bool b_State)
    {
        if (n_SpecificNo >= playerstatusdata.b_SpecificEnabled.Length)
        {
            return;
        }
        if (b_State)
        {
            playerstatusdata.b_SpecificEnabled[n_SpecificNo].b_Enabled = true;
        }
        else
        {
            playerstatusdata.b_SpecificEnabled[n_SpecificNo].b_Enabled = false;
        }
    }

    /// <summary>
    /// An index past the array end is only logged and changes nothing.
    /// </summary>
    private void SetMonsterDead(int n_EventNo, bool b_EventState)
    {
        if (n_EventNo >= n_EventMonsterActive.Length)
        {
            Debug.Log("배열 초과함");
        }
        else if (b_EventState)
        {
            n_EventMonsterActive[n_EventNo] = true;
        }
        else
        {
            n_EventMonsterActive[n_EventNo] = false;
        }
    }

    /// <summary>
    /// Public wrappers that clear or set one monster event flag.
    /// </summary>
    public void SD_MonsterFalse(int _EventNo)
    {
        SetMonsterDead(_EventNo, false);
    }
    public void SD_MonsterTrue(int _EventNo)
    {
        SetMonsterDead(_EventNo, true);
    }

    /// <summary>
    /// The NPC page refresh runs on every call; the disabler refresh runs only when an
    /// EventDisableManager instance exists.
    /// </summary>
    public void SetProgress(int n_ProgressChangeTo)
    {
        n_Progress = n_ProgressChangeTo;

        Singleton<NPCManager>.Instance.InitNPCPage();
        if(EventDisableManager.Instance)
            Singleton<EventDisableManager>.Instance.SetDisabler();
    }

    public void ChangeLastWeapon(e_WeaponType _lastweapon)
    {
        LastWeaponType = _lastweapon;
    }





    #region 몬스터 리스폰

    /// <summary>
    /// Inspector-editable respawn table nested as chapter, then stage, then monster, each monster
    /// holding an array of spawn position numbers.
    /// </summary>
    [System.Serializable]
    public struct MonsterReSpawn_Chapter
    {
        public MonsterReSpawn_Stage[] spawnstage;
    }
    [System.Serializable]
    public struct MonsterReSpawn_Stage
    {
        public MonsterReSpawn_Monster[] spawnmonster;
    }
    [System.Serializable]
    public struct MonsterReSpawn_Monster
    {
        public int[] spawnpos;
    }


    #endregion


    /// <summary>
    /// Only writes a log message; no data is changed.
    /// </summary>
    public void DataError()
    {
        Debug.Log("데이터 이상함. 나중에 튕기게 하던지 초기화시키던지 무시하던지 알아서");
    }
}
