using UnityEngine;
namespace HotFix
{
    /// <summary>
    /// Values are implicit, from E_Normal as 0 to E_SiShen as 19. Inserting or reordering an entry
    /// changes every later number, so only entries added at the end leave existing values
    /// unchanged.
    /// </summary>
    public enum HotFixSceneManagerType
    {
        /// <summary>
        /// 普通地图生成方式
        /// </summary>
        E_Normal,
        /// <summary>
        /// e_daluandou
        /// </summary>
        E_daluandou,
        /// <summary>
        /// e_tafang
        /// </summary>
        E_tafang,
        /// <summary>
        /// e_goufei
        /// </summary>
        E_goufei,
        /// <summary>
        /// boss
        /// </summary>
        E_boss,
        /// <summary>
        /// e_RealWujin
        /// </summary>
        E_RealWujin,
        /// <summary>
        /// E_IimitedTime
        /// </summary>
        E_IimitedTime,
        /// <summary>
        /// e_douqi
        /// </summary>
        E_douqi,
        /// <summary>
        /// E_gold
        /// </summary>
        E_gold,
        /// <summary>
        /// E_TwoBoss
        /// </summary>
        E_TwoBoss,
        /// <summary>
        /// E_RandomSkill
        /// </summary>
        E_RandomSkill,
        /// <summary>
        /// e_shenjianshou
        /// </summary>
        E_shenjianshou,
        /// <summary>
        /// e_moshi
        /// </summary>
        E_moshi,
        /// <summary>
        /// e_mirrorhero
        /// </summary>
        E_mirrorhero,
        /// <summary>
        /// ChuanGuan
        /// </summary>
        E_ChuanGuan,

        /// <summary>
        /// E_shanbi
        /// </summary>
        E_shanbi,
         /// <summary>
         /// E_ziyuan
         /// </summary>
        E_ziyuan,

        /// <summary>
        /// E_Shop
        /// 固定场景
        /// </summary>
        E_Shop,

        /// <summary>
        /// E_SummonShop
        /// </summary>
        E_SummonShop,
        /// <summary>
        /// sisheng
        /// </summary>
        E_SiShen

    }
}
