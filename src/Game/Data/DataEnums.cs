// Enums of the player and design data. Names that the code spells several ways for one value are aliases.

/// <summary>Design tables: one value a table, file Assets/Data/&lt;first name of the line&gt;.json.</summary>
public enum T_DesignData
{
    /// <summary>
    /// Each alias shares the value of the first name on its line, so all spellings compare equal. A
    /// switch can still hold only one of them as a case label, and Enum.ToString may return any of
    /// the names.
    /// </summary>
    Skill = 1, E_Skill = Skill, E_skill = Skill, SkillData = Skill, E_SkillData = Skill, DesignData_SkillData = Skill,
    E_DD_SKILL = Skill, T_GameSkillData = Skill, E_SkillBase = Skill, E_SkillSystemData = Skill,
    Item = 2, ItemData = Item, E_ItemData = Item, DesignData_ItemData = Item, E_DD_ITEM = Item, T_GameItemData = Item,
    PlayerPawn = 3, hero = PlayerPawn, E_Pawn = PlayerPawn, T_DesignPlayerPawnData = PlayerPawn, BuildActiveSkill = PlayerPawn,
    DesignEnemyPawnData = 4, DesignData_EnemyPawnData = DesignEnemyPawnData, E_DESIGNDATA_ENEMYPAWNDATA = DesignEnemyPawnData,
    E_EnemyPawnData = DesignEnemyPawnData, T_DesignEnemyPawnData = DesignEnemyPawnData,
    Talent = 5, DesignTalentData = Talent, E_DESIGNDATA_TALENTDATA = Talent,
    BuffData = 6, E_BuffData = BuffData, E_DESIGNDATA_BUFF = BuffData, T_DesignBuffData = BuffData,
    E_BuffDataRealBase = BuffData, SpecialBuff = BuffData,
    TaskMain = 7, DesignTaskMain = TaskMain, E_TaskMainData = TaskMain, TaskDaily = TaskMain, E_TaskDalyData = TaskMain,
    Temple = 8, DesignTempleData = Temple,
    DriftingBottle = 9, E_DRIFTINGBOTTLE = DriftingBottle, T_DesignData_DriftingBottleData = DriftingBottle,
    ChuangguanName = 10, T_DesignChuangguanLvData = ChuangguanName,
    Guidedata = 11, GuideDataConfig = Guidedata,
    SceneLinkMonster = 12,
    E_DropItem = 13, E_Item = E_DropItem,
    E_SceneShop = 14,
    E_SceneShopSummon = 15,
    E_DESIGNDATA_GOUFEISCENE = 16,
    E_DESIGNDATA_GOUFEI_CONFIG = 17,
}

/// <summary>Quality (from 0; frame sprite number = value + 1).</summary>
public enum T_Quality
{
    /// <summary>
    /// NONE (-1) lies below the qualities 0 to 4, and E_Quality_Max (5) is one past them.
    /// </summary>
    NONE = -1, Non_Define = NONE,
    T_Quality_White = 0, eQua_White = 0, T_Quality_0 = 0, TQ_PuTong = 0, Common = 0,
    Green = 1, T_Quality_Green = 1, eQua_Green = 1, T_Quality_1 = 1, E_Quality_1 = 1, TQ_XiYou = 1, Rare = 1,
    Blue = 2, T_Quality_Bule = 2, eQua_Blue = 2, T_Quality_2 = 2, E_Quality_2 = 2, TQ_ShiShi = 2, SpecialChuanShuo = 2,
    /// <summary>
    /// ChallengeDataManager sets a challenge's nW to this value + 1, so Purple (3) gives 4.
    /// </summary>
    Purple = 3, T_Quality_Purple = 3, eQua_Purple = 3, T_Quality_3 = 3, E_Quality_3 = 3, TQ_ChuanShuo = 3, SeniorChuanShuo = 3,
    Orange = 4, Gold = 4, E_Quality_4 = 4,
    E_Quality_Max = 5,
}

/// <summary>Reward/item type, as RewardVO.Type on the wire (item 0, gold 1, skill 2). An Item whose SN is a hero's is that hero's card.</summary>
public enum T_ItemType
{
    Item = 0, E_Item = 0, item = 0, ItemTypeCommon = 0, T_ItemType_BuildActiveSkill = 0,
    Gold = 1, E_Gold = 1, gold = 1, T_ItemType_Gold = 1, COIN = 1,
    Skill = 2, E_Skill = 2, SKILLCARD = 2,
    RMBGold = 3,
    Role = 4,
    Talent = 5,
    Magic = 6,
    BossItemScrap = 7,
    EquipMent = 8,
    GodSkill = 9,
    RandomTower = 10,
}

