/// <summary>
/// 副本类型（一个玩法在不同文件里有几种写法，写法互为别名，值相同）
/// </summary>
public enum T_CopeSceneType
{
    /// <summary>
    /// Login and lobby take negative values, apart from the battle types, which start at 1.
    /// </summary>
    E_LOGIN = -2,
    Lobby = -1,
    // 闯关（主线关卡，也是循环玩和"关卡"挑战的副本）
    Normal = 1,
    /// <summary>
    /// Every alias here shares the value 1 with Normal. A switch cannot list two of them as
    /// separate cases, and ToString on the value may return any one of these names.
    /// </summary>
    Nomal = Normal,
    Chuangguan = Normal,
    E_Chuangguan = Normal,
    Challenge = Normal,
    T_CopeSceneType_Stage = Normal,
    E_CopeSceneType_GuanQia = Normal,
    // 头目挑战
    BOSS = 2,
    Boss = BOSS,
    E_CopeSceneType_TouMuo = BOSS,
    PVE = 3,
    // 大乱斗
    DaLuanDou = 4,
    Daluandou = DaLuanDou,
    E_DaLuanDou = DaLuanDou,
    BattleOnBattle = DaLuanDou,
    // 钩肥（守卫战）
    ShouWeiZhanJing = 5,
    GouFei = ShouWeiZhanJing,
    E_GouGou = ShouWeiZhanJing,
    TaFang = 6,
    E_TaFang = TaFang,
    BossKill = 7,
    // 无尽
    RealWuJin = 8,
    Wujin = RealWuJin,
    E_WuJing = RealWuJin,
    E_WujinRoom = RealWuJin,
    TCST_EndlessScene = RealWuJin,
    // 限时
    IimitedTime = 9,
    E_CopeSceneType_XianShi = IimitedTime,
    Sink_City = IimitedTime,
    TCST_TimeLimitTrainScene = IimitedTime,
    IimitedTimeDouQi = 10,
    GOLD = 11,
    TwoBoss = 12,
    RandomSkill = 13,
    TCST_RandomTrainScene = RandomSkill,
    ShenJianShou = 14,
    MOSHI = 15,
    JINGXIANG = 16,
    SHANBI = 17,
    ZIYUAN = 18,
    SHOP = 19,
    SummonShop = 20,
    SISHEN = 21,
    // 浪潮
    E_LangChao = 22,
    /// <summary>
    /// Same rule as above: these three names are one value, 22.
    /// </summary>
    Great_Sea = E_LangChao,
    E_CopeSceneType_TaoJian = E_LangChao,
    JustPLay = 23,
    DLC = 24,
    E_Custom = 25,
    Level = 26,
    Strong = 27,
    Guide = 28,
    TestLevel = 29,
    DetailOfGame = 30,
    E_ShangDui = 31,
    E_BreatheRoom = 32,
    T_CopeSceneType_ChallengeTop = 33,
}

/// <summary>
/// 角色属性（m_mapBaseAttribute 的键）
/// </summary>
public enum T_BaseCharacterAttribute
{
    // 当前生命
    E_Hp = 0,
    // 最大生命
    E_MaxHP = 1,
    /// <summary>
    /// Hp and HP alias E_MaxHP (1), not E_Hp (0), so code using them reads and writes maximum HP,
    /// not current HP.
    /// </summary>
    E_BaseMaxHp = E_MaxHP,
    Hp = E_MaxHP,
    HP = E_MaxHP,
    E_MaxMP = 2,
    MaxMp = E_MaxMP,
    // 当前能量
    E_Mp = 3,
    ATTACK = 4,
    ATK = ATTACK,
    Attack = ATTACK,
    E_Attack = ATTACK,
    DEF = 5,
    Crit = 6,
    CriRate = Crit,
    CritValue = 7,
    ATTACKSPEED = 8,
    AttackSpeed = ATTACKSPEED,
    /// <summary>
    /// Interval is the same value as ATTACKSPEED, 8.
    /// </summary>
    Interval = ATTACKSPEED,
    ATTACKRANGE = 9,
    Range = ATTACKRANGE,
    MoveSpeed = 10,
    HPRECOVER = 11,
    RevertMp = 12,
    SuckBlood = 13,
    E_FireDurationTime = 14,
    /// <summary>
    /// The highest value is 15; BaseData gives every value from 0 to 15 a map entry.
    /// </summary>
    E_AutoPickupSize = 15,
}

