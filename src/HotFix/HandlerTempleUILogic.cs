/*
 * Drives one temple cell in a scroll list. ScrollCellContent takes a TempleData and calls SetData,
 * which loads the design and save records for that sn. SetData then draws the icon, name, level,
 * the current attribute value, and either the next upgrade cost or the lock condition. The upgrade
 * button checks the maximum level and the owned item count before sending a level-up request with
 * the temple's sn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace HotFix
{
    public class HotFixTempleItem : HotFixUICom
    {
        public int nSN;
        public DesignTempleData aDesign;
        public TempleSaveData aSave;


        Image aItem_ImageIcon;
        Text aItem_TextLv;
        Text aItem_TextName;
        Text aItem_TextAttribute;
        Text aItem_TextLock;
        Text aText_ShengjiNeedNum;
        Button aItem_ButtonShengJi;
        public GameObject weijiesuo;
        /// <summary>
        /// Resolves the cell's widgets by child name. The upgrade button is the child named
        /// CommonButton_O.
        /// </summary>
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            aItem_ImageIcon = ((UnityEngine.Component)Find("Item_ImageIcon", null)).GetComponent<UnityEngine.UI.Image>();
            aItem_TextLv = ((UnityEngine.Component)Find("Item_TextLv", null)).GetComponent<UnityEngine.UI.Text>();
            aItem_TextName = ((UnityEngine.Component)Find("Item_TextName", null)).GetComponent<UnityEngine.UI.Text>();
            aItem_TextAttribute = ((UnityEngine.Component)Find("Item_TextAttribute", null)).GetComponent<UnityEngine.UI.Text>();

            aItem_TextLock = ((UnityEngine.Component)Find("Item_TextLock", null)).GetComponent<UnityEngine.UI.Text>();

            aText_ShengjiNeedNum = ((UnityEngine.Component)Find("Text_ShengjiNeedNum", null)).GetComponent<UnityEngine.UI.Text>();

            aItem_ButtonShengJi = ((UnityEngine.Component)Find("CommonButton_O", null)).GetComponent<UnityEngine.UI.Button>();
            HotFixTools.ButtonAddListener(aItem_ButtonShengJi, OnItem_ButtonShengJiClick);

            weijiesuo = ((UnityEngine.Component)Find("weijiesuo", null)).gameObject;

        }

        /// <summary>
        /// The current level indexes the cost list: at level n the next upgrade costs
        /// ltDivineCoinNum[n]. When the level equals the list length, the max-level message shows
        /// instead. For example, with 3 costs at level 2, entry 2's num must not exceed the owned
        /// count, or the not-enough message shows and nothing is sent.
        /// </summary>
        private void OnItem_ButtonShengJiClick()
        {

            if (aSave.nLv == aDesign.ltDivineCoinNum.Count)
            {
                Singleton<UIManager>.Instance.OpenMessageBoxOne(Singleton<GameRunTimeData>.Instance.GetLanguageData(30031));
                return;
            }

      
            int num = MyTools.GetItemSaveDataNumByCommonItemClass( aDesign.ltDivineCoinNum[aSave.nLv],0);

            if (aDesign.ltDivineCoinNum[aSave.nLv].num > num)
            {
                Singleton<UIManager>.Instance.OpenMessageBoxOne(Singleton<GameRunTimeData>.Instance.GetLanguageData(30030));
                return;
            }

            Proto.HotFix.TempleLvUp_C2S message = new Proto.HotFix.TempleLvUp_C2S();
            message.Sn = aDesign.m_nSN;
            byte[] msgBody = HotFixTools.NetMessageToBytes(message);
            NetEngine.TcpSocket.Instance.SendMessage((int)Proto.HotFix.HotFixCmdEnum.TempleLvUpC2S, msgBody);
        }

        /// <summary>
        /// Caches the design and save records that the upgrade click reads later. HeroAttributeMax
        /// temples show the aggregated hero value for their attribute, or 0 if it is absent. The
        /// chapter, level and library types show ltValue[nLv-1], so level 1 reads the first entry
        /// and level 0 shows 0.
        /// </summary>
        public void SetData(int sn)
        {
            nSN = sn;
            DesignTempleData aDesign = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTempleData>(T_DesignData.Temple, sn);
            this.aDesign = aDesign;
            TempleSaveData aSave = Singleton<GameData>.Instance.GetTempleSaveDataBySN(sn);
            this.aSave = aSave;
            aItem_ImageIcon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(aDesign.strIconPath);
            aItem_TextName.text = aDesign.strName;


            float fValue = 0;
            switch (aSave.aDesignTempleData.eTempleType)
            {
                case T_TempleType.HeroAttributeMax:
                    Dictionary<T_BaseCharacterAttribute, float> map = MyTools.GetHeroAttributeAddFinalResultByHeroSN();
                    if (map.ContainsKey(aSave.aDesignTempleData.aBaseCharacterAttribute))
                    {
                        fValue = map[aSave.aDesignTempleData.aBaseCharacterAttribute];
                    }
                    break;
                case T_TempleType.TempleChapter:
                case T_TempleType.TempleLevel:
                case T_TempleType.TempleLibrary:
                    if (aSave.nLv > 0) fValue = aDesign.ltValue[aSave.nLv - 1];
                    break;
                default:
                    break;
            }
            aItem_TextAttribute.text = MyTools.GetDescrib(aDesign.strDescribe, fValue, aDesign.bPercentage);
            if (aSave.bUnLock)
            {
                aItem_ButtonShengJi.gameObject.SetActive(true);
                aItem_TextLock.gameObject.SetActive(false);

                weijiesuo.SetActive(false);
                aItem_ImageIcon.color = Color.white;

                if (aSave.bFullLv)
                {
                    aItem_TextLv.text = "MAX";
                    aItem_ButtonShengJi.gameObject.SetActive(false);
                }
                else
                {
                    aItem_TextLv.text = aSave.nLv.ToString();
                }

                // Returning here skips the cost text, leaving whatever it last showed.
                if (aSave.aDesignTempleData.ltDivineCoinNum == null)
                {
                    return;
                }

                // Below the list length, the text shows the next level's cost; otherwise the fixed
                // text on the else branch shows.
                if (aSave.nLv < aDesign.ltDivineCoinNum.Count)
                    aText_ShengjiNeedNum.text = aDesign.ltDivineCoinNum[ aSave.nLv].num.ToString();
                else
                {
                    aText_ShengjiNeedNum.text = "无底洞";
                }

            }
            else
            {
                aItem_ButtonShengJi.gameObject.SetActive(false);
                aItem_TextLock.gameObject.SetActive(true);
                aItem_TextLock.text = aDesign.strCondition;
                aItem_TextLv.text = "0";
                weijiesuo.SetActive(true);
                aItem_ImageIcon.color = Color.black;
            }
        }

        /// <summary>
        /// Scroll fill entry: keeps the TempleData and redraws the cell from its sn.
        /// </summary>
        public void ScrollCellContent(object arg2)
        {
            aTempleData = arg2 as TempleData;
            SetData(aTempleData.nSN);
        }

        public HotFixTempleItem(Transform aTrans) : base(aTrans)
        {
        }
        TempleData aTempleData;
    }
}
