/*
 * Holds string constants used as event keys for the statistics tracker. The bag window, for
 * example, passes Key_LobbySystem with a Systemname entry to StatisticsManager.TrackEvent when it
 * opens. Each value is spelled exactly like its constant name. Renaming a constant therefore
 * leaves the recorded key unchanged, but editing a string value changes the key that gets
 * recorded. The class holds only compile-time constants and keeps no state.
 */
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixTrackEvetName
    {
        public const string Key_ConnectSer = "Key_ConnectSer";               

        public const string Key_Login = "Key_Login";          
        
        public const string Key_SkillUp = "Key_SkillUp";          
        
        public const string Key_SkillBreak = "Key_SkillBreak";          
        
        public const string Key_HeroUp = "Key_HeroUp";          
        
        public const string Key_TaskDaily = "Key_TaskDaily";          
        
        public const string Key_TaskMain = "Key_TaskMain";          
        
        public const string Key_DailyBaoXiang = "Key_DailyBaoXiang";          
        
        public const string Key_Challenged = "Key_Challenged";          

        public const string Key_LuckDraw = "Key_LuckDraw";          

        public const string Key_ChuangGuanBaoxiang = "Key_ChuangGuanBaoxiang";          

        public const string Key_WorldLvBaoXiang = "Key_WorldLvBaoXiang";          

        /// <summary>
        /// Start, victory and fail keys come in sets that share a mode prefix: ChuangGuan here, and
        /// SuiBianWan, Challenge and GouFei below. The fail keys in the ChuangGuan, SuiBianWan and
        /// GouFei sets end in a lowercase "fail", while the Challenge set uses "Fail". The exact
        /// casing is part of the recorded string.
        /// </summary>
        public const string Key_ChuangGuanStart = "Key_ChuangGuanStart";          
        
        public const string Key_SuiBianWanStart = "Key_SuiBianWanStart";          

        public const string Key_ChuangGuanVictory = "Key_ChuangGuanVictory";          
        
        public const string Key_ChuangGuanfail = "Key_ChuangGuanfail";          
        
        public const string Key_SuiBianWanVictory = "Key_SuiBianWanVictory";          

        public const string Key_SuiBianWanfail = "Key_SuiBianWanfail";          

        public const string Key_JieSuan = "Key_JieSuan";          

        public const string Key_SpecialRoomWin = "Key_SpecialRoomWin";          

        public const string Key_SpecialRoomLose = "Key_SpecialRoomLose";          

        public const string Key_ChallengeStart = "Key_ChallengeStart";          
        
        public const string Key_ChallengeWin = "Key_ChallengeWin";          
        
        public const string Key_ChallengeFail = "Key_ChallengeFail";          

        public const string Key_GetDriftingBottleRW = "Key_GetDriftingBottleRW";          

        public const string Key_GetSigninRW = "Key_GetSigninRW";          

        public const string Key_TempleLvUp = "Key_TempleLvUp";          

        public const string Key_GouFeiStart = "Key_GouFeiStart";          
        
        public const string Key_GouFeiVictory = "Key_GouFeiVictory";          
        
        public const string Key_GouFeifail = "Key_GouFeifail";          
        
        public const string Key_GouFeiTiaolou = "Key_GouFeiTiaolou";          

        /// <summary>
        /// The bag window sends this key with a Systemname entry holding its own fixed label.
        /// Telling windows apart therefore depends on that payload value, not on the key.
        /// </summary>
        public const string Key_LobbySystem = "Key_LobbySystem";          
    }
}
