/*
 * Holds plain row classes for the design tables and config files: public fields only, with no
 * behavior beyond KeyValue's constructors. Rows deriving from DesignDataBase are identified by
 * m_nSN, which other code matches with List.Find. For example, ChallengeDataManager joins a save's
 * factor and finish-condition SNs to DesignChallengeFactor and ChallengeFinishCondition rows, and
 * ChengJiuManager records the SNs of the DesignChengJiu rows it grants. In a new instance, list
 * fields with an initializer start empty, while list and object fields without one start null.
 */
using System.Collections.Generic;

// Rows of the design tables (Assets/Data/*.json); only the columns the code reads.

public class DesignDataBase
{
    /// <summary>
    /// Lookups by this value use Find, which returns the first match. If two rows share one SN, the
    /// second can't be reached through such lookups.
    /// </summary>
    public int m_nSN;
}

public class KeyValue
{
    public int m_nKey;
    /// <summary>
    /// ChengJiuManager adds skill-use totals here as floats and casts them to int when checking,
    /// which drops any fraction.
    /// </summary>
    public float m_nValue;

    /// <summary>
    /// Declaring the two-argument constructor removes C#'s implicit parameterless one, so this
    /// empty constructor keeps new KeyValue() available.
    /// </summary>
    public KeyValue()
    {
    }

    public KeyValue(int nKey, float fValue)
    {
        m_nKey = nKey;
        m_nValue = fValue;
    }
}

public class CommonItemClass
{
    public T_ItemType type;
    public int sn;
    public float num;
    public int lv;
}

public class SkillData : DesignDataBase
{
    public string m_strSkillName;
    public int nShowNameID;
    public T_Quality m_eQuality;
    public string SkillIconPath;
    public List<T_Random_SkillType> ltRandom_SkillType = new List<T_Random_SkillType>();
    public List<string> arrSkillLvDes = new List<string>();
    public string strSPDescribe;
    public int nSoltMaxNum;
    public float m_fCD;
    public int m_nMagicCost;
    public bool bPlayerSkill;
    public bool bGodSkill;
}

public class ItemData : DesignDataBase
{
    public string m_strItemName;
    public int nShowNameID;
    public T_Quality m_eQuality;
    public string IconPath;
    public int nSortLv;
    public bool bMeterial;
    public string strDescribe;
    public string strDouBiDescribe;
}

public class DesignPawnData : DesignDataBase
{
    public string m_strItemName;
    public int nShowNameID;
    public string m_astrMolude;
}

public class HeroTalentData
{
    public List<KeyValue> ltAttribute = new List<KeyValue>();
    public string NextDes;
    public float NextValue;
}

public class DesignPlayerPawnData : DesignPawnData
{
    public T_Quality m_eQuality;
    public string m_aStrIcon;
    public string strBigIcon;
    public string strMiniIcon;
    public string ltStory;
    public float m_nMaxHp;
    public float m_nMaxAttack;
    public float m_nMaxMp;
    public int m_nRevertMp;
    public float m_nCrit;
    public float m_nCritValue;
    public float m_nAttackSpeed;
    public float m_nMoveSpeed;
    public List<CommonItemClass> ltUpItem = new List<CommonItemClass>();
    public List<HeroTalentData> ltHeroTalentData = new List<HeroTalentData>();
}

public class DesignEnemyPawnData : DesignPawnData
{
    public int controltype;
    public string strUIAni;
    // the DLC scene whose clearing unlocks this enemy (0: always there)
    public int nUnLockSceneSN;
}

public class DesignTalentData : DesignDataBase
{
    public string strShowName;
    public int nShowNameID;
    public T_Quality eQuality;
    public int nType;
    public int nSkillSN;
}

public class DesignTaskDailyData : DesignDataBase
{
    public T_TaskType eTaskType;
    public int nShowNameID;
    public List<int> ltFinishConditionSN = new List<int>();
    public int nFinishCondition_Count;
    public List<CommonItemClass> ltReward = new List<CommonItemClass>();
}

