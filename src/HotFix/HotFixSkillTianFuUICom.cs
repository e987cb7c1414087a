/*
 * Drives one talent, skill or buff slot in the UI. The constructor finds the background, gem,
 * name, lock and type images and the button, then hooks the click. One of three SetData overloads
 * then sets the slot's state. A talent with its skill, or a buff, makes the slot Full; the third
 * overload shows a locked (None) or blank (Empty) placeholder. Clicking a locked or blank slot
 * shows a message chosen by state. Clicking a Full slot opens the talent detail window with
 * nTianFuSN, nSkillSN and nLv, then may advance the new-player guide.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    /// <summary>
    /// 技能/天赋 UI对象 Com
    /// </summary>
    public class HotFixSkillTianFuUICom : HotFixUICom
    {    
        /// <summary>
        /// In the buff overload this field holds the buff SN instead of a talent SN.
        /// </summary>
        public int nTianFuSN = 0;                   //天赋SN
        public int nSkillSN = 0;                    //技能SN
        public int nLv = 0;                         //天赋等级
        public T_Random_SkillType eSkillType = 0;   //技能随机类型

        /// <summary>
        /// Each SetData copies this flag into raycastTarget of the Empty4Raycast on the button
        /// object. The placeholder overload always sets it true.
        /// </summary>
        public bool bCanClick = true;               //可以点击   
        /// <summary>
        /// Full is set by both data overloads. None and Empty are set only through the placeholder
        /// overload, and the click handler branches on this value.
        /// </summary>
        public enum T_SkillTianFuUIComType          //类型
        {
            None,           //未解锁
            Empty,          //空白
            Full            //满
        }       
        public T_SkillTianFuUIComType eSkillTianFuUIComType = T_SkillTianFuUIComType.None;

        public int nNum = 1;                        //数量 

        private Image               aTianFuItem_Cao;            //天赋底图草
        private Image               aTianFuItem_BaoShi;         //天赋底图宝石
        private Text                aTianFuItem_Name;           //天赋Text名字
        private Image               aTianFuItem_Suo;            //天赋Image锁
        private Button              aTianFuItem_Button;         //天赋Button 总
        private Image               aTianFuItem_ImageGongneng;  //天赋ImageGongneng类型

        private Empty4Raycast       aEmpty4Raycast;             //阻挡

        private DesignTalentData    aDesignTalentData;          //天赋设计表
        /// <summary>
        /// The bare localized name is kept here so AppendNumByName can rebuild the label each time
        /// without stacking suffixes. With name "A", AppendNumByName(3) shows "A×3", and a later
        /// call with 5 shows "A×5".
        /// </summary>
        private string              strname;                    //天赋原始名字

        /// <summary>
        /// UITransform 目标对象
        /// </summary>
        /// <param name="aObj"></param>
        public HotFixSkillTianFuUICom(Transform aObj)
            : base(aObj)
        {
            // These lookups run in the constructor body, after the base constructor has already
            // called the virtual InitLoadSucceeObj. That method therefore runs before these fields
            // are set.
            aTianFuItem_Cao = Find("TianFuItem_Cao").GetComponent<Image>();
            aTianFuItem_BaoShi = Find("TianFuItem_BaoShi").GetComponent<Image>();
            aTianFuItem_ImageGongneng = Find("TianFuItem_ImageGongneng").GetComponent<Image>();
            aTianFuItem_Name = Find("TianFuItem_Name").GetComponent<Text>();
            aTianFuItem_Suo = Find("TianFuItem_Suo").GetComponent<Image>();
            aTianFuItem_Button = Find("TianFuItem_Button").GetComponent<Button>();
            // The raycast component sits on the same object as the button. Its raycastTarget is
            // switched by SetData.
            aEmpty4Raycast = Find("TianFuItem_Button").GetComponent<Empty4Raycast>();

            HotFixTools.ButtonAddListener(aTianFuItem_Button, OnButtonClick);
        }

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
        }

        public void OnButtonClick()
        {
            switch (eSkillTianFuUIComType)
            {
                case T_SkillTianFuUIComType.None:
                    {
                        // A locked slot and a blank slot each show a one-button message box with a
                        // different language entry.
                        Singleton<UIManager>.Instance.OpenMessageBoxOne(Singleton<GameRunTimeData>.Instance.GetLanguageData(30022));
                    }
                    break;
                case T_SkillTianFuUIComType.Empty:
                    {
                        Singleton<UIManager>.Instance.OpenMessageBoxOne(Singleton<GameRunTimeData>.Instance.GetLanguageData(30021));
                    }
                    break;
                case T_SkillTianFuUIComType.Full:
                    {
                        //打开一个天赋详情
                        HotFixSingleton<HotFixUIManager>.Instance.OpenaTianFuXiangQingUILogic(nTianFuSN, nSkillSN, nLv);
                        // The guide check runs after the detail window is opened, and only for
                        // Full slots.
                        CheckGuideOnClick();
                    }
                    break;
                default:
                    break;
            }
        }

        private void CheckGuideOnClick()
        {
            // Once the saved guide-over flag is set, clicks never touch the guide. Before that,
            // only a click during GuideStep7 moves the guide to its next step.
            if (Singleton<GameData>.Instance.m_aSaveData.bGuideover)
            {
                return;
            }
            //引导，天赋点击
            if (PublicConst.m_eCurGuideStep == T_GuideStep.GuideStep7)
            {
                HotFixSingleton<HotFixUIManager>.Instance.GuideNewGoToNext();
            }
        }

        /// <summary>
        /// 添加数量后缀
        /// </summary>
        /// <param name="nNum"></param>
        public void AppendNumByName(int nNum)
        {
            aTianFuItem_Name.text = strname + "×" + nNum;

        }

        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetData(int _nTianFuSN, int _nSkillSN, int _nLv,bool _bCanClick,bool bShowName)
        {
            nTianFuSN = _nTianFuSN;
            nSkillSN = _nSkillSN;
            nLv = _nLv;
            bCanClick = _bCanClick;
            // The raycast target follows the click flag passed in here.
            aEmpty4Raycast.raycastTarget = bCanClick;

            eSkillTianFuUIComType = T_SkillTianFuUIComType.Full;

            aTianFuItem_Suo.gameObject.SetActive(false);
            aTianFuItem_BaoShi.gameObject.SetActive(true);
            aTianFuItem_Name.gameObject.SetActive(bShowName);
            aTianFuItem_ImageGongneng.gameObject.SetActive(true);

            aDesignTalentData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.DesignTalentData, nTianFuSN);
            SkillData skillData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.SkillData, nSkillSN);
            // The skill type is reset to None first, then set to the first entry of the skill's
            // random-type list when that list has entries. Extra entries are ignored.
            eSkillType = T_Random_SkillType.None;
            if (null != skillData.ltRandom_SkillType && skillData.ltRandom_SkillType.Count > 0)
                eSkillType = skillData.ltRandom_SkillType[0];

            //底图
            string strAoCaoPath = MyTools.GetTalentAoCaoPathByQua(aDesignTalentData.eQuality);      //草
            string strBaoShiPath = MyTools.GetTalentBaoShiPathByQua(aDesignTalentData.eQuality);    //宝石

            aTianFuItem_Cao.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(strAoCaoPath);
            aTianFuItem_BaoShi.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(strBaoShiPath);

            //名字
            strname = Singleton<GameRunTimeData>.Instance.GetLanguageData(aDesignTalentData.nShowNameID);
            aTianFuItem_Name.text = strname; 
        }

        /// <summary>
        /// Buff设置数据
        /// </summary>
        public void SetData(int _nBuffSN, bool _bCanClick, bool bShowName)
        {
            // The skill SN and level are zeroed. Clicking a Full buff slot therefore opens the
            // detail window with the buff SN, skill 0 and level 0.
            eSkillType = T_Random_SkillType.None;
            nTianFuSN = _nBuffSN;
            nSkillSN = 0;
            nLv = 0;
            bCanClick = _bCanClick;
            aEmpty4Raycast.raycastTarget = bCanClick;

            eSkillTianFuUIComType = T_SkillTianFuUIComType.Full;

            aTianFuItem_Suo.gameObject.SetActive(false);
            aTianFuItem_BaoShi.gameObject.SetActive(true);
            aTianFuItem_Name.gameObject.SetActive(bShowName);
            aTianFuItem_ImageGongneng.gameObject.SetActive(true);

            // The background, gem and name come from the buff row instead of the talent table,
            // through the same quality-to-path helpers.
            BuffDataRealBase aBuffDataRealBase = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<BuffDataRealBase>(T_DesignData.BuffData, nTianFuSN);

            //底图
            string strAoCaoPath = MyTools.GetTalentAoCaoPathByQua(aBuffDataRealBase.m_eQuality);      //草
            string strBaoShiPath = MyTools.GetTalentBaoShiPathByQua(aBuffDataRealBase.m_eQuality);    //宝石

            aTianFuItem_Cao.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(strAoCaoPath);
            aTianFuItem_BaoShi.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(strBaoShiPath);

            //名字
            strname = Singleton<GameRunTimeData>.Instance.GetLanguageData(aBuffDataRealBase.nShowNameID);
            aTianFuItem_Name.text = strname;
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetData(T_SkillTianFuUIComType eComType)
        {
            // All IDs and the skill type are cleared so a reused slot carries no data from its
            // previous state.
            nTianFuSN = 0;
            nSkillSN = 0;
            eSkillType = T_Random_SkillType.None;
            nLv = 0;
            bCanClick = true;

            eSkillTianFuUIComType = eComType;
            // Passing Full to this overload changes no child visibility; only the state,
            // background and raycast flag are updated.
            if (eComType == T_SkillTianFuUIComType.None)
            {
                //未开放
                aTianFuItem_BaoShi.gameObject.SetActive(false);
                aTianFuItem_Suo.gameObject.SetActive(true);
                aTianFuItem_Name.gameObject.SetActive(false);
                aTianFuItem_ImageGongneng.gameObject.SetActive(false);
            }
            if (eComType == T_SkillTianFuUIComType.Empty)
            {
                //空白
                aTianFuItem_BaoShi.gameObject.SetActive(false);
                aTianFuItem_Suo.gameObject.SetActive(false);
                aTianFuItem_Name.gameObject.SetActive(false);
                aTianFuItem_ImageGongneng.gameObject.SetActive(false);
            }

            //底图
            string strAoCaoPath = MyTools.GetTalentAoCaoPathByQua(0);      //草
            aTianFuItem_Cao.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(strAoCaoPath);

            aEmpty4Raycast.raycastTarget = bCanClick;
        }
    }
}
