/*
 * Builds the rows of the talent tab. HotFixTianFuItem fills a row either from one skill's runtime
 * talents (SetData) or from the player's visible special buffs (SetData_2). For each distinct SN
 * it loads one icon component into its talent group, and on a repeat it bumps that component's
 * counter instead of adding a second icon. The buff row asks its owner for extra rows through
 * NewLineEvent as its icons pass multiples of eight. HotFixTianFuTalentItem is a detail entry that
 * holds a talent's SN, skill SN and buff flag along with its sprites and name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    /// <summary>
    /// 主菜单界面：天赋栏的每个Item
    /// 主界面：本关天赋
    /// </summary>
    public class HotFixTianFuItem : HotFixUICom
    {
        public HotFixTianFuItem(Transform aTrans) : base(aTrans) { }
        public Image m_aIcon_RealIcon;
        public GameObject m_aTalentGroup_;
        public GameObject m_aSkill_Icon;
        public Image aIcon_Kuang;
        /// <summary>
        /// Prefab holding one talent icon; the icon component is built on its CurSkill_TianFuItem
        /// child.
        /// </summary>
        string strTianFuComPath = "Assets/Art/pgbundle/UI/package_commoneui/Menu_TianFuItem.prefab";
        /// <summary>
        /// One component per distinct talent or buff SN in this row.
        /// </summary>
        public List<HotFixSkillTianFuUICom> m_ltHotFixSkillTianFuUICom = new List<HotFixSkillTianFuUICom>();
        protected override void  InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aIcon_RealIcon = Find("Icon_RealIcon").GetComponent<Image>();
            m_aTalentGroup_ = Find("TalentGroup_").gameObject;
            m_aSkill_Icon = Find("Skill_Icon").gameObject;
            aIcon_Kuang = Find("Icon_Kuang").GetComponent<Image>();
        }


        /// <summary>
        /// Sets the skill icon and a frame chosen by quality, then walks the skill's runtime
        /// talents in order. A talent whose SN already has a component only raises that component's
        /// count, so talents 5, 5, 7 give two icons, with the count for SN 5 bumped once.
        /// </summary>
        public void SetData(string iconPath, BaseSkill baseSkill, T_Quality eQua)
        {
            m_aIcon_RealIcon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(iconPath);
            aIcon_Kuang.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(MyTools.GetSkillRunKuangPathByQua(eQua));
            // 天赋图标数据
            List<RunTime_Talent> aRunTime_Talent = baseSkill.m_ltRunTime_Talent;
            for (int i = 0; i < aRunTime_Talent.Count; i++)
            {
                bool bIndex = true;
                for (int j = 0; j < m_ltHotFixSkillTianFuUICom.Count; j++)
                {
                    if (m_ltHotFixSkillTianFuUICom[j].nTianFuSN == aRunTime_Talent[i].nTalent)
                    {
                        m_ltHotFixSkillTianFuUICom[j].nNum++;
                        m_ltHotFixSkillTianFuUICom[j].AppendNumByName(m_ltHotFixSkillTianFuUICom[j].nNum);
                        bIndex = false;
                        break;
                    }
                }
                if (!bIndex)
                    continue;
                // For a new SN, loads an icon prefab under the talent group and passes it the
                // talent SN, the skill SN and the talent's step.
                GameObject gobj = Singleton<ResouceLoadManager>.Instance.LoadObj(strTianFuComPath, m_aTalentGroup_.transform);
                HotFixSkillTianFuUICom hotUI = new HotFixSkillTianFuUICom(gobj.transform.Find("CurSkill_TianFuItem"));
                m_ltHotFixSkillTianFuUICom.Add(hotUI);
                hotUI.SetData(aRunTime_Talent[i].nTalent, baseSkill.m_aSkillData.m_nSN, aRunTime_Talent[i].nStep, true, true);
            }
        }

        /// <summary>
        /// Uses a fixed general icon, then handles the special buffs the same way as talents,
        /// skipping those marked hidden and merging repeats by SN.
        /// </summary>
        public void SetData_2()
        {
            m_aIcon_RealIcon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(
                "Assets/Art/pgbundle/Altas/package_altascommone2_copywutou/wutou.spriteatlas:tong_yong_tu_biao");
        
            List<SpecialBuffData> allSpBuffs = Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.m_ltAllSpecialBuffData;
            for (int i = 0; i < allSpBuffs.Count; i++)
            {
                if (allSpBuffs[i].bHide)
                    continue;
                bool bIndex = true;
                for (int j = 0; j < m_ltHotFixSkillTianFuUICom.Count; j++)
                {
                    if (m_ltHotFixSkillTianFuUICom[j].nTianFuSN == allSpBuffs[i].m_nSN)
                    {
                        m_ltHotFixSkillTianFuUICom[j].nNum++;
                        m_ltHotFixSkillTianFuUICom[j].AppendNumByName(m_ltHotFixSkillTianFuUICom[j].nNum);
                        bIndex = false;
                        break;
                    }
                }
                if (!bIndex)
                    continue;
                GameObject gobj = Singleton<ResouceLoadManager>.Instance.LoadObj(strTianFuComPath, m_aTalentGroup_.transform);
                HotFixSkillTianFuUICom hotUI = new HotFixSkillTianFuUICom(gobj.transform.Find("CurSkill_TianFuItem"));
                m_ltHotFixSkillTianFuUICom.Add(hotUI);
                hotUI.SetData(allSpBuffs[i].m_nSN, true, true);

                // Counts the icons in this row after the add. The new-line request fires when the
                // count is 9, 17, 25 and so on, that is, when an icon starts a new group of eight.
                int nCur = m_ltHotFixSkillTianFuUICom.Count;
                // 图标超过8个时换行
                if (nCur > 8 && nCur % 8 == 1)
                {
                    NewLineEvent?.Invoke();
                    nCur = nCur % 8;
                }
                hotUI.SetData(allSpBuffs[i].m_nSN, true, true);
            }
        }
        /// <summary>
        /// Set by the owner before SetData_2 runs; when it is null, no extra rows are requested.
        /// </summary>
        public Action NewLineEvent = null;
    }

    /// <summary>
    /// 主菜单界面：天赋栏——点击天赋图标出现天赋详情列表的Item
    /// </summary>
    public class HotFixTianFuTalentItem : HotFixUICom
    {
        public HotFixTianFuTalentItem(Transform aTrans) : base(aTrans) { }
        public Image m_aTalent_Cao;
        public Image m_aTalent_Icon;
        public Text m_aTalent_Name;
        public int m_nSN;
        /// <summary>
        /// Looks up the parts by name, hooks the button, and creates and initializes a details
        /// logic object for this entry.
        /// </summary>
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aTalent_Cao = Find("Talent_Cao").GetComponent<Image>();
            m_aTalent_Icon = Find("Talent_Icon").GetComponent<Image>();
            m_aTalent_Name = Find("Talent_Name").GetComponent<Text>();
            aTalent_Button = Find("Talent_Button").GetComponent<Button>();
            HotFixTools.ButtonAddListener(aTalent_Button, OnTalent_ButtonClick);
            aHotFixCommonTianFuXiangQingUILogic = new HotFixCommonTianFuXiangQingUILogic();
            aHotFixCommonTianFuXiangQingUILogic.Init();
        }

        private void OnTalent_ButtonClick()
        {
        }

        public int num = 1;
        public Button aTalent_Button;
        public HotFixCommonTianFuXiangQingUILogic aHotFixCommonTianFuXiangQingUILogic;
        public int skillSn;
        public bool bSPBuff;

        /// <summary>
        /// Stores the SN, the skill SN (default 0) and whether the entry is a special buff, then
        /// sets the slot and icon sprites and the name text.
        /// </summary>
        public void SetData(string caoPath, string iconPath, string name, int sn, bool bSPBuff = false, int skillSn = 0)
        {
            this.bSPBuff = bSPBuff;
            m_nSN = sn;
            this.skillSn = skillSn;
            m_aTalent_Cao.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(caoPath);
            m_aTalent_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(iconPath);
            m_aTalent_Name.text = name;
        }
    }


}