/// <summary>
/// This class adds nothing, so main and daily task rows share one shape; T_DesignData likewise
/// gives TaskMain and TaskDaily a single value.
/// </summary>
public class DesignTaskMainData : DesignTaskDailyData
{
}

public class DesignTempleData : DesignDataBase
{
    public string strName;
    public int nShowNameID;
    public string strIconPath;
    public string strDescribe;
    public string strCondition;
    public bool bPercentage;
    public T_TempleType eTempleType;
    public T_BaseCharacterAttribute aBaseCharacterAttribute;
    public List<float> ltValue = new List<float>();
    public List<CommonItemClass> ltDivineCoinNum = new List<CommonItemClass>();
}

public class DesignDriftingBottleData : DesignDataBase
{
    public T_Quality eQua;
    public double nTime;
    public string sPath;
    public string sFinishPath;
    public int nDriftingBottleRewardSN;
}

public class DesignChuangguanLvData : DesignDataBase
{
    public int nMainLv;
    public int nLv;
    public int nLayer;
    public List<int> ltInitHp = new List<int>();
    public List<int> ltInitAttack = new List<int>();
    public List<int> ltAddHp = new List<int>();
    public List<int> ltAddAttack = new List<int>();
    public List<int> ltGuaiWuSN = new List<int>();
    /// <summary>
    /// This and every list below it in this row have no initializer, unlike the lists above.
    /// </summary>
    public List<CommonItemClass> ltItem;
    public List<int> ltSkillSN;
    public List<int> ltSkillNum;
    public List<int> ltModularSN;
    public List<string> ltModularStr;
    public List<int> unLockSkill;
    public List<int> ltRandomUnLockSkillSN;
    public List<int> unLockLowSpBuff;
    public List<int> unLockHSpBuff;
}

public class GuideItemData
{
    public List<CommonItemClass> ltItem = new List<CommonItemClass>();
}

public class Guidedataconfig : DesignDataBase
{
    public List<int> ltSkill = new List<int>();
    public List<GuideItemData> chouka1 = new List<GuideItemData>();
}

public class GuideData
{
    public string m_aParentSelectName;
    public string m_aSelectName;
    public string m_aTalk;
    public T_Dir m_eDir;
    public bool bNeedTouch;
    public bool bPause;
}

public class GuideDataList
{
    public T_GuideStep m_eType;
    public bool bNeedClose;
    public List<GuideData> m_ltGuideData = new List<GuideData>();
}

public class DesignDropItemData : DesignDataBase
{
    public T_GameItemType eGameItemType;
    public int nItemSN;
    // a high level-up item (else low), for SkillLowLvup drops
    public bool bHigLv;
}

public class DesignSceneShopData : DesignDataBase
{
    public List<T_SceneShop> ltSort = new List<T_SceneShop>();
    public List<int> m_ltItem = new List<int>();
    public int nItemPrice;
    public List<int> m_ltBuff = new List<int>();
    public List<int> ltBuffPrice = new List<int>();
    public List<int> m_ltSPBuff = new List<int>();
    public List<int> ltSPBuffPrice = new List<int>();
}

public class DesignSceneShopSummon : DesignDataBase
{
    public int nPrice;
}

public class DesignGouFeiSceneData : DesignDataBase
{
    public string m_strMapPreferName;
    public List<SceneSpSkillData> ltSceneSpSkillData;
}

public class DesignGouFeiConfig : DesignDataBase
{
    public int nRefreshItemSecend;
    public List<int> ltItemSN = new List<int>();
    /// <summary>
    /// ltItemSN is the only list in this row that starts empty; the others are null in a new
    /// instance.
    /// </summary>
    public List<int> ltSceneItem;
    public List<float> ltRefreshItemSkillW;
    public List<int> ltRandomBuff;
    public List<int> ltRandomTianFu;
    public List<int> ltRandomSpBuff;
}

public class DesignSceneMapData : DesignDataBase
{
    public string m_strmapprePath;
    /// <summary>
    /// Neither list has an initializer, so both start null.
    /// </summary>
    public List<int> ltPuTong;
    public List<int> ltJingYin;
}

