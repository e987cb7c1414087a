/*
 * Builds every design table once, when the singleton is constructed, and then answers lookups from
 * it. Each JSON file below Assets/Data is handled by its file name. A T_DesignData name becomes a
 * table of rows keyed by SN. Any other name is written, by reflection, into the instance field of
 * that name. Only after all files are read does the constructor derive the hero map, the item and
 * skill lists, the sorted stage list and the level-up drop lists. Lookups read those tables and
 * lists. The run-time part keeps the unlocked scenes, selected skills and drop weights that
 * callers set during play, and some methods also read GameData.Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

/// <summary>
/// The design tables and the run-time data built from them.
/// Loaded at construction from the folder Assets/Data beside the program, one JSON file a table:
/// - "&lt;T_DesignData name&gt;.json": an array of rows, kept by SN (GetDesignDataBaseBySN);
/// - "&lt;field name&gt;.json": the value of that field of this class.
/// A row may name its class with "$type" (a subclass of the table's row class).
/// </summary>
public class GameRunTimeData
{
    /// <summary>
    /// Shared by every read here: IncludeFields lets the deserializer fill public fields, not only
    /// properties. The enum converter lets enum values appear in the files as names as well as
    /// numbers.
    /// </summary>
    public static readonly JsonSerializerOptions s_aJsonOptions = new JsonSerializerOptions
    {
        IncludeFields = true,
        Converters = { new JsonStringEnumConverter() },
    };

    /// <summary>
    /// Gives the row class for each table; ReadRow uses it unless a row names its own class. The
    /// constructor indexes this map by each table file's enum value, so a new table file needs an
    /// entry here.
    /// </summary>
    private static readonly Dictionary<T_DesignData, Type> s_mapRowType = new Dictionary<T_DesignData, Type>
    {
        { T_DesignData.Skill, typeof(SkillData) },
        { T_DesignData.Item, typeof(ItemData) },
        { T_DesignData.PlayerPawn, typeof(DesignPlayerPawnData) },
        { T_DesignData.DesignEnemyPawnData, typeof(DesignEnemyPawnData) },
        { T_DesignData.Talent, typeof(DesignTalentData) },
        { T_DesignData.BuffData, typeof(SpecialBuffData) },
        { T_DesignData.TaskMain, typeof(DesignTaskMainData) },
        { T_DesignData.Temple, typeof(DesignTempleData) },
        { T_DesignData.DriftingBottle, typeof(DesignDriftingBottleData) },
        { T_DesignData.ChuangguanName, typeof(DesignChuangguanLvData) },
        { T_DesignData.Guidedata, typeof(Guidedataconfig) },
        { T_DesignData.SceneLinkMonster, typeof(SceneLinkMonster) },
        { T_DesignData.E_DropItem, typeof(DesignDropItemData) },
        { T_DesignData.E_SceneShop, typeof(DesignSceneShopData) },
        { T_DesignData.E_SceneShopSummon, typeof(DesignSceneShopSummon) },
        { T_DesignData.E_DESIGNDATA_GOUFEISCENE, typeof(DesignGouFeiSceneData) },
        { T_DesignData.E_DESIGNDATA_GOUFEI_CONFIG, typeof(DesignGouFeiConfig) },
    };

    public static GameRunTimeData Instance { get { return Singleton<GameRunTimeData>.Instance; } }

    /// <summary>
    /// Holds one map from SN to row per table. GetLtDesignDataBaseByType adds an empty map for a
    /// type that had no file, so every lookup finds a map.
    /// </summary>
    private readonly Dictionary<T_DesignData, Dictionary<int, DesignDataBase>> m_mapDesignData = new Dictionary<T_DesignData, Dictionary<int, DesignDataBase>>();

    // tables read from files named after the field
    public ConfigData m_aConfigData = new ConfigData();
    /// <summary>
    /// Read by GetSkillLvUpCardNumAndGold. Like the fields below, its initializer stays when no
    /// file has its name, and a file of that name replaces the whole value.
    /// </summary>
    public ConfigSkillHeroData m_aConfigSkillHeroData = new ConfigSkillHeroData();
    public List<GuideDataList> m_ltGuideDataList = new List<GuideDataList>();
    public List<DesignSigninData> m_ltSigninData = new List<DesignSigninData>();
    public List<DesignWordLvData> m_ltWordLvData = new List<DesignWordLvData>();
    public List<DesignChengJiu> m_ltChengJiu = new List<DesignChengJiu>();
    public List<DesignChallengeFactor> m_ltChallengeFactor = new List<DesignChallengeFactor>();
    public List<ChallengeFinishCondition> m_ltChallengeFinishCondition = new List<ChallengeFinishCondition>();
    /// <summary>
    /// Private fields are filled too, because the constructor's field lookup includes non-public
    /// ones.
    /// </summary>
    private List<DesignItemDrop> m_ltItemDrop = new List<DesignItemDrop>();
    private List<DesignChallangeQuality> m_ltChallangeQuality = new List<DesignChallangeQuality>();
    private List<SkillBreak> m_ltSkillBreak = new List<SkillBreak>();
    private List<DesignPreLoad> m_ltDesignPreLoad = new List<DesignPreLoad>();
    /// <summary>
    /// Text by ID for GetLanguageData; its file is a JSON object whose property names are the
    /// integer IDs.
    /// </summary>
    private Dictionary<int, string> m_mapLanguage = new Dictionary<int, string>();
    /// <summary>
    /// Text by error code for GetNetLanguageData, read the same way as the language map.
    /// </summary>
    private Dictionary<int, string> m_mapNetLanguage = new Dictionary<int, string>();
    /// <summary>
    /// IDs into m_mapLanguage that GetTips picks from.
    /// </summary>
    private List<int> m_ltTips = new List<int>();

    // fight tables (files named after the field)
    public List<CopeSceneData> ltWujingCopeSceneData = new List<CopeSceneData>();
    public BossCopeSceneList m_aBossCopeSceneList = new BossCopeSceneList();
    public Dictionary<int, List<DesignSceneMapData>> m_mapSceneMapData = new Dictionary<int, List<DesignSceneMapData>>();
    public List<BuffDataRealBase> ltRealWuJinDeBuff = new List<BuffDataRealBase>();
    public List<BuffDataRealBase> ltRealWuJinTiaozhanBuff = new List<BuffDataRealBase>();
    public Dictionary<int, int> map_RealWuJinTiaozhanBuffCount = new Dictionary<int, int>();
    public List<BuffDataRealBase> ltTaFangRandmoBuff = new List<BuffDataRealBase>();
    public List<SpecialBuffData> m_ltSpeciaBuffData1 = new List<SpecialBuffData>();
    public List<SpecialBuffData> m_ltSpeciaBuffData2 = new List<SpecialBuffData>();
    public List<int> ltMapData = new List<int>();
    public List<int> m_ltRandomNormalCopeSceneSN = new List<int>();
    public List<int> m_ltRandomHeroData = new List<int>();
    public List<int> m_ltTwoBossPath = new List<int>();
    public List<int> arrGouFeiPath = new List<int>();
    public List<int> arrDaluandouPath = new List<int>();
    public List<int> arrDaluandouSkillSN = new List<int>();
    public List<int> arrDaluandouPlayerSkillSN = new List<int>();
    public List<int> arrTaFangPuTongPath = new List<int>();
    public List<int> arrTaFangJinyingPath = new List<int>();
    public List<int> arrTaFangBossPath = new List<int>();
    public List<int> arrTaFangSkillSN = new List<int>();

    // built from the tables
    public Dictionary<int, DesignPlayerPawnData> m_aAllHeroData = new Dictionary<int, DesignPlayerPawnData>();
    /// <summary>
    /// Filled from the Skill table by its flags; a skill with both bPlayerSkill and bGodSkill set
    /// is in both lists.
    /// </summary>
    public List<SkillData> PlayerSkill = new List<SkillData>();
    public List<SkillData> RandomGodSkill = new List<SkillData>();
    public List<ItemData> m_ltItemData = new List<ItemData>();
    /// <summary>
    /// Kept sorted by nMainLv and then nLv once loading ends.
    /// </summary>
    public List<DesignChuangguanLvData> m_ltDesignChuangguanLvData = new List<DesignChuangguanLvData>();
    /// <summary>
    /// Holds only SkillLowLvup drop rows, split between this list and the next by bHigLv.
    /// </summary>
    public List<DesignDropItemData> m_ltLowLvUpItemData = new List<DesignDropItemData>();
    public List<DesignDropItemData> m_ltHigLvUpItemData = new List<DesignDropItemData>();

    // run time
    public List<SkillData> SelectPlayerSkill = new List<SkillData>();
    /// <summary>
    /// Weights for the current layer, one per enemy type. SetSceneItemDropData replaces all four
    /// lists together, and they stay empty until it is called.
    /// </summary>
    public List<float> m_ltSceneSkillItemDrop = new List<float>();
    public List<float> m_ltSceneSkillLowLvUpItemDrop = new List<float>();
    public List<float> m_ltSceneSkillHigLvUpItemDrop = new List<float>();
    public List<float> m_ltSceneGoldItemDrop = new List<float>();
    /// <summary>
    /// Scenes whose enemies may appear. It is empty until RefreshData fills it from the save, and
    /// UnLockSceneData then grows it.
    /// </summary>
    private HashSet<int> m_setUnLockScene = new HashSet<int>();

    public GameRunTimeData()
    {
        // Subfolders are searched too and only the file name counts. Two files of the same name in
        // different folders both load, and the one read last replaces the other.
        foreach (string strPath in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Assets", "Data"), "*.json", SearchOption.AllDirectories))
        {
            string strName = Path.GetFileNameWithoutExtension(strPath);
            // The whole file is parsed first, so the same root can go either to table rows or to a
            // field.
            JsonElement aRoot = JsonDocument.Parse(File.ReadAllText(strPath)).RootElement;
            // The match is case-sensitive. A file name made only of digits also parses, as a
            // numeric enum value, and is then read as a table.
            if (Enum.TryParse(strName, out T_DesignData eType))
            {
                Dictionary<int, DesignDataBase> map = new Dictionary<int, DesignDataBase>();
                // A table file must hold a JSON array at its root.
                foreach (JsonElement e in aRoot.EnumerateArray())
                {
                    DesignDataBase a = (DesignDataBase)ReadRow(e, s_mapRowType[eType]);
                    // When two rows share an SN, the later one in the file replaces the earlier.
                    map[a.m_nSN] = a;
                }
                m_mapDesignData[eType] = map;
            }
            else
            {
                // Looks up the exact field name among this instance's public and private fields.
                FieldInfo aField = typeof(GameRunTimeData).GetField(strName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                // Uses ReadValue rather than a plain deserialize, so the items of a List field can
                // name their own class too.
                aField.SetValue(this, ReadValue(aRoot, aField.FieldType));
            }
        }

        // These passes run after all files are read, since each needs a finished table; a table
        // with no file yields an empty map and adds nothing. Add cannot meet a duplicate key,
        // because the source map is keyed by the same SN. The casts need every row, including rows
        // that name their own class, to be the mapped class or a subclass of it.
        foreach (DesignDataBase a in GetLtDesignDataBaseByType(T_DesignData.PlayerPawn).Values) m_aAllHeroData.Add(a.m_nSN, (DesignPlayerPawnData)a);
        foreach (DesignDataBase a in GetLtDesignDataBaseByType(T_DesignData.Item).Values) m_ltItemData.Add((ItemData)a);
        foreach (DesignDataBase a in GetLtDesignDataBaseByType(T_DesignData.Skill).Values)
        {
            SkillData aSkill = (SkillData)a;
            if (aSkill.bPlayerSkill) PlayerSkill.Add(aSkill);
            if (aSkill.bGodSkill) RandomGodSkill.Add(aSkill);
        }
        foreach (DesignDataBase a in GetLtDesignDataBaseByType(T_DesignData.ChuangguanName).Values) m_ltDesignChuangguanLvData.Add((DesignChuangguanLvData)a);
        // Example: rows (2,1), (1,3), (1,1) as (nMainLv, nLv) sort to (1,1), (1,3), (2,1).
        m_ltDesignChuangguanLvData.Sort((a, b) => a.nMainLv != b.nMainLv ? a.nMainLv.CompareTo(b.nMainLv) : a.nLv.CompareTo(b.nLv));
        foreach (DesignDataBase a in GetLtDesignDataBaseByType(T_DesignData.E_DropItem).Values)
        {
            DesignDropItemData aDrop = (DesignDropItemData)a;
            // Drop rows of any other item type go into neither level-up list.
            if (aDrop.eGameItemType != T_GameItemType.SkillLowLvup) continue;
            (aDrop.bHigLv ? m_ltHigLvUpItemData : m_ltLowLvUpItemData).Add(aDrop);
        }
    }

    /// <summary>
    /// Returns an instance of aType, or of the class named by the row's "$type" when the row is an
    /// object that has one. That name is looked up as a full type name in this class's assembly
    /// only. Rows that are not objects, such as the numbers of a List&lt;int&gt;, skip the check.
    /// </summary>
    private static object ReadRow(JsonElement e, Type aType)
    {
        if (e.ValueKind == JsonValueKind.Object && e.TryGetProperty("$type", out JsonElement aName))
        {
            aType = typeof(GameRunTimeData).Assembly.GetType(aName.GetString());
        }
        return e.Deserialize(aType, s_aJsonOptions);
    }

    /// <summary>
    /// Any type other than List&lt;T&gt;, such as a dictionary or a single object, is read in one
    /// call. A List&lt;T&gt; is built item by item through ReadRow. So an item of a
    /// List&lt;BuffDataRealBase&gt; that carries "$type" becomes that class and is added as it is.
    /// </summary>
    private static object ReadValue(JsonElement e, Type aType)
    {
        if (!aType.IsGenericType || aType.GetGenericTypeDefinition() != typeof(List<>)) return e.Deserialize(aType, s_aJsonOptions);
        IList lt = (IList)Activator.CreateInstance(aType);
        foreach (JsonElement a in e.EnumerateArray()) lt.Add(ReadRow(a, aType.GetGenericArguments()[0]));
        return lt;
    }

    #region design tables
    /// <summary>
    /// Never returns null: a type without a table gets a new empty map. That map is also stored, so
    /// later calls and the constructor's passes share it.
    /// </summary>
    public Dictionary<int, DesignDataBase> GetLtDesignDataBaseByType(T_DesignData eType)
    {
        Dictionary<int, DesignDataBase> map;
        if (!m_mapDesignData.TryGetValue(eType, out map))
        {
            map = new Dictionary<int, DesignDataBase>();
            m_mapDesignData[eType] = map;
        }
        return map;
    }

    /// <summary>The row nSN of a table, or null when the table has no such row of class T.</summary>
    public T GetDesignDataBaseBySN<T>(T_DesignData eType, int nSN) where T : DesignDataBase
    {
        DesignDataBase a;
        GetLtDesignDataBaseByType(eType).TryGetValue(nSN, out a);
        return a as T;
    }

    public SkillData GetSkillDataBySN(int nSN) { return GetDesignDataBaseBySN<SkillData>(T_DesignData.Skill, nSN); }

    public SceneLinkMonster GetSceneLinkMonsterBySN(int nSN) { return GetDesignDataBaseBySN<SceneLinkMonster>(T_DesignData.SceneLinkMonster, nSN); }

    public BuffDataRealBase GetRealWuJintiaozhanBuffDataBySN(int nSN) { return GetDesignDataBaseBySN<BuffDataRealBase>(T_DesignData.BuffData, nSN); }

    /// <summary>
    /// This lookup and the list lookups below scan their list in order and return the first match,
    /// or null when none matches.
    /// </summary>
    public CopeSceneData GetSubCopeSceneDataBySN(int nSN) { return ltWujingCopeSceneData.Find(a => a.m_nSN == nSN); }

    public SkillBreak GetSkillBreakDataBySN(int nSkillSN) { return m_ltSkillBreak.Find(a => a.m_nSN == nSkillSN); }

    public DesignPreLoad GetDesignPreLoad(int nSceneLinkMonsterSN) { return m_ltDesignPreLoad.Find(a => a.m_nSN == nSceneLinkMonsterSN); }

    public DesignSigninData GetDesignSigninDataByDay(int nDay) { return m_ltSigninData.Find(a => a.nDay == nDay); }

    public DesignWordLvData GetDesignWordLvDataByLv(int nLv) { return m_ltWordLvData.Find(a => a.nLv == nLv); }

    /// <summary>
    /// Reads the world level from the save in GameData, so that save must already be loaded.
    /// </summary>
    public DesignWordLvData GetCurDesignWordLv() { return GetDesignWordLvDataByLv(GameData.Instance.m_aSaveData.m_aWorldSaveData.nLv); }

    public DesignChallangeQuality GetChallangeQualityByQua(T_Quality eQua) { return m_ltChallangeQuality.Find(a => a.eQua == eQua); }

    public DesignItemDrop GetItemDropData(int nMainLv, int nLv) { return m_ltItemDrop.Find(a => a.nMainLv == nMainLv && a.nLv == nLv); }

    public DesignChuangguanLvData GetChuangguanLvData(int nMainLv, int nLv) { return m_ltDesignChuangguanLvData.Find(a => a.nMainLv == nMainLv && a.nLv == nLv); }

    /// <summary>
    /// Gives 0 when the stage list is empty. Example: rows of worlds 1, 1 and 2 give 2.
    /// </summary>
    public int GetChuangguanMaxMainLv()
    {
        int nMax = 0;
        foreach (DesignChuangguanLvData a in m_ltDesignChuangguanLvData) nMax = Math.Max(nMax, a.nMainLv);
        return nMax;
    }

    /// <summary>The number of levels of a world.</summary>
    public int GetCurChuangguanMaxStarLv(int nMainLv)
    {
        // Gives the highest nLv among the rows of that world, or 0 when the world has none. This
        // equals the number of levels only when they run from 1 without gaps. Example: levels 1, 2
        // and 3 of world 2 give 3.
        int nMax = 0;
        foreach (DesignChuangguanLvData a in m_ltDesignChuangguanLvData)
        {
            if (a.nMainLv == nMainLv) nMax = Math.Max(nMax, a.nLv);
        }
        return nMax;
    }

    /// <summary>
    /// Scans every talent row. The SNs come out in the table map's enumeration order, and a skill
    /// SN that no talent names gives an empty list.
    /// </summary>
    public List<int> GetOneSkillAllTalent(int nSkillSN)
    {
        List<int> lt = new List<int>();
        foreach (DesignDataBase a in GetLtDesignDataBaseByType(T_DesignData.Talent).Values)
        {
            if (((DesignTalentData)a).nSkillSN == nSkillSN) lt.Add(a.m_nSN);
        }
        return lt;
    }

    public int GetOneSkillByTalent(int nTalentSN)
    {
        DesignTalentData a = GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.Talent, nTalentSN);
        // Gives 0 when the talent SN has no row.
        return a == null ? 0 : a.nSkillSN;
    }

    /// <summary>Cards (m_nKey) and gold (m_nValue) for each skill level-up, by the skill's quality.</summary>
    public List<KeyValue> GetSkillLvUpCardNumAndGold(T_Quality eQua)
    {
        // Any quality not named here uses the PuTong list.
        switch (eQua)
        {
            case T_Quality.TQ_XiYou: return m_aConfigSkillHeroData.ltQua1XiYouSkillLvUpCardNumAndGold;
            case T_Quality.TQ_ShiShi: return m_aConfigSkillHeroData.ltQua1ShiShiSkillLvUpCardNumAndGold;
            case T_Quality.TQ_ChuanShuo: return m_aConfigSkillHeroData.ltQua1ChuanShuoSkillLvUpCardNumAndGold;
            default: return m_aConfigSkillHeroData.ltQua1PuTongSkillLvUpCardNumAndGold;
        }
    }
    #endregion

    #region texts
    public string GetLanguageData(int nID)
    {
        string str;
        // A missing ID gives an empty string, not null.
        return m_mapLanguage.TryGetValue(nID, out str) ? str : string.Empty;
    }

    public string GetNetLanguageData(int nErrorCode)
    {
        string str;
        return m_mapNetLanguage.TryGetValue(nErrorCode, out str) ? str : string.Empty;
    }

    /// <summary>A random loading tip.</summary>
    public string GetTips()
    {
        // Without this guard an empty tip list would be indexed at 0 and throw.
        if (m_ltTips.Count == 0) return string.Empty;
        // The int overload of Range excludes its max, so with 3 tips the index is 0, 1 or 2. A tip
        // ID with no text gives an empty string.
        return GetLanguageData(m_ltTips[UnityEngine.Random.Range(0, m_ltTips.Count)]);
    }
    #endregion

    #region player's things by type
    /// <summary>
    /// Counts what the player holds of a reward type, from GameData. The SN matters only for
    /// skills, heroes and the default item case.
    /// </summary>
    public long GetItemNumByTypeAndSN(T_ItemType eType, int nSN)
    {
        GameData aGameData = GameData.Instance;
        switch (eType)
        {
            case T_ItemType.Gold: return aGameData.GoldNum;
            case T_ItemType.RMBGold: return aGameData.DiamondNum;
            case T_ItemType.Skill: return aGameData.GetSkillCardNumBySN(nSN);
            case T_ItemType.Role:
                HeroSaveData aHero = aGameData.GetHeroBySN(nSN);
                // A hero's count is its collected cards (nExp), or 0 when the player has no such
                // hero.
                return aHero == null ? 0 : aHero.nExp;
            // Every other type is counted as an item by its SN.
            default: return aGameData.GetItemNumBySN(nSN);
        }
    }
    #endregion

    #region run time
    /// <summary>Back in the lobby: the scenes unlocked are those of the DLC scenes the player cleared.</summary>
    public void RefreshData()
    {
        // The set is built as a copy of the saved list, so UnLockSceneData never changes the save
        // data. Scenes it added before this call are dropped.
        m_setUnLockScene = new HashSet<int>(GameData.Instance.m_aSaveData.m_aDLCSceneSaveData.ltUnLockSN);
    }

    /// <summary>
    /// Adds to the current set only; SNs already present are ignored.
    /// </summary>
    public void UnLockSceneData(List<int> ltSceneSN) { m_setUnLockScene.UnionWith(ltSceneSN); }

    /// <summary>An enemy appears when it needs no scene or its scene is unlocked.</summary>
    public bool HasUnLockMonstet(int nSN)
    {
        DesignEnemyPawnData a = GetDesignDataBaseBySN<DesignEnemyPawnData>(T_DesignData.DesignEnemyPawnData, nSN);
        // nUnLockSceneSN 0 means no scene is needed, and an SN with no enemy row gives false.
        // Example: an enemy needing scene 5 appears only after 5 is in the set.
        return a != null && (a.nUnLockSceneSN == 0 || m_setUnLockScene.Contains(a.nUnLockSceneSN));
    }

    /// <summary>Starts the skill list of the next fight (the caller then adds the skills).</summary>
    public void SetSelectPlayerSkill() { SelectPlayerSkill = new List<SkillData>(); }

    /// <summary>Drop weights of this layer, by enemy type: skills, low/high level-up items, gold.</summary>
    public void SetSceneItemDropData(List<float> ltSkill, List<float> ltLowLvUp, List<float> ltHigLvUp, List<float> ltGold)
    {
        // The lists are kept as given, not copied, so the caller's later changes to them show
        // here.
        m_ltSceneSkillItemDrop = ltSkill;
        m_ltSceneSkillLowLvUpItemDrop = ltLowLvUp;
        m_ltSceneSkillHigLvUpItemDrop = ltHigLvUp;
        m_ltSceneGoldItemDrop = ltGold;
    }
    #endregion
}