/// <summary>
/// 阵营：不同阵营互为敌人
/// </summary>
public enum T_Camp
{
    E_PlayerTeam = 1,
    E_Enemy = 2,
    ENEMY = E_Enemy,
    E_monster = E_Enemy,
    Camp_2 = E_Enemy,
    // 大乱斗里每个敌人一个阵营（10 + 序号），钩肥里也是（GOUFEIENEMY_1 + 序号）
    GOUFEIENEMY_1 = 20,
    GOUFEIITEM_1 = 40,
}

/// <summary>
/// 敌人类别，也是掉落表的下标
/// </summary>
public enum T_EnemyType
{
    /// <summary>
    /// The three values run 0, 1, 2 with no gaps, so they can index a three-entry table directly.
    /// </summary>
    PuTong = 0,
    E_Ordinary = PuTong,
    JingYing = 1,
    E_Gold = JingYing,
    BOSS = 2,
    Boss = BOSS,
    E_Boss = BOSS,
}

public enum T_EMonsterType
{
    /// <summary>
    /// Each member takes its value from T_EnemyType, so a cast between the two enums keeps the
    /// category.
    /// </summary>
    E_PuTong = T_EnemyType.PuTong,
    E_JingYin = T_EnemyType.JingYing,
    E_BuildBoss = T_EnemyType.BOSS,
}

public static class T_EEnemyType
{
    /// <summary>
    /// Integer copy of the boss value, 2, for comparing with plain ints without a cast.
    /// </summary>
    public const int BOSS = (int)T_EnemyType.BOSS;
}

/// <summary>
/// 控制者类别
/// </summary>
public enum T_PlayerType
{
    PlayerType_Master = 0,
    AI = 1,
    E_Computer = AI,
    Enemy = 2,
    E_Enemy = Enemy,
}

/// <summary>
/// 技能随机类别
/// </summary>
public enum T_Random_SkillType
{
    None = 0,
    Attack = 1,
    DanDao = 2,
    ZhaoHuan = 3,
    NengLiang = 4,
    Fireball = 5,
    // 通用
    Normal = 6,
    /// <summary>
    /// Null is an alias of Normal (6), not of None (0).
    /// </summary>
    Null = Normal,
    /// <summary>
    /// GetRandomSkillByType in MainGameSceneLogic treats MaxType as every type, instead of matching
    /// it against a skill's list.
    /// </summary>
    MaxType = 7,
}

public enum T_SpawnType
{
    None = 0,
    Fixd = 1,
}

/// <summary>
/// 特殊buff的子类别
/// </summary>
public enum T_SubSpecialBuff
{
    /// <summary>
    /// There is no value 1. Only None feeds attributes directly in BaseData.AddSpecialBuff; the
    /// others are summed through GetSpecialBuffValue.
    /// </summary>
    None = 0,
    // 血瓶掉率
    PassiveTalent002 = 2,
    // 能量瓶掉率
    PassiveTalent003 = 3,
}

public enum T_BuffCopeType
{
    Buff = 0,
    SpecialBuff = 1,
}

public enum T_Dir
{
    Left = 0,
    Right = 1,
}

public enum ChallengeCopeType
{
    Nomal = 0,
    /// <summary>
    /// These four values are not the T_CopeSceneType numbers: Boss is 1 here but 2 there.
    /// </summary>
    ChallengeCopeType_Guding = Nomal,
    Boss = 1,
    ChallengeCopeType_TouMu = Boss,
    Great_Sea = 2,
    ChallengeCopeType_langchao = Great_Sea,
    Sink_City = 3,
    ChallengeCopeType_XianShi = Sink_City,
}

/// <summary>
/// Boss副本的类别（存档按它分组）
/// </summary>
public enum T_BossCopeSceneType
{
}

/// <summary>
/// 结算时关卡进度的变化
/// </summary>
public enum ShengJiangOrEqual
{
    // 客户端自己结算
    E_Client = 0,
    Shengjiang = 1,
    Equal = 2,
    // 只显示服务器给的数据
    SHOW_DATA = 3,
}
