using Proto.HotFix;
using UnityEngine;
namespace HotFix
{
    /// <summary>
    /// E_None is 0, so an unset value means no special type.
    /// </summary>
    public enum T_BaoXiangItemType
    {
        /// <summary>
        /// 无特殊类型
        /// </summary>
        E_None,
        /// <summary>
        /// 技能天赋
        /// </summary>
        E_SkillTalent,
        /// <summary>
        /// 角色
        /// </summary>
        E_Hero,
    }
}
