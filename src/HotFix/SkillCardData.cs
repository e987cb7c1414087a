using UnityEngine;

namespace HotFix
{
    /// <summary>
    /// Holds one scroll cell's skill: its SN, static data, unlock flag and an empty-slot flag.
    /// </summary>
    public class SkillCardData
    {
        //技能静态数据
        public SkillData m_aSkillData;
        //是否解锁
        public bool bUnLock;
        //技能sn
        public int nSN;
        //是否为空位
        public bool bEmpty = false;
    }
}
