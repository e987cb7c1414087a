/*
 * Runs one shared upgrade popup for three operations: skill level-up, skill break and hero
 * level-up. SetData stores a serial number and operation type, then rebuilds the title, icon, stat
 * rows and material rows; the material pass disables the button when any requirement is short.
 * Pressing the button sends the request matching the type over the TCP socket. Only the break
 * response is subscribed through AddListener and RemoveListener; it updates saved skill data,
 * shows rewards, reports through CloseEvent, closes and records a statistics event.
 */
using System;
using System.Collections.Generic;
using Proto.HotFix;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixCommonUpUILogic : HotFixUIBase
    {
        public bool bEnough = true;
        /// <summary>
        /// Holds a skill serial number for the two skill types and a hero serial number for
        /// HeroShengJi.
        /// </summary>
        public int sn;

        /// <summary>
        /// Both prefabs are instantiated once per row under the matching content node.
        /// </summary>
        public string sTiaoMuItemPath = "Assets/Art/pgbundle/UI/package_hotfix_common/CommonUp_TiaoMuItem.prefab";
        public string sCaiLiaoItemPath = "Assets/Art/pgbundle/UI/package_hotfix_common/CommonUp_CaiLiaoItem.prefab";

        /// <summary>
        /// Both lists keep the row wrappers so the next SetData can destroy the previous instances
        /// before building new ones.
        /// </summary>
        public List<HotFixCommonUpTiaoMuIten> ltHotFixCommonUpTiaoMuIten = new List<HotFixCommonUpTiaoMuIten>();
        public List<HotFixCommonUpCaiLiaoItem> ltHotFixCommonUpCaiLiaoItem = new List<HotFixCommonUpCaiLiaoItem>();

        public T_UpType eUpType;
        public Image a_Icon;
        public Text aUp_Name;
        public GameObject aUp_TiaoMuContent;
        public GameObject aUp_CaiLiaoContent;
        public GameObject aHideText;
        public Button aUp_Button;
        public Text aUp_Button_Text;
        public Button aUP_BG;

        /// <summary>
        /// Called with true after a successful break response, just before the window closes.
        /// </summary>
        public Action<bool> CloseEvent = null;

        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            a_Icon = Find("_Icon").GetComponent<Image>();
            aUp_Name = Find("Up_Name").GetComponent<Text>();
            aUp_TiaoMuContent = Find("Up_TiaoMuContent").gameObject;
            aUp_CaiLiaoContent = Find("Up_CaiLiaoContent").gameObject;
            aHideText = Find("HideText").gameObject;
            aUp_Button = Find("Up_Button").GetComponent<Button>();
            HotFixTools.ButtonAddListener(aUp_Button, OnUp_ButtonClick);
            aUp_Button_Text = Find("Up_Button_Text").GetComponent<Text>();
            aUP_BG = Find("UP_BG").GetComponent<Button>();
            HotFixTools.ButtonAddListener(aUP_BG, OnUP_BGClick);
        }

        private void OnUP_BGClick()
        {
            Close();
        }

        private void OnUp_ButtonClick()
        {
            // Types outside the three listed cases make the button do nothing.
            switch (eUpType)
            {
                case T_UpType.SkillShengJi:
                    SkillShengJiEvent();
                    break;
                case T_UpType.SkillTuPo:
                    SkillTuPoEvent();
                    break;
                case T_UpType.HeroShengJi:
                    HeroShengJiEvent();
                    break;
            }
        }

        private void SkillShengJiEvent()
        {
            var aSkillAddExp_C2S = new global::Proto.HotFix.SkillLvUp_C2S();
            // The request carries only the serial number; the command id passed to SendMessage
            // selects the operation.
            aSkillAddExp_C2S.Sn = sn;
            var aBytes = HotFixTools.NetMessageToBytes(aSkillAddExp_C2S);
            NetEngine.TcpSocket.Instance.SendMessage((int)HotFixCmdEnum.SkillLvUpC2S, aBytes);
        }

        private void SkillTuPoEvent()
        {
            var aSkillAddExp_C2S = new global::Proto.HotFix.SkillBreakLvUp_C2S();
            aSkillAddExp_C2S.Sn = sn;
            var aBytes = HotFixTools.NetMessageToBytes(aSkillAddExp_C2S);
            NetEngine.TcpSocket.Instance.SendMessage((int)HotFixCmdEnum.SkillBreakLvUpC2S, aBytes);
        }

        private void HeroShengJiEvent()
        {
            var aHeroAddExp_C2S = new global::Proto.HotFix.HeroLvUp_C2S();
            aHeroAddExp_C2S.Sn = sn;
            var aBytes = HotFixTools.NetMessageToBytes(aHeroAddExp_C2S);
            NetEngine.TcpSocket.Instance.SendMessage((int)HotFixCmdEnum.HeroLvUpC2S, aBytes);
        }

        protected override void AddListener()
        {
            base.AddListener();
            // Only the break response is handled here; level-up responses are not subscribed in
            // this class.
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)HotFixCmdEnum.SkillBreakLvUpS2C, OnHandleSkillBreakLvUpS2C);
        }

        protected override void RemoveListener()
        {
            base.RemoveListener();
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)HotFixCmdEnum.SkillBreakLvUpS2C, OnHandleSkillBreakLvUpS2C);
        }

        private void OnHandleSkillBreakLvUpS2C(NetEngine.MSGProtoBuf obj)
        {
            var aSkillAddExp_S2C = SkillBreakLvUp_S2C.Parser.ParseFrom(obj.Bytes);
            // A null parse result leaves saved data and the window unchanged.
            if (aSkillAddExp_S2C == null)
            {
                return;
            }

            var aInfo = aSkillAddExp_S2C.Info;
            var aKeyValueList = new List<KeyValue>();
            // Each talent entry becomes a KeyValue of talent serial number to step before the
            // saved skill data is updated.
            foreach (var aTalent in aInfo.TalentData)
            {
                var a = new KeyValue();
                a.m_nKey = aTalent.NTalentSN;
                a.m_nValue = aTalent.NStep;
                aKeyValueList.Add(a);
            }

            Singleton<GameData>.Instance.UpdateSkillData(aInfo.Sn, aInfo.Lv, aInfo.Num, aInfo.BreakLv, aInfo.SoltNum, aInfo.New, aKeyValueList);
            var ltItem = new List<CommonItemClass>();
            for (var i = 0; i < aSkillAddExp_S2C.Reward.Count; ++i)
            {
                var item = new CommonItemClass();
                // The reward's item serial number is derived from both its type and raw serial
                // number through MyTools.
                item.sn = MyTools.GetSNByTypeAndSN((T_ItemType) aSkillAddExp_S2C.Reward[i].Type, aSkillAddExp_S2C.Reward[i].Sn);
                item.type = (T_ItemType) aSkillAddExp_S2C.Reward[i].Type;
                item.num = aSkillAddExp_S2C.Reward[i].Num;
                ltItem.Add(item);
            }

            var title = Singleton<GameRunTimeData>.Instance.GetLanguageData(30048);
            // The reward window opens before CloseEvent fires and this window closes, so it is
            // already showing when subscribers run.
            HotFixSingleton<HotFixUIManager>.Instance.OpenaCommonRewardUILogic(ltItem, title);
            CloseEvent?.Invoke(true);
            Close();

            // Tracking runs after Close using values already read from the response; SkillName is
            // added only when a skill design row exists.
            var aD = new Dictionary<string, object>();
            aD.Add("SkillSN", aInfo.Sn);
            aD.Add("SkillBreakLv", aInfo.BreakLv);
            var skillData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.Skill, aInfo.Sn);
            if (skillData != null) aD.Add("SkillName", Singleton<GameRunTimeData>.Instance.GetLanguageData(skillData.nShowNameID));
            Singleton<StatisticsManager>.Instance.TrackEvent("Key_SkillBreak", aD);
        }

        private void _Delay(object obj)
        {
            CloseEvent?.Invoke(true);
            Close();
        }

        public void SetData(int sn, T_UpType eUpType)
        {
            this.sn = sn;
            this.eUpType = eUpType;
            // The button is reset to enabled on every call because CheckNum can only disable it; a
            // short material during this refresh disables it again.
            aUp_Button.interactable = true;
            aHideText.SetActive(!aUp_Button.interactable);
            SetNameAndIcon();
            // Stat rows are built before material rows, so only the material pass changes the
            // button state.
            SetTiaoMuData();
            SetCaiLiaoData();
        }

        private void SetNameAndIcon()
        {
            // Skill types take their icon from SkillData and hero level-up takes it from
            // DesignPlayerPawnData, both looked up by sn.
            switch (eUpType)
            {
                case T_UpType.SkillShengJi:
                    aUp_Name.text = "技能升级";
                    aUp_Button_Text.text = "升级";
                    var aDesignData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.Skill, sn);
                    a_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(aDesignData.SkillIconPath);
                    break;
                case T_UpType.HeroShengJi:
                    aUp_Name.text = "冒险家升级";
                    aUp_Button_Text.text = "升级";
                    var heroDesignData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignPlayerPawnData>(T_DesignData.PlayerPawn, sn);
                    a_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(heroDesignData.m_aStrIcon);
                    break;
                case T_UpType.SkillTuPo:
                    aUp_Name.text = "技能突破";
                    aUp_Button_Text.text = "突破";
                    var skillDesignData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.Skill, sn);
                    a_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(skillDesignData.SkillIconPath);
                    break;
            }
        }

        private void SetCaiLiaoData()
        {
            // Rows from a previous SetData are destroyed first so repeated calls do not stack
            // rows.
            for (var i = 0; i < ltHotFixCommonUpCaiLiaoItem.Count; ++i)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(ltHotFixCommonUpCaiLiaoItem[i].m_aObj);
            }

            ltHotFixCommonUpCaiLiaoItem.Clear();
            var aCardUpNeedClass = new List<CommonItemClass>();
            switch (eUpType)
            {
                case T_UpType.SkillShengJi:
                    var aSkillData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.Skill, sn);
                    var lvData = Singleton<GameData>.Instance.GetSkillLvBySN(sn);
                    // Key and value become card count and coin count; if the helper returns key 10
                    // and value 500, the rows need 10 of this skill's cards and 500 coins.
                    var aKeyValue = MyTools.GetSkillUpNeedCardNumAndGoldNumByQuaAndLv(aSkillData.m_eQuality, lvData);
                    var aCommonItem = new CommonItemClass();
                    aCommonItem.type = T_ItemType.SKILLCARD;
                    aCommonItem.sn = sn;
                    aCommonItem.num = aKeyValue.m_nKey;
                    aCardUpNeedClass.Add(aCommonItem);
                    aCommonItem = new CommonItemClass();
                    aCommonItem.sn = 7020001;
                    aCommonItem.type = T_ItemType.COIN;
                    aCommonItem.num = aKeyValue.m_nValue;
                    aCardUpNeedClass.Add(aCommonItem);
                    break;
                case T_UpType.SkillTuPo:
                    var aBreakLevel = Singleton<GameData>.Instance.GetSkillBreakLvBySN(sn);
                    // The current break level indexes the config list directly, so break level 0
                    // reads the first entry.
                    var aBreakNeed = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltBreakSkill[aBreakLevel];
                    aCardUpNeedClass = aBreakNeed.ltNeedItem;
                    break;
                case T_UpType.HeroShengJi:
                    var aHeroTalentDataVO = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltHeroLvUpNeed;
                    var i16Lv = Singleton<GameData>.Instance.GetHeroBySN(sn).nLv;
                    // Hero levels start at 1, so level 1 reads index 0 of the level-up table.
                    aCardUpNeedClass = aHeroTalentDataVO[i16Lv - 1].ltItem;
                    break;
            }

            // With no material list, no material rows are built and CheckNum never runs, so the
            // button stays enabled from SetData.
            if (aCardUpNeedClass == null)
            {
                MyLog.LogError($"{sn}:{eUpType}材料配置为空");
                return;
            }

            for (var i = 0; i < aCardUpNeedClass.Count; ++i)
            {
                var aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(sCaiLiaoItemPath, aUp_CaiLiaoContent.transform);
                var a = new HotFixCommonUpCaiLiaoItem(aObj.transform);
                var aHaveNum = MyTools.GetItemSaveDataNumByCommonItemClass(aCardUpNeedClass[i], sn);
                float aNeedNum = aCardUpNeedClass[i].num;
                // Beyond returning the comparison, CheckNum updates the button and hint text as a
                // side effect.
                var aCheckNum = CheckNum(aHaveNum, (int) aNeedNum);
                var aString = "";
                if (!aCheckNum)
                {
                    // Only the owned count is coloured red when short; needing 10 with 3 owned
                    // shows the formatted 3 in red, then a slash and the formatted 10.
                    aString = $"<color=#e41515>{MyTools.GetNumString(aHaveNum)}</color>/{MyTools.GetNumString(aNeedNum)}";
                }
                else
                {
                    aString = $"{MyTools.GetNumString(aHaveNum)}/{MyTools.GetNumString(aNeedNum)}";
                }

                a.SetData(MyTools.GetIconPathByCommonItemClass(aCardUpNeedClass[i], sn), aString);
                ltHotFixCommonUpCaiLiaoItem.Add(a);
            }
        }

        /// <summary>
        /// A shortage disables the button, and nothing here re-enables it, so one short material
        /// keeps it disabled for the rest of the list. The hint text follows the button and is
        /// shown whenever it is disabled.
        /// </summary>
        private bool CheckNum(int x, int y)
        {
            if (x < y)
            {
                aUp_Button.interactable = false;
            }

            aHideText.SetActive(!aUp_Button.interactable);
            return x >= y;
        }

        private void SetTiaoMuData()
        {
            for (var i = 0; i < ltHotFixCommonUpTiaoMuIten.Count; ++i)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(ltHotFixCommonUpTiaoMuIten[i].m_aObj);
            }

            ltHotFixCommonUpTiaoMuIten.Clear();
            switch (eUpType)
            {
                case T_UpType.SkillShengJi:
                    var aSkillData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.Skill, sn);
                    var lvData = Singleton<GameData>.Instance.GetSkillBySn(sn).nLv;
                    // aNow holds the texts for the next level and aNow_1 those for the current
                    // level; both are indexed by the same i as arrSkillLvDes.
                    var aNow = MyTools.GetSkillLvUpDes(aSkillData, lvData + 1);
                    var aNow_1 = MyTools.GetSkillLvUpDes(aSkillData, lvData);
                    for (var i = 0; i < aSkillData.arrSkillLvDes.Count; ++i)
                    {
                        var aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(sTiaoMuItemPath, aUp_TiaoMuContent.transform);
                        var a = new HotFixCommonUpTiaoMuIten(aObj.transform);
                        a.SetData(aSkillData.arrSkillLvDes[i], aNow[i], eUpType, aNow_1[i]);
                        ltHotFixCommonUpTiaoMuIten.Add(a);
                    }

                    break;
                case T_UpType.SkillTuPo:
                    // Any exception while building break rows is logged; rows added before the
                    // failure stay in place.
                    try
                    {
                        var aSkillBreakData = Singleton<GameRunTimeData>.Instance.GetSkillBreakDataBySN(sn);
                        var aNowSkillBreakLv = Singleton<GameData>.Instance.GetSkillBreakLvBySN(sn);
                        // The current break level indexes the skill's break data, so break level 0
                        // shows the bonus of the first break.
                        var aData = aSkillBreakData.ltUpData[aNowSkillBreakLv];
                        var aObj1 = Singleton<ResouceLoadManager>.Instance.LoadObj(sTiaoMuItemPath, aUp_TiaoMuContent.transform);
                        var a1 = new HotFixCommonUpTiaoMuIten(aObj1.transform);
                        a1.SetData(MyTools.GetAttributeStringByType(aData.ltAddBaseCharacterAttribute), $"+{aData.m_fAddBaseCharacterAttribute}", eUpType);
                        ltHotFixCommonUpTiaoMuIten.Add(a1);
                        aObj1 = Singleton<ResouceLoadManager>.Instance.LoadObj(sTiaoMuItemPath, aUp_TiaoMuContent.transform);
                        a1 = new HotFixCommonUpTiaoMuIten(aObj1.transform);
                        // Every break row set ends with a fixed extra-slot row showing +1.
                        a1.SetData("技能天赋槽位", "+1", eUpType);
                        ltHotFixCommonUpTiaoMuIten.Add(a1);
                    }
                    catch (Exception)
                    {
                        MyLog.LogError($"{sn}的突破数据有错误");
                    }

                    break;
                case T_UpType.HeroShengJi:
                    var heroDesignData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignPlayerPawnData>(T_DesignData.PlayerPawn, sn);
                    var i16Lv = Singleton<GameData>.Instance.GetHeroBySN(sn).nLv;
                    // With no hero design row, the error is logged and no stat row is built.
                    if (heroDesignData == null)
                    {
                        MyLog.LogError($"{sn}错误");
                        return;
                    }

                    // As with materials, hero level 1 maps to index 0; a row appears only when
                    // that entry has a NextDes.
                    var aHeroTalentDataVO = heroDesignData.ltHeroTalentData[i16Lv - 1];
                    if (aHeroTalentDataVO.NextDes != null)
                    {
                        var aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(sTiaoMuItemPath, aUp_TiaoMuContent.transform);
                        var a = new HotFixCommonUpTiaoMuIten(aObj.transform);
                        a.SetData(aHeroTalentDataVO.NextDes, $"+{aHeroTalentDataVO.NextValue}", eUpType);
                        ltHotFixCommonUpTiaoMuIten.Add(a);
                    }

                    break;
            }
        }

        public override void Init()
        {
            base.Init();
            // Registered at pop-up level, unlike the two detail windows, which use menu level.
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_PopUI;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixcommonupui");
        }
    }
}
