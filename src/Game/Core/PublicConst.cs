/*
 * Global mutable state and constants shared across the game: debug and network switches, login
 * tokens, the current scene and stage progress, skill and guide settings, prefab, sound and atlas
 * paths, and tick durations. The values are plain static fields that any code may read or
 * reassign, so the current value depends on the order in which other code sets them. ConstDefine
 * holds compile-time numbers used by MyTools, such as the gold item, the gold base and the
 * per-level skill bonus. The two enums give fixed numeric codes.
 */
using System;
using System.Collections.Generic;
using HotFix;

/// <summary>
/// 主工程的公共常量和运行时状态
/// </summary>
public static class PublicConst
{
    // 调试模式：打开调试日志，登录走测试地址（地址后加 _test）
    public static bool DebugMode = false;
    // 是否联网（单机调试时关闭）
    public static bool bUseNet = true;

    // 登录SDK返回的令牌
    public static string access_token = "";
    // 登录服返回的游戏令牌
    public static string game_token = "";
    // 断线重连中
    public static bool bReConnect = false;

    public static bool bShowLoading = false;
    public static bool bShowAD = false;
    public static bool bSaveBed = false;
    public static bool bSaveCurBed = false;
    public static bool bHasRunTimeData = false;
    public static float fDeltaTime = 0;

    //--------------------------------------------------------当前场景
    public static HotFixT_LogicSceneType m_eCurLogicSceneType;
    public static T_CopeSceneType m_eCurSceneType;
    public static T_CopeSceneType m_eCurSubSceneType;
    public static CopeSceneData m_aCurCopeScene;
    public static int m_nCurCopeSceneIndex = 0;
    public static int subcopesn = 0;
    public static int m_nCurSceneLinkMonsterSN = 0;
    public static DesignSceneMapData m_CurDesigneSceneMapData;
    // 随机房间出现的次数（房间类型, 次数）
    public static Dictionary<int, int> mapRandomRoomCount = new Dictionary<int, int>();
    public static string NormalRandomMapPrefer = "Assets/Data/Battle/Map.prefab";

    //--------------------------------------------------------闯关
    public static bool bLoopNormal = false;
    public static int CurNormalMainLv = 1;
    /// <summary>
    /// The current stage as main level and sub-level; CurNormalLv also scales the gold from the
    /// skill-reward fallback in MyTools.
    /// </summary>
    public static int CurNormalLv = 1;
    // 每隔多少层出现Boss
    public static int BossLayer = 5;
    public static bool bTiaolou = false;
    public static bool bCopeDefeated = false;
    public static int AddEnemyHp = 0;
    // 战斗存档时基础属性的基准值
    public static float nXXX = 0f;

    //--------------------------------------------------------技能
    public static T_Random_SkillType eRandomSkillType;
    public static bool bFixSkill = false;
    // 技能的SN从这里开始（奖励列表里小于它的是道具）
    public static int SkillSNStart = 8000000;
    public static int RandomSkillSN = 0;
    public static int NeedBuffSN = 0;
    public static int GouFeiSkillSN = 8001009;
    // 大乱斗选技能时还能跳过的次数
    public static int DouTiaoguoCount = 3;
    // 每个技能最多的新增天赋数
    public static int NewBuffCount = 3;

    //--------------------------------------------------------引导
    public static bool m_bGuideOpen = false;
    public static T_GuideStep m_eCurGuideStep;
    public static int GuidedataconfigSN = 5503;

    //--------------------------------------------------------场景物件
    public static int MoveItemSN = 6001;
    // 镜像房间里玩家的镜像
    public static int MirrorHeroSN = 6100;
    public static int SceneShopSN = 1;
    public static string ItemBasePath = "Assets/Data/Battle/ItemBase.prefab";
    public static string PortalPath = "Assets/Data/Battle/Portal.prefab";
    public static string SpBuffRandomBuffPath = "Assets/Art/pgbundle/Prefer/Item/SpBuffRandomBuff.prefab";

    //--------------------------------------------------------音效
    public static string CombatVictorySoundPath = "Prefer/Sound/CombatVictory";
    public static string CombatFailSoundPath = "Prefer/Sound/CombatFail";

    //--------------------------------------------------------技能类型图标
    public static string AllTypePath = "Assets/Art/pgbundle/Altas/package_altascommone2_copywutou/wutou.spriteatlas:quan_bu";
    public static string TongYongTypePath = "Assets/Art/pgbundle/Altas/package_altascommone2_copywutou/wutou.spriteatlas:tong_yong_tu_biao";
    public static string DanDaoTypePath = "Assets/Art/pgbundle/Altas/package_altascommone2_copywutou/wutou.spriteatlas:dan_dao";
    public static string ZhaoHuanTypePath = "Assets/Art/pgbundle/Altas/package_altascommone2_copywutou/wutou.spriteatlas:zhao_huan";
    public static string NengLiangTypePath = "Assets/Art/pgbundle/Altas/package_altascommone2_copywutou/wutou.spriteatlas:neng_liang";

    //--------------------------------------------------------漂流瓶时间刻度（Ticks）
    public static readonly long OneHour = TimeSpan.TicksPerHour;
    /// <summary>
    /// Durations in DateTime ticks (100 ns units), e.g. TwoHour is 72,000,000,000; compare them
    /// with differences of DateTime.Ticks.
    /// </summary>
    public static readonly long TwoHour = TimeSpan.TicksPerHour * 2;
    public static readonly long ThreeHour = TimeSpan.TicksPerHour * 3;
    public static readonly long SixHour = TimeSpan.TicksPerHour * 6;
    public static readonly long TwelveHour = TimeSpan.TicksPerHour * 12;
    public static readonly long TwentyOneHour = TimeSpan.TicksPerHour * 21;
}

/// <summary>
/// Compile-time constants are inlined into every assembly that uses them, so changing one needs a
/// rebuild of each such assembly.
/// </summary>
public static class ConstDefine
{
    // 金币道具（场景里掉落的金币也是它）
    public const int jinbi = 7025206;
    // 场景里一堆金币的基础数量
    public const int nSceneGoldBase = 10;
    // 技能每升一级各项属性加成的百分比
    public const int SkillLvUpPercent = 10;
}

/// <summary>
/// Explicit values keep each code fixed regardless of member order.
/// </summary>
public enum T_Globe_Event
{
    GoldDouble = 1,
    TGE_BuildMap_1000 = 1000,
}

/// <summary>
/// 提示文字在语言表里的编号
/// </summary>
public enum T_ShowMessage
{
    // 点神石加号的提示
    Message_Desc_First_PassWord = 30061,
    // 神殿升级成功
    Message_Desc_Temple_Lv_UP_Desc = 30062,
}
