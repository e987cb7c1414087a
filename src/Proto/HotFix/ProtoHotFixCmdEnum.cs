/*
 * Numeric message ids for the hot-fix protocol, grouped in blocks by feature. The blocks are:
 * player session and save data from 1 to 17, skills from 100, money bag from 151, heroes from 201,
 * bags from 251, ChuangGuan from 301, challenges from 351, items from 401, drops at 451, main
 * tasks from 501, daily tasks from 511, fight from 601, drifting bottle from 751, temple from 801,
 * sign-in from 901 and GouFei from 1001. Most C2S ids sit next to the S2C id for the same action,
 * as SkillLvUpC2S 102 does with SkillLvUpS2C 103. HotFixMax, 20000, is the largest value, and
 * special ids count down from 19999.
 */
using ProtoBuf;
using HotFix;

namespace Proto.HotFix
{
    /// <summary>
    /// 协议枚举
    /// </summary>
    public enum HotFixCmdEnum
    {
        /// <summary>
        /// None is 0, so a default-initialized field reads as no message.
        /// </summary>
        None = 0,
        /// <summary>
        /// These are declared out of numeric order; each message is identified by its value, not
        /// its position.
        /// </summary>
        HotFixMax=20000,
        GmC2S = 19999,
        ErrorMessageS2C = 19998,
        NormalRewardUiS2C = 19997,

        PlayerLoginC2S = 1,
        PlayerLoginS2C = 2,
        PlayerLoginInitFinishS2C = 3,
        PlayerLogoutC2S = 4,
        PlayerLogoutS2C = 5,
        PlayerLvUpdateS2C = 8,
        PlayerLvGetRewardC2S = 9,
        PlayerLvGetRewardS2C = 10,
        /// <summary>
        /// The heartbeat request and reply take 11 and 12, next to the reconnect ids that follow.
        /// </summary>
        HeartBeatC2S = 11,
        HeartBeatS2C = 12,
        PlayerReconnectC2S = 13,
        PlayerReconnectS2C = 14,
        PlayerReconnectFinishS2C = 15,
        InitClientSaveDataS2C = 16,
        ClientSaveDataC2S = 17,
        /// <summary>
        /// 技能 
        /// </summary>
        PlayerLoginInitSkillS2C=100 ,
		SkillUpdateS2C = 101,
		SkillLvUpC2S = 102,
		SkillLvUpS2C = 103,
		SkillBreakLvUpC2S = 104,
		SkillBreakLvUpS2C = 105,
		SkillSetUseC2S = 106,
		SkillSetUseS2C = 107,
		SkillGroupSetUseC2S = 108,
		SkillGroupSetUseS2C = 109,
        UnLockSkillUpdateS2C = 110,
        /// <summary>
        /// 钱袋
        /// </summary>
        PlayerInitMoneyBagS2C = 151,
		MoneyBagGoldUpdateS2C = 152,
		MoneyBagDiamondUpdateS2C = 153,
        /// <summary>
        /// 英雄
        /// </summary>
        PlayerLoginInitHeroS2C = 201,
		HeroLvUpC2S = 202,
		HeroLvUpS2C = 203,
		HeroSetUseC2S = 204,
		HeroSetUseS2C = 205,
        HeroUpdateS2C = 206,

        /// <summary>
        /// 宝箱
        /// </summary>
        OpenBagC2S = 251,
		OpenBagS2C = 252,
        OpenBagInitS2C = 253,

        /// <summary>
        /// 闯关
        /// </summary>
        PlayerLoginInitChuangGuanS2C = 301,
		ChuangGuanChallengeEndC2S = 302,
		ChuangGuanChallengeEndS2C = 303,
		ChuangGuanJustPlayEndC2S = 304,
		ChuangGuanJustPlayEndS2C = 305,
		ChuangGuanGetRewardC2S = 306,
		ChuangGuanGetRewardS2C = 307,
		ChuangGuanChallengeStartC2S = 308,
		ChuangGuanChallengeStartS2C = 309,
		ChuangGuanJustPlayStartC2S = 310,
		ChuangGuanJustPlayStartS2C = 311,
        /// <summary>
        /// 挑战
        /// </summary>
        PlayerInitChallengeS2C = 351,
		ChallengeBattleEndC2S = 352,
		ChallengeBattleEndS2C = 353,
		ChallengeGetRewardC2S = 354,
		ChallengeGetRewardS2C = 355,
		ChallengeBattleStartC2S = 356,
		ChallengeBattleStartS2C = 357,
        /// <summary>
        /// 道具
        /// </summary>
        PlayerLoginInitItemS2C = 401,
		ItemUpdateS2C = 402,
        /// <summary>
        /// 掉落
        /// </summary>
        DropPoolS2C = 451,
        /// <summary>
        /// 任务
        /// </summary>
        PlayerInitTaskMainS2C = 501,
		TaskMainUpdateS2C = 502,
		TaskMainGetRewardC2S = 503,
		TaskMainGetRewardS2C = 504,


        /// <summary>
        /// 每日任务
        /// </summary>
        PlayerInitTaskDailyS2C=511,
		TaskDailyUpdateS2C = 512,
		TaskDailyGetRewardC2S = 513,
		TaskDailyGetRewardS2C = 514,
		TaskDailyGetBoxRewardC2S = 515,
        TaskDailyGetBoxRewardS2C = 516,



        PlayerFightInitS2C = 601,
        FightUploadRewardC2S = 602,
        FightUploadRewardS2C = 603,
        FightSaveC2S = 604,
        FightSaveRestartC2S = 606,
        FightSaveRestartS2C = 607,

        /// <summary>
        /// 漂流瓶系统
        /// </summary>
        DriftingBottleInitS2C = 751,
        DriftingBottlePickupC2S = 752,
        DriftingBottlePickupS2C = 753,

 
        TempleInitS2C = 801,
        TempleLvUpC2S = 802,
        TempleLvUpS2C = 803,
        TempleActiveS2C = 804,

        SigninInitS2C = 901,
        SigninGetRewardC2S = 902,
        SigninGetRewardS2C = 903,
        SigninUpdateS2C = 904,

        GouFeiStartC2S = 1001,
        GouFeiStartS2C = 1002,
        GouFeiEndC2S = 1003,
        GouFeiEndS2C = 1004


    };
}