public class DesignPreLoad : DesignDataBase
{
    public List<string> ltScene = new List<string>();
}

public class DesignSigninData
{
    public int nDay;
    /// <summary>
    /// reward starts null in a new instance.
    /// </summary>
    public CommonItemClass reward;
}

public class DesignWordLvData
{
    public int nLv;
    public float nMaxExp;
    public int nHeroMaxLv;
    public int nSkillMaxLv;
}

public class DesignChallangeQuality
{
    public T_Quality eQua;
    public float rewardScale;
}

public class DesignItemDrop
{
    public int nMainLv;
    public int nLv;
    public int nCountSkill;
    public int m_nskill1;
    public int m_nskill2;
    public int nCountLowLvItem;
    public int m_nskilllowlvitem1;
    public int m_nskilllowlvitem2;
    public int nCountHigLvItem;
    public int m_nskillhiglvitem1;
    public int m_nskillhiglvitem2;
    public float fskillhiglvitemw1;
    public float fskillhiglvitemw2;
    public float fskillhiglvitemw3;
    public int nCountGold;
    public int m_ngolditem1;
    public int m_ngolditem2;
    public float m_ngoldscale;
    // drop counts by enemy type (0 normal, 1 elite, 2 boss, 3 boss from layer 30, 4 from layer 45)
    public List<int> ltSkill = new List<int>();
    public List<int> ltskilllowlvitem = new List<int>();
    public List<int> ltskillhiglvitem = new List<int>();
    public List<int> ltGold = new List<int>();
}

public class BreakSkillUpData
{
    public int nWorldExp;
    public int nSolt;
    public string m_sSkillBreakTypeName;
    public float m_fSkillBreakUpValue;
    /// <summary>
    /// In a new instance this list is null, while ltReward starts empty.
    /// </summary>
    public List<KeyValue> ltAddBaseCharacterAttribute;
    public float m_fAddBaseCharacterAttribute;
    // what the break gives into the bag
    public List<CommonItemClass> ltReward = new List<CommonItemClass>();
}

public class SkillBreak : DesignDataBase
{
    // talent slots before the first break
    public int nInitSolt;
    // ltUpData[n]: what the break from level n to n+1 gives
    public List<BreakSkillUpData> ltUpData = new List<BreakSkillUpData>();
}

public class BreakSkillUpItem
{
    public List<CommonItemClass> ltNeedItem = new List<CommonItemClass>();
}

public class HeroLvUpNeed
{
    public List<CommonItemClass> ltItem = new List<CommonItemClass>();
}

public class OpenBagConst
{
    public List<CommonItemClass> openBagCost = new List<CommonItemClass>();
    public float discount;
}

/// <summary>Challenge factor: a positive (m_aPlus) or negative (m_aSub) rule of a challenge.</summary>
public class FactorData
{
    /// <summary>
    /// GetCurFactorData and HasFactorDataTypeKey test this field. A factor whose m_aFactorData is
    /// null never matches.
    /// </summary>
    public T_FactorDataType m_eFactorDataType;
    public List<int> ltSN = new List<int>();
    public float fValue;
    // the factor acts on the player (not on the enemies)
    public bool bPlayer;
}

/// <summary>
/// GetChallengeData puts each factor listed in a save into m_aPlus when bPlus is set, and into
/// m_aSub otherwise. A later factor of the same sign replaces an earlier one, and an SN with no
/// matching row is skipped.
/// </summary>
public class DesignChallengeFactor : DesignDataBase
{
    // a positive factor (else negative)
    public bool bPlus;
    public string strShowName;
    public int nShowNameID;
    public FactorData m_aFactorData;
}

/// <summary>
/// A condition is joined to a challenge by matching m_nSN to the save's nFinishConditionSN. If
/// nothing matches, m_aFinishCondition is null and both finish-condition queries return nothing.
/// </summary>
public class ChallengeFinishCondition : DesignDataBase
{
    public string strShowName;
    public int nShowNameID;
    public ChallengeCopeType m_eChallengeCopeType;
    public T_ChallengeFinishConditionType m_eFinishConditionType;
    public float fValue;
}

