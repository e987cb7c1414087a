/*
 * Shows one hero attribute as a localized name and a value. The value is the design base value
 * plus the bonuses from the talent entries unlocked by the hero's saved level. SetData picks the
 * attribute, and HeroUpAtt adds up every talent bonus keyed to that attribute for talent indices
 * below the level. Crit, crit damage, attack speed and energy regen are values held as fractions
 * and shown as percentages by multiplying by 100, so 0.25 displays as 25%; the others are shown as
 * plain numbers.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    /// <summary>
    /// 英雄属性加成
    /// </summary>
    public class HotFixHeroAttributeItem : HotFixUICom
    {
        public Text m_aDetails_Name;/// 详情-名字

        public Text m_aDetails_Value;/// 详情-值
        float shengming;//生命
        float gongji;//攻击
        float baoji;//暴击
        float baoshang;//暴击伤害
        float gongsu;//攻速
        float yisu;//移速
        float nengliang;//能量
        float huineng;//回能

        /// <summary>
        /// Set by SetData before HeroUpAtt runs, since HeroUpAtt reads its talent list.
        /// </summary>
        private DesignPlayerPawnData aDesignPlayerPawnData;

        /// <summary>
        /// Number of talent entries applied; 0 when the hero is not in the save data, so only base
        /// values show.
        /// </summary>
        private int lv;

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            m_aDetails_Name = Find("Details_Name").GetComponent<Text>();
            m_aDetails_Value = Find("Details_Value").GetComponent<Text>();

        }

        public void SetData(T_BaseCharacterAttribute type, DesignPlayerPawnData aDesignPlayerPawnData)
        {
            this.aDesignPlayerPawnData = aDesignPlayerPawnData;
            HeroSaveData aHeroSaveData = Singleton<GameData>.Instance.GetHeroBySN(aDesignPlayerPawnData.m_nSN);
            if (aHeroSaveData != null) lv = aHeroSaveData.nLv;
            else lv = 0;
            switch (type)
            {
                case T_BaseCharacterAttribute.Hp: //英雄详情属性-生命
                    m_aDetails_Name.text = Localization.Get("IDS_HeroAtt_ShengMing");
                    shengming = aDesignPlayerPawnData.m_nMaxHp;
                    shengming = HeroUpAtt(T_BaseCharacterAttribute.Hp, shengming);
                    m_aDetails_Value.text = shengming.ToString();
                    break;

                case T_BaseCharacterAttribute.Attack://英雄详情属性-攻击
                    m_aDetails_Name.text = Localization.Get("IDS_HeroAtt_Gongji");
                    gongji = aDesignPlayerPawnData.m_nMaxAttack;
                    gongji = HeroUpAtt(T_BaseCharacterAttribute.Attack, gongji);
                    m_aDetails_Value.text = gongji.ToString();
                    break;

                case T_BaseCharacterAttribute.Crit://英雄详情属性-暴击
                    m_aDetails_Name.text = Localization.Get("IDS_HeroAtt_BaoJi");
                    // With a zero design value, the base is the current baoji field: 0 on a new
                    // item, or the last Crit result if this item was set before.
                    if (aDesignPlayerPawnData.m_nCrit != 0)
                    {
                        baoji = aDesignPlayerPawnData.m_nCrit;
                        baoji = HeroUpAtt(T_BaseCharacterAttribute.Crit, baoji);
                        m_aDetails_Value.text = (baoji * 100).ToString() + "%";
                    }
                    else
                    {
                        baoji = HeroUpAtt(T_BaseCharacterAttribute.Crit, baoji);
                        m_aDetails_Value.text = (baoji * 100).ToString() + "%";
                    }
                    break;

                case T_BaseCharacterAttribute.CritValue://英雄详情属性-暴击伤害
                    m_aDetails_Name.text = Localization.Get("IDS_HeroAtt_BaoShang");
                    baoshang = aDesignPlayerPawnData.m_nCritValue;
                    baoshang = HeroUpAtt(T_BaseCharacterAttribute.CritValue, baoshang);
                    m_aDetails_Value.text = (baoshang * 100).ToString() + "%";
                    break;

                case T_BaseCharacterAttribute.AttackSpeed://英雄详情属性-攻速
                    m_aDetails_Name.text = Localization.Get("IDS_HeroAtt_GongSu");
                    gongsu = aDesignPlayerPawnData.m_nAttackSpeed;
                    gongsu = HeroUpAtt(T_BaseCharacterAttribute.AttackSpeed, gongsu);
                    m_aDetails_Value.text = (gongsu * 100).ToString() + "%";
                    break;

                case T_BaseCharacterAttribute.MoveSpeed://英雄详情属性-移速
                    m_aDetails_Name.text = Localization.Get("IDS_HeroAtt_YiSu");
                    yisu = aDesignPlayerPawnData.m_nMoveSpeed;
                    yisu = HeroUpAtt(T_BaseCharacterAttribute.MoveSpeed, yisu);
                    m_aDetails_Value.text = yisu.ToString();
                    break;

                case T_BaseCharacterAttribute.MaxMp://英雄详情属性-能量
                    m_aDetails_Name.text = Localization.Get("IDS_HeroAtt_NengLiang");
                    nengliang = aDesignPlayerPawnData.m_nMaxMp;
                    nengliang = HeroUpAtt(T_BaseCharacterAttribute.MaxMp, nengliang);
                    m_aDetails_Value.text = nengliang.ToString();
                    break;

                case T_BaseCharacterAttribute.RevertMp://英雄详情属性-回能
                    m_aDetails_Name.text = Localization.Get("IDS_HeroAtt_HuiNeng");
                    // Same rule as Crit: a zero design value makes the current huineng field the
                    // base.
                    if (aDesignPlayerPawnData.m_nRevertMp != 0)
                    {
                        huineng = aDesignPlayerPawnData.m_nRevertMp;
                        huineng = HeroUpAtt(T_BaseCharacterAttribute.RevertMp, huineng);
                        m_aDetails_Value.text = (huineng * 100).ToString() + "%";
                    }
                    else
                    {
                        huineng = HeroUpAtt(T_BaseCharacterAttribute.RevertMp, huineng);
                        m_aDetails_Value.text = (huineng * 100).ToString() + "%";
                    }
                    break;
            }


        }

        /// <summary>
        /// Sums bonuses over talent indices 0 to lv-1. Example: lv 2, base attack 100, talent 0
        /// adds Attack 10 and talent 1 adds Attack 5, giving 115. Entries with a null attribute
        /// list, null items or other keys add nothing.
        /// </summary>
        private float HeroUpAtt(T_BaseCharacterAttribute x, float y)
        {
            if (aDesignPlayerPawnData.ltHeroTalentData == null) return y;
            for (int i = 0; i < lv; i++)
            {
                if (aDesignPlayerPawnData.ltHeroTalentData[i].ltAttribute == null) continue;
                foreach (var a in aDesignPlayerPawnData.ltHeroTalentData[i].ltAttribute)
                {
                    if (a?.m_nKey == (int)x)
                    {
                        y += a.m_nValue;
                    }
                }
            }
            return y;
        }

        /// <summary>
        /// Passes the item's root transform to the base component.
        /// </summary>
        public HotFixHeroAttributeItem(Transform aTrans) : base(aTrans)
        {

        }
    }
}