/// <summary>Task/challenge state, as TaskStatus on the wire (0 going, 1 done and claimable, 2 received).</summary>
public enum T_State
{
    E_State_GoIng = 0,
    /// <summary>
    /// ChangeChallengeState(T_State) sets bRunTimeFinish for Challenge_Achieve or any alias of 1,
    /// and clears it for every other state.
    /// </summary>
    E_State_Complete = 1, E_State_CanFinish = 1, Succeed = 1, Finish = 1, Challenge_Achieve = 1, Ok = 1,
    /// <summary>
    /// GetChallengeReward writes this value into both the save entry and the built ChallengeData.
    /// </summary>
    E_State_Received = 2, E_State_IsFinish = 2, SucceedGained = 2,
    Lock = 3,
}

public enum T_TaskType
{
    /// <summary>
    /// Later members number on from 1, so DriftGet is 16. Inserting or reordering a member shifts
    /// every value after it.
    /// </summary>
    APromoteHeroQuality = 1,
    APromoteSkillLv,
    PromoteSkillLvNum,
    ParticipateTemple,
    TempleFailureNum,
    AchieveQualityGoods,
    TempleSuccessNum,
    TempleDestroyMonsterNum,
    TriggerSkill,
    PromoteHeroQualityNum,
    ViewerGet,
    ObserverGet,
    AeobanActivityUse,
    ChallengeLv,
    ChallengeDialogue,
    DriftGet,
}

/// <summary>New-player guide steps (the save keeps the values).</summary>
public enum T_GuideStep
{
    GuideStepNone = 0,
    GuideStepStart = 1, GOTO_ChuanGuanButton = 1,
    GuideStepSelectSkill = 2, GuideStep2 = 2,
    GuideStepClearSkill = 3, GuideStep3 = 3,
    Fight = 4,
    GuideStepBackDrift = 5,
    GuideStepLanHuo = 6,
    GuideStepHeroUI = 7, GuideStep7 = 7,
    GuideStep8 = 8, eStep8 = 8,
    GuideStepHeroLvUp = 9, GuideStep9 = 9,
    /// <summary>
    /// Values jump from 9 to 12 and from 12 to 14, so no step has the value 10, 11 or 13.
    /// </summary>
    GOTO_ChuanGuanLoopPlayButton = 12,
    GuideNewHomenKaiBao1 = 14,
    GuideNewHomenKaiBao2 = 15,
    GuideNewFirstKaibao = 16,
    TG_FreeEatShowExit = 17,
    T_GuideStep_strsxd = 18,
    T_GuideStep_strsbqllfs = 19,
    Task_End = 20,
}

public enum T_TempleType
{
    /// <summary>
    /// Members are numbered from 0 by position: HeroAttributeMax is 0 and TempleLibrary is 3.
    /// </summary>
    HeroAttributeMax,
    TempleChapter,
    TempleLevel,
    TempleLibrary,
}

/// <summary>Kinds of challenge factors.</summary>
public enum T_FactorDataType
{
    /// <summary>
    /// ForceSkill continues from SkillSN, so the last member is 6. GetCurFactorData compares a
    /// factor's m_eFactorDataType against these values.
    /// </summary>
    SkillSN = 1, E_FactorDataType_Skill = SkillSN,
    ForceSkill,
    E_GoldRate,
    T_FactorDataType_Index,
    AddMoShi,
    Factor_GouFeiAllUnit_EnemyKillOrDie,
}

public enum T_ChallengeFinishConditionType
{
    /// <summary>
    /// MoshiNum is 2. GetCurFinishConditionData returns a condition only when its type equals the
    /// requested one.
    /// </summary>
    LiulianDaluandouShengli = 1,
    MoshiNum,
}

/// <summary>Kinds of things dropped in a fight.</summary>
public enum T_GameItemType
{
    Gold = 0, Goldt = 0, Coin = 0,
    Skill = 1, Skillt = 1,
    SkillLowLvup = 2,
    HeroDebris = 3,
    GameSceneItem = 4,
}

public enum T_SceneShop
{
    /// <summary>
    /// Members are numbered 0 to 2; DesignSceneShopData.ltSort holds values of this enum.
    /// </summary>
    E_Item,
    E_Buff,
    E_SpBuff,
}

public enum T_ZiYuanType
{
    /// <summary>
    /// Members are numbered 0 to 2 by position.
    /// </summary>
    E_Gold,
    E_Skill,
    E_Item,
}