/// <summary>Achievement: reached when the counter of its kind gets to nCount.</summary>
public class DesignChengJiu : DesignDataBase
{
    /// <summary>
    /// Check compares this field and nParam exactly. UseSkill rows are checked with the skill SN as
    /// parameter. LeijiDlcVictory rows are checked either with a scene SN and count 1, or with 0
    /// and the number of distinct scenes won.
    /// </summary>
    public T_ChengJiuType eType;
    // boss type or DLC scene for those kinds, else 0
    public int nParam;
    /// <summary>
    /// A row is granted once the counter is at least this value. A LianxuDengLu row with 7 is
    /// granted on the seventh day in a row and stays granted after the streak resets.
    /// </summary>
    public int nCount;
}

public enum T_ChengJiuType
{
    /// <summary>
    /// Members are numbered from 0 by position: LeijiDengLu is 0 and UseSkill is 7.
    /// </summary>
    LeijiDengLu,
    LianxuDengLu,
    LeijiChuangGuanVictory,
    LeijiDaLuanDouVictory,
    LeijiTaFangVictory,
    LeijiBossVictory,
    LeijiDlcVictory,
    UseSkill,
}

/// <summary>Numbers of the game (Assets/Data/m_aConfigData.json).</summary>
public class ConfigData
{
    public int nNeedFinishTaskNum;
    public int nShenShiItemSN;
    public float fItemDropStepW;
    public float fRandomGold;
    public float fStartRandomEnemy;
    public float fStepSubW;
    public int nStartSpawnR;
    public int nEndSpawnR;
    public List<int> ltFanPaiW = new List<int>();
    public List<float> ltSceneSkillLvUpLowDropw = new List<float>();
    public List<float> ltSceneSkillLvUpHigDropw = new List<float>();
    public List<int> ltSpBuffWeight = new List<int>();
    public List<ItemRandomWeight> ltSpeiceWeight = new List<ItemRandomWeight>();
    /// <summary>
    /// openBagConst starts as a non-null, empty OpenBagConst.
    /// </summary>
    public OpenBagConst openBagConst = new OpenBagConst();
    public int TaFangAddMoShi;
    public List<int> ltTaFangAddHp = new List<int>();
    public List<int> ltTaFangAddAttack = new List<int>();
    public int TaFang30LayerScale;
    public int TaFang40LayerScale;
}

/// <summary>Skill and hero growth numbers (Assets/Data/m_aConfigSkillHeroData.json).</summary>
public class ConfigSkillHeroData
{
    // m_nKey: cards, m_nValue: gold, for going up from level index+1
    public List<KeyValue> ltQua1PuTongSkillLvUpCardNumAndGold = new List<KeyValue>();
    /// <summary>
    /// In the list above, KeyValue(20, 500) at index 0 means 20 cards and 500 gold to go from level
    /// 1 to level 2.
    /// </summary>
    public List<KeyValue> ltQua1XiYouSkillLvUpCardNumAndGold = new List<KeyValue>();
    public List<KeyValue> ltQua1ShiShiSkillLvUpCardNumAndGold = new List<KeyValue>();
    public List<KeyValue> ltQua1ChuanShuoSkillLvUpCardNumAndGold = new List<KeyValue>();
    // skill levels at which break n (index) is needed
    public List<int> NeedBreakSkillLv = new List<int>();
    public List<BreakSkillUpItem> ltBreakSkill = new List<BreakSkillUpItem>();
    public List<HeroLvUpNeed> ltHeroLvUpNeed = new List<HeroLvUpNeed>();
    public List<float> ltSceneSkillDropw = new List<float>();
    public List<int> ltShenJianShouSkill = new List<int>();
    public List<int> ltShanBiSkillSN = new List<int>();
    public List<int> ltShanBiSceneSkill = new List<int>();
    public List<int> ltSiShenSkillSN = new List<int>();
}
