/*
 * Builds the end-of-run result window: it titles the run by scene type, fills a reward list and
 * hides that list behind a chest until the player opens it. Callers first invoke
 * OnShowVictoryUIEvent or OnShowPlayerDieEvent, which store the level, rewards and flags in fields
 * and then call Open. OnUIOpen reads those fields and takes either the victory path or the death
 * path. The death path still ends in DoShowPlayerVictory for most scene types, and that ends in
 * SetData, which rebuilds the reward rows. Clicking the chest reveals the rewards, but when the
 * run unlocked a new skill, the new-skill panel is shown first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixShowVictoryUILogic : HotFixUIBase
    {
        public Action ReturnLobbyEvent = null;

        public Action<bool> ADCallBackEvent = null;

        public GameObject m_aContent;

        public Button m_aNormalBackButton;

        public GameObject m_aBaoXiang;

        public GameObject m_aRealShow;

        public Text m_aTitle;

        public GameObject m_aVictory;

        public Text m_aGoldTitle;

        public Text m_aOtherTitle;

        /// <summary>
        /// Items shown in the reward list, keyed by SN; SetData replaces it with the map it is
        /// given.
        /// </summary>
        private Dictionary<int, int> m_mapItemData = new Dictionary<int, int>();

        private List<int> _ltSN = new List<int>();

        private List<VictoryItemCom> _ltItemObj = new List<VictoryItemCom>();

        /// <summary>
        /// Gold count stored by DoShowPlayerVictory and passed back into it by DoShowPlayerDie.
        /// </summary>
        private int nGold;
        private bool bRealVDev;

        public MainUI m_aMainUI;

        public int nLayer;

        public bool bVictory;

        public int nGoldNum;

        public int nPaiMing = 0;

        public bool bRealV;

        /// <summary>
        /// Rewards keyed by the combined type-and-SN key; OnShowVictoryUIEvent only adds keys that
        /// are not already present, and nothing here clears it.
        /// </summary>
        public Dictionary<int, int> aMapReward = new Dictionary<int, int>();

        /// <summary>
        /// SN of a newly obtained skill reward, read by OnBaoxiangButtonClick to decide whether the
        /// new-skill panel opens before the rewards are shown.
        /// </summary>
        public int sn = 0;

        public Button aBaoxiangButton;

        public HotFixCommonNewSkillUILogic aHotFixCommonNewSkillUILogic;

        public ShengJiangOrEqual shengjiang;

        /// <summary>
        /// Challenge and first-pass flags are set only by OnShowVictoryUIEvent, so a death event
        /// keeps whatever values an earlier victory event left.
        /// </summary>
        private bool bChallenge;

        private T_Quality eChallengeQua;

        private bool bFirstPass;

        public List<HotFixCommonRewardItem> ltHotFixCommonRewardItem = new List<HotFixCommonRewardItem>();

        /// <summary>
        /// Looks up the child widgets by name and wires their buttons. The back button goes through
        /// ReturnLobbyEvent, which points at OnRestButton, so it closes this window and resets the
        /// main UI. Claiming a skill in the new-skill panel reveals the rewards.
        /// </summary>
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            ReturnLobbyEvent = OnRestButton;
            m_aContent = Find("Reward_List").gameObject;
            m_aNormalBackButton = Find("Reward_ButtonBack").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aNormalBackButton, OnReturnButton);
            m_aBaoXiang = Find("EndUI_ImageBaoXiang").gameObject;
            m_aRealShow = Find("Reward_BG").gameObject;
            m_aTitle = Find("TitleText").GetComponent<Text>();
            m_aGoldTitle = Find("Gold_Title").GetComponent<Text>();
            m_aOtherTitle = Find("Other_Title").GetComponent<Text>();
            aBaoxiangButton = Find("BaoxiangButton").GetComponent<Button>();
            HotFixTools.ButtonAddListener(aBaoxiangButton, OnBaoxiangButtonClick);
            aHotFixCommonNewSkillUILogic = new HotFixCommonNewSkillUILogic();
            aHotFixCommonNewSkillUILogic.Init();
            aHotFixCommonNewSkillUILogic.OnNewSkillLingQuClickEvent = OnNewSkillLingQuClickEvent;
        }

        private void OnNewSkillLingQuClickEvent()
        {
            OnBaoxiangButton();
        }

        /// <summary>
        /// If sn resolves to skill data, the new-skill panel opens and its claim event later
        /// reveals the rewards. If the lookup gives null, for example when no new skill was set,
        /// the rewards are revealed at once.
        /// </summary>
        private void OnBaoxiangButtonClick()
        {
            SkillData aSkillData = GameRunTimeData.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.E_DD_SKILL, sn);
            if (aSkillData != null)
            {
                aHotFixCommonNewSkillUILogic.Open();
                aHotFixCommonNewSkillUILogic.SetData(aSkillData);
            }
            else
                OnBaoxiangButton();
        }

        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixUIManager.Instance.GetUIPath("hotfixshowvictoryui");
        }
        /// <summary>
        /// For scene types that MyTools.IsLoopCopeData accepts, run-time data is deleted before the
        /// results are built. The message box for the ShengJiangOrEqual outcome opens after the
        /// result content has been set up.
        /// </summary>
        public override void OnUIOpen()
        {
            base.OnUIOpen();
            if (MyTools.IsLoopCopeData(PublicConst.m_eCurSceneType))
            {
                GameData.Instance.DelRunTimeData();
            }
            if (bVictory)
            {
                DoShowPlayerVictory(nGoldNum, nPaiMing, bRealV, nLayer, aMapReward);
            }
            else
            {
                DoShowPlayerDie(nLayer, aMapReward);
            }
            if(shengjiang==ShengJiangOrEqual.Shengjiang)
            {
                UIManager.Instance.OpenMessageBoxOne(GameRunTimeData.Instance.GetLanguageData(30019), null);
            }
            else if(shengjiang==ShengJiangOrEqual.Equal)
            {
                UIManager.Instance.OpenMessageBoxOne(GameRunTimeData.Instance.GetLanguageData(30020), null);
            }
        }

        private void OnRestButton()
        {
            Close();
            m_aMainUI.OnRestButton();
        }
        public override void Close()
        {
            base.Close();
        }
        /// <summary>
        /// Fills the result view for every outcome, including deaths routed here by
        /// DoShowPlayerDie. It sets the title for the scene type, runs the achievement checks,
        /// shows the bonus line, applies the challenge gold change and then builds the reward rows
        /// from a copy of the item map.
        /// </summary>
        public void DoShowPlayerVictory(int _nGold, int _nPaiMing, bool _bRealV, int nLayer, Dictionary<int, int> _mapItemData)
        {
            nGold = _nGold;
            bRealV = _bRealV;
            m_aNormalBackButton.gameObject.SetActive(true);
            PlayerManager.Instance.m_amapItemBase.Clear();
            // The copy has to be made before the player's item map is cleared on the next lines,
            // because DoShowPlayerDie passes that same dictionary in as _mapItemData.
            Dictionary<int, int> _newItemData = new Dictionary<int, int>(_mapItemData);
            if (PlayerManager.Instance.PlayerControlCom != null)
            {
                PlayerManager.Instance.PlayerControlCom.m_amapItemData.Clear();
            }
            switch (PublicConst.m_eCurSceneType)
            {
                case T_CopeSceneType.E_Chuangguan:
                    int nCurMainLv = PublicConst.CurNormalMainLv;
                    int nCurLv = PublicConst.CurNormalLv;
                    int nMaxMainLv = GameRunTimeData.Instance.GetChuangguanMaxMainLv();
                    int nMaxLv = GameRunTimeData.Instance.GetCurChuangguanMaxStarLv(nCurMainLv);
                    //7025206为金币的SN
                    m_aGoldTitle.gameObject.SetActive(true);
                    string sGoldTitle = GameRunTimeData.Instance.GetLanguageData(30055);
                    DesignItemDrop itemDropData = GameRunTimeData.Instance.GetItemDropData(PublicConst.CurNormalMainLv, PublicConst.CurNormalLv);
                    // The gold title shows the drop table's gold scale for the current main level
                    // and level.
                    float fScale = itemDropData.m_ngoldscale;
                    m_aGoldTitle.text = string.Format(sGoldTitle, fScale);
                    GameData.Instance.SetOpenNormalLayer(nLayer);
                    ChengJiuManager.Instance.CheckUseSkill(PlayerManager.Instance.PlayerControlCom.m_aMapUseSkill, true);
                    if (bRealV)
                    {
                        m_aTitle.text = "  通关！";
                        AudioManager.Instance.PlaySound(PublicConst.CombatVictorySoundPath);
                    }
                    else
                    {
                        m_aTitle.text = StringData.shibai_1;
                        AudioManager.Instance.PlaySound(PublicConst.CombatFailSoundPath);
                    }
                    // Collects the SNs of the non-null skills, sorts them, and then builds a
                    // comma-separated list of skill names in ascending SN order.
                    string curSkillName = "";
                    List<int> aSkillName = new List<int>();
                    foreach (var item in PlayerManager.Instance.PlayerControlCom.m_ltSkill)
                    {
                        if (item == null)
                            continue;
                        aSkillName.Add(item.m_aSkillData.m_nSN);
                    }
                    aSkillName.Sort();
                    for (int i = 0; i < aSkillName.Count; i++)
                    {
                        int nSN = aSkillName[i];
                        BaseSkill sa = PlayerManager.Instance.PlayerControlCom.m_ltSkill.Find(a => a != null && a.m_aSkillData.m_nSN == (nSN));
                        if (sa != null)
                        {
                            curSkillName = curSkillName + sa.m_aSkillData.m_strSkillName + ",";
                        }
                    }
                    break;
                case T_CopeSceneType.E_WuJing:
                    // In these modes the skill-use achievement check runs only from layer 10
                    // upward; in Chuangguan it always runs.
                    if (nLayer >= 10)
                    {
                        ChengJiuManager.Instance.CheckUseSkill(PlayerManager.Instance.PlayerControlCom.m_aMapUseSkill, true);
                    }
                    string strWuJing = "";
                    if (bRealV)
                    {
                        strWuJing = StringData.wujing_1;
                    }
                    else
                    {
                        if (PublicConst.bTiaolou)
                        {
                            strWuJing = StringData.wujing_3;
                        }
                        else
                        {
                            strWuJing = StringData.wujing_2;
                        }
                    }
                    strWuJing = string.Format(strWuJing, nLayer.ToString());
                    m_aTitle.text = strWuJing;
                    break;
                case T_CopeSceneType.E_DaLuanDou:
                    string strDaLuanDou = StringData.daluandou_4;
                    // Ranking modes put the rank into the title; a death routed through
                    // DoShowPlayerDie passes rank 0.
                    strDaLuanDou = string.Format(strDaLuanDou, _nPaiMing.ToString());
                    m_aTitle.text = strDaLuanDou;
                    break;
                case T_CopeSceneType.E_GouGou:
                    string strGouGou = StringData.goufei_3;
                    strGouGou = string.Format(strGouGou, _nPaiMing.ToString());
                    m_aTitle.text = strGouGou;
                    break;
                case T_CopeSceneType.E_TaFang:
                    string strTaFang = "";
                    if (bRealV)
                    {
                        strTaFang = StringData.tafang_1;
                    }
                    else
                    {
                        strTaFang = string.Format(StringData.tafang_2, nLayer.ToString());
                    }
                    m_aTitle.text = strTaFang;
                    break;
                case T_CopeSceneType.E_Custom:
                    string strCustom = PublicConst.m_aCurCopeScene.strShenli;
                    m_aTitle.text = strCustom;
                    break;
                case T_CopeSceneType.E_LangChao:
                    if (nLayer >= 10)
                    {
                        ChengJiuManager.Instance.CheckUseSkill(PlayerManager.Instance.PlayerControlCom.m_aMapUseSkill, true);
                    }
                    string strLangChao = "";
                    strLangChao = string.Format(strLangChao, nLayer.ToString());
                    m_aTitle.text = strLangChao;
                    break;
            }
            // The challenge line takes priority over the first-pass line when both flags are set.
            // It shows the reward scale from the challenge quality table.
            if(bChallenge)
            {
                m_aOtherTitle.gameObject.SetActive(true);
                string strChallenge = GameRunTimeData.Instance.GetLanguageData(30057);
                DesignChallangeQuality aDesignChallengeQuality = GameRunTimeData.Instance.GetChallangeQualityByQua(eChallengeQua);
                string sOtherTitle = string.Format(strChallenge, aDesignChallengeQuality.rewardScale.ToString());
                m_aOtherTitle.text = sOtherTitle;
            }
            else if(bFirstPass)
            {
                m_aOtherTitle.gameObject.SetActive(true);
                string strFirstPass = GameRunTimeData.Instance.GetLanguageData(30056);
                m_aOtherTitle.text = strFirstPass;
            }
            // When the current challenge has finished at run time and gold is among the rewards,
            // the gold change is applied to GameData and is also added to the gold count shown in
            // the list. A result of zero takes the SubGoldNum(0) branch.
            if (ChallengeDataManager.Instance.m_aCurChallengeData != null)
            {
                if (ChallengeDataManager.Instance.m_aCurChallengeData.bRunTimeFinish)
                {
                    if (_newItemData.ContainsKey(ItemBase.GoldSN))
                    {
                        int fScaleNum = GetGoldADD(ChallengeDataManager.Instance.m_aCurChallengeData, _newItemData[ItemBase.GoldSN]);
                        if (fScaleNum > 0)
                        {
                            GameData.Instance.AddGoldNum(fScaleNum);
                        }
                        else
                        {
                            GameData.Instance.SubGoldNum(-fScaleNum);
                        }
                        _newItemData[ItemBase.GoldSN] += fScaleNum;
                    }
                }
            }
            SetData(_newItemData);
        }

        /// <summary>
        /// Sums a rounded gold change from the challenge's plus factor and sub factor. Each factor
        /// counts only when its type is E_GoldRate. The plus part rounds half up: fValue 0.25 with
        /// nNum 10 gives 2.5, and 25 % 10 is 5, which is at least 5, so the result is 3; 0.23 gives
        /// 2.3 and so 2. The sub part mirrors this for negative values: -0.25 gives -2.5, and -25 %
        /// 10 is -5, so (int)-2.5 - 1 gives -3.
        /// </summary>
        public int GetGoldADD(ChallengeData a, int nNum)
        {
            int nNumber = 0;
            if (a != null && a.m_aPlus != null)
            {
                if (a.m_aPlus.m_aFactorData.m_eFactorDataType == T_FactorDataType.E_GoldRate)
                {
                    if (a.m_aPlus.m_aFactorData != null)
                    {
                        // The float % keeps the sign and the fraction, so this tests the tenths
                        // digit together with anything below it; 2.57 gives 25.7 % 10 = 5.7 and
                        // rounds up.
                        if ((a.m_aPlus.m_aFactorData.fValue * nNum * 10) % 10 >= 5)
                        {
                            nNumber += (int)(a.m_aPlus.m_aFactorData.fValue * nNum) + 1;
                        }
                        else
                        {
                            nNumber += (int)(a.m_aPlus.m_aFactorData.fValue * nNum);

                        }
                    }
                }
            }
            if (a != null)
            {
                if (a.m_aSub != null)
                {
                    if (a.m_aSub.m_aFactorData.m_eFactorDataType == T_FactorDataType.E_GoldRate)
                    {
                        if (a.m_aSub.m_aFactorData != null)
                        {
                            if ((a.m_aSub.m_aFactorData.fValue * nNum * 10) % 10 <= -5)
                            {
                                nNumber += (int)(a.m_aSub.m_aFactorData.fValue * nNum) - 1;
                            }
                            else
                            {
                                nNumber += (int)(a.m_aSub.m_aFactorData.fValue * nNum);

                            }
                        }
                    }
                }
            }
            return nNumber;
        }


        // 解锁主动技能
        private void AddUnLockSkill()
        {
            int nMainLv = GameData.Instance.m_aSaveData.m_aChuangguanLv.nMainLv;
            int nLv = GameData.Instance.m_aSaveData.m_aChuangguanLv.nLv;
            DesignChuangguanLvData aChuangguanLvData = GameRunTimeData.Instance.GetChuangguanLvData(nMainLv, nLv);
            if (aChuangguanLvData.unLockSkill != null)
            {
                List<int> sa = aChuangguanLvData.unLockSkill;
                foreach (var item in sa)
                {
                    GameData.Instance.AddUnLockSkill(item);
                }
            }
        }

        /// <summary>
        /// Resolves the controlled player's SN through the hero data table to its item name.
        /// </summary>
        private string getHeroName()
        {
            int nSN = PlayerManager.Instance.PlayerControlCom.nSN;
            DesignPlayerPawnData playerPawnData = GameRunTimeData.Instance.m_aAllHeroData[nSN];
            return playerPawnData.m_strItemName;
        }

        /// <summary>
        /// Handles a death by scene type. LangChao and WuJing first grant the items the player
        /// collected and then show them through the victory path with bRealV set to false.
        /// Chuangguan and GouGou go to the same path with the given map and rank 0, so the title
        /// set here is replaced there. The cases that return skip the fail sound at the end. The
        /// other cases, and GouGou, which breaks, play the sound.
        /// </summary>
        public void DoShowPlayerDie(int nLayer, Dictionary<int, int> _mapItemData)
        {
            switch (PublicConst.m_eCurSceneType)
            {
                case T_CopeSceneType.E_LangChao:
                case T_CopeSceneType.E_WuJing:
                    AddReawardData(PlayerManager.Instance.PlayerControlCom.m_amapItemData);
                    DoShowPlayerVictory(nGold, 0, false, nLayer, PlayerManager.Instance.PlayerControlCom.m_amapItemData);
                    return;
                case T_CopeSceneType.E_Chuangguan:
                    m_aTitle.text = StringData.shibai_1;
                    DoShowPlayerVictory(nGold, 0, false, nLayer, _mapItemData);
                    return;
                case T_CopeSceneType.E_GouGou:
                    m_aTitle.text = StringData.shibai_1;
                    DoShowPlayerVictory(nGold, 0, false, nLayer, _mapItemData);
                    break;
                case T_CopeSceneType.E_TaFang:
                case T_CopeSceneType.E_DaLuanDou:
                    break;
                case T_CopeSceneType.E_Custom:
                    string strCustom = PublicConst.m_aCurCopeScene.strShiBai;
                    m_aTitle.text = strCustom;
                    break;
            }
            AudioManager.Instance.PlaySound("Prefer/Sound/CombatFail");
        }

        /// <summary>
        /// 关卡奖励
        /// </summary>
        protected void AddReawardData(Dictionary<int, int> _mapItemData)
        {
            foreach (int nSN in _mapItemData.Keys)
            {
                int num = _mapItemData[nSN];
                GameData.Instance.AddItem(nSN, num);
            }
        }

        /// <summary>
        /// Shows the chest and hides the reward panel when the panel exists. It then destroys the
        /// reward row objects left from an earlier call and creates one row under m_aContent for
        /// each entry with a non-zero count; {A:0, B:2} produces one row.
        /// </summary>
        public void SetData(Dictionary<int, int> _mapItemData)
        {
            m_mapItemData = _mapItemData;
            if (null != m_aRealShow)
            {
                m_aRealShow.SetActive(false);
                m_aBaoXiang.SetActive(true);
            }
            _ltSN.Clear();
            for (int i = 0; i < ltHotFixCommonRewardItem.Count; i++)
            {
                ResouceLoadManager.Instance.DestroyObj(ltHotFixCommonRewardItem[i].m_aObj);
            }
            ltHotFixCommonRewardItem.Clear();


            foreach (int nSN in m_mapItemData.Keys)
            {
                int num = m_mapItemData[nSN];
                if (num == 0)
                {
                    continue;
                }
                GameObject aObj = ResouceLoadManager.Instance.LoadObj(HotFixPublicConst.Common_Reward_ItemPath, m_aContent.transform);
                HotFixCommonRewardItem aHotFixCommonRewardItem = new HotFixCommonRewardItem(aObj.transform);
                aHotFixCommonRewardItem.SetData(nSN, num);
                ltHotFixCommonRewardItem.Add(aHotFixCommonRewardItem);
            }
        }


        /// <summary>
        /// Reveals the reward panel and hides the chest, the reverse of what SetData does.
        /// </summary>
        public void OnBaoxiangButton()
        {
            if (null != m_aRealShow)
            {
                m_aRealShow.SetActive(true);
                m_aBaoXiang.SetActive(false);
            }
        }
        public void OnReturnButton()
        {
            if (ReturnLobbyEvent != null)
                ReturnLobbyEvent();
        }

        public void OnMianFeiButtonClick()
        {
            AdCloseCallback(true);
        }

        /// <summary>
        /// Only a true result changes anything. The back button is hidden, and each item in
        /// _ltItemObj is shown at three times its count while twice its count is added to GameData;
        /// a count of 5 shows 15 and adds 10.
        /// </summary>
        private void AdCloseCallback(bool b)
        {
            if (b)
            {
                m_aNormalBackButton.gameObject.SetActive(false);
                foreach (VictoryItemCom a in _ltItemObj)
                {
                    int sn = a.m_nSN;
                    int num = a.m_nNum;
                    a.SetData(sn, num * 3);
                    GameData.Instance.AddItem(sn, num * 2);
                }
            }
        }

        /// <summary>
        /// Stores the level, the ShengJiangOrEqual outcome and the challenge flags, merges the
        /// rewards into aMapReward, sends an analytics event and opens the window. bVictory is
        /// always true here; whether the run was actually won is carried in bRealV.
        /// </summary>
        public void OnShowVictoryUIEvent(int lv, List<RewardVO_Client> _ltReward, int nPaiMing, bool victory,ShengJiangOrEqual b,bool _bChallenge,T_Quality _eChallengeQua,bool _bFirstPass)
        {
            shengjiang = b;
            nLayer = lv;
            int nGoldNum = 0;
            int nGold = 0;
            bChallenge = _bChallenge;
            eChallengeQua = _eChallengeQua;
            bFirstPass = _bFirstPass;
            Dictionary<T_Quality, int> adic = new Dictionary<T_Quality, int>();
            Dictionary<string, object> dic = new Dictionary<string, object>();
            for (int i = 0; i < _ltReward.Count; i++)
            {
                // Only a new skill reward updates sn; if several are new, the last one in the list
                // wins.
                if (_ltReward[i].type == T_ItemType.E_Skill)
                {
                    if (_ltReward[i].is_New)
                    {
                        sn = _ltReward[i].sn;
                    }
                }
                // The type and the SN are combined into one key, so the same SN under different
                // types stays separate. A key that is already present keeps its first count, and
                // that reward adds nothing to the analytics dictionary.
                int snSave = MyTools.GetSNByTypeAndSN(_ltReward[i].type, _ltReward[i].sn);
                if (aMapReward.ContainsKey(snSave))
                {

                }
                else
                {
                    aMapReward.Add(snSave, _ltReward[i].num);
                    switch (_ltReward[i].type)
                    {
                        case T_ItemType.E_Item:
                            ItemData aData = GameRunTimeData.Instance.GetDesignDataBaseBySN<ItemData>(T_DesignData.E_DD_ITEM, _ltReward[i].sn);
                            string bItemSn = GameRunTimeData.Instance.GetLanguageData(aData.nShowNameID);
                            string c = "item" + _ltReward[i].sn.ToString();
                            if(!dic.ContainsKey(c))
                            {
                                dic.Add(c, _ltReward[i].num);
                            }
                            break;
                        case T_ItemType.E_Gold:
                            dic.Add("GoldNum", _ltReward[i].num);
                            break;
                        // Skill rewards are summed per quality rather than per SN. Two skills of
                        // one quality with counts 1 and 2 give a total of 3, sent under "skillqua"
                        // followed by that quality's int value.
                        case T_ItemType.E_Skill:
                            SkillData aSkillData = GameRunTimeData.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.E_DD_SKILL, _ltReward[i].sn);
                            string bSkillName = GameRunTimeData.Instance.GetLanguageData(aSkillData.nShowNameID);
                            if(!adic.ContainsKey(aSkillData.m_eQuality))
                            {
                                adic.Add(aSkillData.m_eQuality, 0);
                            }
                            adic[aSkillData.m_eQuality] += _ltReward[i].num;
                            break;
                    }
                }
            }
            foreach (var item in adic.Keys)
            {
                string asdf = "skillqua" + ((int)item).ToString();
                dic.Add(asdf, adic[item]);
            }
            switch (PublicConst.m_eCurSceneType)
            {
                case T_CopeSceneType.E_Chuangguan:
                    if(PublicConst.bLoopNormal)
                    {
                        dic.Add("scenename", "循环玩");
                    }
                    else
                    {
                        dic.Add("scenename", "闯关");
                    }
                    break;
                case T_CopeSceneType.E_GouGou:
                    dic.Add("scenename", "钩肥");
                    break;
                default:
                    break;
            }
            // ChallengeQua is -1 when this is not a challenge run; otherwise it is the quality's
            // int value.
            if(bChallenge)
            {
                dic.Add("ChallengeQua", (int)eChallengeQua);
            }
            else
            {
                dic.Add("ChallengeQua", -1);
            }
            dic.Add("MainLv", GameData.Instance.m_aSaveData.m_aChuangguanLv.nMainLv);
            dic.Add("CurLv", GameData.Instance.m_aSaveData.m_aChuangguanLv.nLv);
            StatisticsManager.Instance.TrackEvent("Key_JieSuan", dic);
            bVictory = true;
            this.nPaiMing = nPaiMing;
            this.bRealV = victory;
            Open();
        }

        /// <summary>
        /// Stores the layer and the ShengJiangOrEqual outcome, sets bVictory to false so that
        /// OnUIOpen takes the death path, and opens the window. The reward map and the challenge
        /// flags keep their earlier values.
        /// </summary>
        public void OnShowPlayerDieEvent(int obj, ShengJiangOrEqual shengjiang)
        {
            this.shengjiang = shengjiang;
            nLayer = obj;
            bVictory = false;
            Open();
        }
    }
}
