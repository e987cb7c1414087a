/*
 * Gives the message IDs of HotFixCmdEnum as int constants. They compare directly with the int
 * IntMsgId of each received MSGProtoBuf and can serve as case labels in a switch. Each value is
 * the enum member cast to int, so renumbering the enum changes these constants with it.
 */
using Proto.HotFix;

/// <summary>
/// 主工程使用的消息号名字，值就是协议枚举 HotFixCmdEnum 的消息号
/// </summary>
public static class NetProtoType
{
    public const int LoginC2S = (int)HotFixCmdEnum.PlayerLoginC2S;
    public const int LoginS2C = (int)HotFixCmdEnum.PlayerLoginS2C;
    public const int InitFinish = (int)HotFixCmdEnum.PlayerLoginInitFinishS2C;
    public const int PlayerLv = (int)HotFixCmdEnum.PlayerLvUpdateS2C;
    /// <summary>
    /// HeartBeat, without a suffix, is the S2C member; HeartBeatC2S is the other one.
    /// </summary>
    public const int HeartBeatC2S = (int)HotFixCmdEnum.HeartBeatC2S;
    public const int HeartBeat = (int)HotFixCmdEnum.HeartBeatS2C;
    // 重连请求；重连回复用 HotFixCmdEnum.PlayerReconnectS2C
    public const int ReConnect = (int)HotFixCmdEnum.PlayerReconnectC2S;
    public const int ReConnectFinish = (int)HotFixCmdEnum.PlayerReconnectFinishS2C;
    public const int InitClientSaveData = (int)HotFixCmdEnum.InitClientSaveDataS2C;

    /// <summary>
    /// Several names here differ from their enum members; for example, UpdataSkill is
    /// SkillUpdateS2C. Trace messages by the enum member.
    /// </summary>
    public const int InitSkill = (int)HotFixCmdEnum.PlayerLoginInitSkillS2C;
    public const int UpdataSkill = (int)HotFixCmdEnum.SkillUpdateS2C;
    public const int SkillSetUseS2CMsg = (int)HotFixCmdEnum.SkillSetUseS2C;
    public const int InitMoneyBag = (int)HotFixCmdEnum.PlayerInitMoneyBagS2C;
    public const int UpdataMoneyBagGold = (int)HotFixCmdEnum.MoneyBagGoldUpdateS2C;
    public const int UpdataMoneyBagDiamond = (int)HotFixCmdEnum.MoneyBagDiamondUpdateS2C;
    public const int InitHero = (int)HotFixCmdEnum.PlayerLoginInitHeroS2C;
    public const int HeroUpdate = (int)HotFixCmdEnum.HeroUpdateS2C;
    /// <summary>
    /// OpenBagS2CMsg and InitOpenBagS2CMsg map to OpenBagS2C and OpenBagInitS2C, two names that are
    /// easy to swap.
    /// </summary>
    public const int OpenBagS2CMsg = (int)HotFixCmdEnum.OpenBagS2C;
    public const int InitOpenBagS2CMsg = (int)HotFixCmdEnum.OpenBagInitS2C;
    public const int InitChuanguan = (int)HotFixCmdEnum.PlayerLoginInitChuangGuanS2C;
    public const int PlayerInitChallenge = (int)HotFixCmdEnum.PlayerInitChallengeS2C;
    public const int InitItem = (int)HotFixCmdEnum.PlayerLoginInitItemS2C;
    public const int UpdataItem = (int)HotFixCmdEnum.ItemUpdateS2C;
    public const int DropPool = (int)HotFixCmdEnum.DropPoolS2C;
    public const int PlayerInitTaskMain = (int)HotFixCmdEnum.PlayerInitTaskMainS2C;
    public const int TaskMainUpdate = (int)HotFixCmdEnum.TaskMainUpdateS2C;
    public const int PlayerInitTaskDaily = (int)HotFixCmdEnum.PlayerInitTaskDailyS2C;
    public const int TaskDailyUpdate = (int)HotFixCmdEnum.TaskDailyUpdateS2C;
    public const int PlayerFightInit = (int)HotFixCmdEnum.PlayerFightInitS2C;
    public const int DriftingBottleInit = (int)HotFixCmdEnum.DriftingBottleInitS2C;
    public const int TempleInit = (int)HotFixCmdEnum.TempleInitS2C;
    public const int TempleActive = (int)HotFixCmdEnum.TempleActiveS2C;
    /// <summary>
    /// The signin names keep the S2C suffix but reorder the words; for example, InitSigninDataS2C
    /// is SigninInitS2C.
    /// </summary>
    public const int InitSigninDataS2C = (int)HotFixCmdEnum.SigninInitS2C;
    public const int SigninGetRewardS2C = (int)HotFixCmdEnum.SigninGetRewardS2C;
    public const int UpdateSigninDataS2C = (int)HotFixCmdEnum.SigninUpdateS2C;
    public const int ErrorMessage = (int)HotFixCmdEnum.ErrorMessageS2C;
    public const int NormalRewardUI = (int)HotFixCmdEnum.NormalRewardUiS2C;
}
