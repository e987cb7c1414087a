/*
 * Engine command kinds, the value a HotFixIEngineCommandData returns from VGetCommandType.
 */
namespace HotFix
{
    public enum HotFixCommandType
    {
        /// <summary>
        /// At -1 this sits outside the command values, so it cannot be confused with a real
        /// command.
        /// </summary>
        CmdType_Unknow = -1,

        // 命令 开始
        CmdType_Test = 0,
        CmdType_DebugLog = 1,
        CmdType_StartGame = 2,
        CmdType_OpenSound = 3,
        CmdType_OpenBG = 4,

        CmdType_ChangerSelectHero = 5,
        CmdType_OpenCommoneReward = 6,
        CmdType_RefreshSkillOrPet = 7,

        CmdType_NetLogin = 8,  //处理登录

        CmdType_DriftingBottle = 9, // 点击漂流瓶
        CmdType_RequestDriftingBottle = 10, // 通知服务器请请求当前所有漂流瓶

        CmdType_RefreshGold = 11, // 刷新游戏内的金币数量
        CmdType_RefreshDiamonds = 12, // 刷新游戏内钻石的数量

        CmdType_RefreshWorldExp = 13, // 游戏内增加世界经验
        /// <summary>
        /// This is the highest command value, 14, and the values from 0 to 14 have no gaps.
        /// </summary>
        CmdType_UpdateItem = 14,//更新道具
        // 命令 结束
    }
}
