/*
 * Runs a window where the player raises a skill's break level. SetData stores the skill SN and
 * builds two sets of prefab rows. One set shows attributes from the skill's break data at the
 * current break level; the other shows costs from the shared ltBreakSkill list at that level.
 * Clicking bottom_tupo checks owned item counts against that cost list and sends a SkillBreakLvUp
 * request only if every item is covered. The server reply, registered through AddListener and
 * removed through RemoveListener, writes the new skill data into GameData. After a short delay it
 * shows a message, fires CloseEvent with true and closes the window. Rows from an earlier build
 * are destroyed before rebuilding, so SetData can be called more than once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Proto.HotFix;

namespace HotFix
{
    public class HotFixSkillUpgradeUILogic : HotFixUIBase
    {
        /// <summary>
        /// Invoked with true only on the path that follows a successful break reply; the back
        /// button closes without raising it.
        /// </summary>
        public Action<bool> CloseEvent = null;

        /// <summary>
        /// Skill SN set by SetData; the click handler uses it for the request and lookups, so
        /// SetData must run before bottom_tupo can be pressed.
        /// </summary>
        public int m_nSN;

        /// <summary>
        /// Filled at click time from the break table for m_nSN.
        /// </summary>
        public SkillBreak aSkillBreak;

        /// <summary>
        /// Break level read at click time; it indexes the shared ltBreakSkill cost list.
        /// </summary>
        public int nBreakLv;
        ////BE_Generated_element_start
        ////HotFixSkillUpgradeUI
        ////atop_ButtonBack
        public Button m_atop_ButtonBack;
        ///Jinbi_TextNumber
        public Text m_aJinbi_TextNumber;
        ///ShuXing_Content
        public GameObject m_aShuXing_Content;
        /// <summary>
        /// Holds only the wrapper for the most recently built attribute row; the row objects
        /// themselves are tracked in temp.
        /// </summary>
        public HotFixSkillBreakShuXing m_aHotFixSkillBreakShuXing;
        ///CaiLiao_Content
        public GameObject m_aCaiLiao_Content;
        /// <summary>
        /// Holds only the wrapper for the most recently built cost row; the row objects are tracked
        /// in ltCaiLiaoObj.
        /// </summary>
        public HotFixSkillBreakCaiLiao m_aHotFixSkillBreakCaiLiao;


        ///bottom_tupo
        public Button m_abottom_tupo;

        ////BE_Generated_element_end

        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            ////BE_Generated_Button_AddListener_start
            ////atop_ButtonBack
            m_atop_ButtonBack = Find("top_ButtonBack").GetComponent<Button>();
            // Clearing before adding keeps a repeated call from stacking a second back handler on
            // the button.
            m_atop_ButtonBack.onClick.RemoveAllListeners();
            m_atop_ButtonBack.onClick.AddListener(Ontop_ButtonBackClickEvent);

            ///Jinbi_TextNumber
            m_aJinbi_TextNumber = Find("Jinbi_TextNumber").GetComponent<Text>();
            ///ShuXing_Content
            m_aShuXing_Content = Find("ShuXing_Content").gameObject;
            ///CaiLiao_Content
            m_aCaiLiao_Content = Find("CaiLiao_Content").gameObject;


            ///bottom_tupo
            m_abottom_tupo = Find("bottom_tupo").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_abottom_tupo, OnBottom_tupoClickEvent);
            ////BE_Generated_Button_AddListener_end
        }
        protected override void AddListener()
        {
            // The handler is registered with the message id, and the same delegate must be passed
            // to RemoveHandleMessage so it is actually removed.
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)HotFixCmdEnum.SkillBreakLvUpS2C, OnHandleSkillBreakLvUpS2C);
        }

        protected override void RemoveListener()
        {
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)HotFixCmdEnum.SkillBreakLvUpS2C, OnHandleSkillBreakLvUpS2C);
        }


        //S2C
        private void OnHandleSkillBreakLvUpS2C(NetEngine.MSGProtoBuf obj)
        {
            // Parses the raw reply bytes; a null result ends handling without touching any data.
            SkillBreakLvUp_S2C resultInfo = SkillBreakLvUp_S2C.Parser.ParseFrom(obj.Bytes);
            if (null == resultInfo)
                return;
            SkillInfoVO aInfo = resultInfo.Info;
            // Converts each talent entry into a KeyValue whose key is the talent SN and whose
            // value is its step.
            List<KeyValue> ltTalent = new List<KeyValue>();
            foreach (var subTalent in aInfo.TalentData)
            {
                KeyValue keyValue = new KeyValue();
                keyValue.m_nKey = subTalent.NTalentSN;
                keyValue.m_nValue = subTalent.NStep;
                ltTalent.Add(keyValue);
            }
            // Pushes level, count, break level, slot count, the New value and talents into the
            // local GameData for this SN.
            Singleton<GameData>.Instance.UpdateSkillData(aInfo.Sn, aInfo.Lv, aInfo.Num, aInfo.BreakLv, aInfo.SoltNum, aInfo.New, ltTalent);
            // Defers the message and close by 0.01 seconds, so they run in a timer callback rather
            // than inside the network handler.
            AddDelayTimeEvent(_Delay, 0.01f);
        }


        private void _Delay(object obj)
        {
            // The message is shown, then CloseEvent is raised with true, then the window closes.
            Singleton<UIManager>.Instance.OpenMessageBoxOne(Singleton<GameRunTimeData>.Instance.GetLanguageData(30026));
            CloseEvent?.Invoke(true);
            Close();
        }


        private void OnBottom_tupoClickEvent()
        {
            // Re-read on every click, so the check uses the break level at click time rather than
            // the one SetData displayed.
            aSkillBreak = Singleton<GameRunTimeData>.Instance.GetSkillBreakDataBySN(m_nSN);
            nBreakLv = Singleton<GameData>.Instance.GetSkillBreakLvBySN(m_nSN);
            // The cost list comes from one shared config indexed by break level, not from the
            // skill's own data. For example, break level 0 uses ltBreakSkill[0].ltNeedItem.
            List<CommonItemClass> ltNeedItem = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltBreakSkill[nBreakLv].ltNeedItem;
            // Nothing is deducted locally here; all state changes arrive with the server reply.
            if (CheckCaiLiaoNum(ltNeedItem))
            {
                SkillBreakLvUp_C2S resultInfo = new SkillBreakLvUp_C2S();
                resultInfo.Sn = m_nSN;
                byte[] sendData = HotFixTools.NetMessageToBytes(resultInfo);
                NetEngine.TcpSocket.Instance.SendMessage((int)HotFixCmdEnum.SkillBreakLvUpC2S, sendData);
            }
        }
        private void Break(List<KeyValue> ltNeedItem)
        {
            foreach (var keyValue in ltNeedItem)
            {
                Singleton<GameData>.Instance.SubItem(keyValue.m_nKey, (int)keyValue.m_nValue);
            }
            Singleton<GameData>.Instance.AddWorldExp(aSkillBreak.ltUpData[nBreakLv].nWorldExp);
            Singleton<GameData>.Instance.AddSkillBreakLvBySn(m_nSN);
            Singleton<UIManager>.Instance.OpenMessageBoxOne(Singleton<GameRunTimeData>.Instance.GetLanguageData(30026));
            CloseEvent?.Invoke(true);
            Close();
        }
        /// <summary>
        /// Stops at the first item whose required num exceeds the owned count, shows a single
        /// message and returns false. An empty list returns true. For example, needing 5 with 3
        /// owned fails, while needing 5 with 5 owned passes because the test is strictly greater.
        /// </summary>
        private bool CheckCaiLiaoNum(List<CommonItemClass> ltNeedItem)
        {
            for (int i = 0; i < ltNeedItem.Count; i++)
            {
                long curNum = Singleton<GameRunTimeData>.Instance.GetItemNumByTypeAndSN(ltNeedItem[i].type, ltNeedItem[i].sn);
                if (ltNeedItem[i].num > curNum)
                {
                    Singleton<UIManager>.Instance.OpenMessageBoxOne(Singleton<GameRunTimeData>.Instance.GetLanguageData(30027));
                    return false;
                }
            }
            return true;
        }

        private void Ontop_ButtonBackClickEvent()
        {
            Close();
        }

        public override void Init()
        {
            base.Init();
            // Sets the window level and resolves the prefab path from its key; both are set after
            // base.Init.
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixskillupgradeui");
        }

        /// <summary>
        /// Order is store SN, then build attribute rows, then build cost rows.
        /// </summary>
        public void SetData(int nSN)
        {
            m_nSN = nSN;
            SetShuXingData(nSN);
            SetCaiLiaoData(nSN);
        }
        private void SetCaiLiaoData(int nSN)
        {
            // The current break level selects which entry of the shared cost list is shown.
            int curBreakLv = Singleton<GameData>.Instance.GetSkillBreakLvBySN(nSN);
            BreakSkillUpItem curBreakSkillUpItem = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltBreakSkill[curBreakLv];
            SetCaiLiao(curBreakSkillUpItem);
        }
        /// <summary>
        /// Cost rows spawned by the last SetCaiLiao call; they are destroyed and the list cleared
        /// at the start of the next call.
        /// </summary>
        public List<GameObject> ltCaiLiaoObj = new List<GameObject>();
        private void SetCaiLiao(BreakSkillUpItem Item)
        {

            foreach (var obj in ltCaiLiaoObj)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(obj.transform);
            }
            ltCaiLiaoObj.Clear();
            foreach (var item in Item.ltNeedItem)
            {
                // Owned count is read as a long and cast to int for display.
                int itemnum = (int)Singleton<GameRunTimeData>.Instance.GetItemNumByTypeAndSN(item.type, item.sn);
                ItemData aItemData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<ItemData>(T_DesignData.E_ItemData, item.sn);
                GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_skillui/mid_CaiLiao.prefab");
                ltCaiLiaoObj.Add(aObj);
                // SetParent keeps world scale by default, so localScale is reset to one after
                // parenting.
                aObj.transform.SetParent(m_aCaiLiao_Content.transform);
                aObj.transform.localScale = Vector3.one;
                m_aHotFixSkillBreakCaiLiao = new HotFixSkillBreakCaiLiao(aObj.transform);
                // Each row shows the item's name, the owned count and the required count.
                m_aHotFixSkillBreakCaiLiao.SetData(aItemData.m_strItemName, itemnum, (int)item.num);
            }
        }
        /// <summary>
        /// Attribute rows spawned by the last SetShuXingData call; they are destroyed at the start
        /// of the next call.
        /// </summary>
        public List<GameObject> temp = new List<GameObject>();
        private void SetShuXingData(int nSN)
        {
            SkillBreak Item = Singleton<GameRunTimeData>.Instance.GetSkillBreakDataBySN(nSN);
            // Missing break data or a null ltUpData logs an error and returns before any rows are
            // destroyed or built.
            if (null == Item)
            {
                Debug.LogError(string.Format("没配置{0}的skillbreak表", nSN));
                return;
            }
            int curLevel = Singleton<GameData>.Instance.GetSkillBreakLvBySN(nSN);
            if (Item.ltUpData == null)
            {
                Debug.LogError(string.Format("没配置好{0}的skillbreak表", nSN));
                return;
            }
            // ltUpData is indexed by the current break level, the same index used for the cost
            // list.
            BreakSkillUpData curBreakSkillUp = Item.ltUpData[curLevel];
            SkillData curSkillData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(nSN);

            foreach (var obj in temp)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(obj.transform);
            }
            temp.Clear();
            // Builds at most three rows. Row 0 shows the break type name with
            // m_fSkillBreakUpValue. Row 1 shows attribute text built from
            // ltAddBaseCharacterAttribute with m_fAddBaseCharacterAttribute. Row 2 appears only
            // when nSolt is non-zero, so there are two or three rows.
            for (int i = 0; i < 3; i++)
            {
                if (i < 2)
                {
                    GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_skillui/mid_ShuXing.prefab");
                    temp.Add(aObj);
                    aObj.transform.SetParent(m_aShuXing_Content.transform);
                    aObj.transform.localScale = Vector3.one;
                    m_aHotFixSkillBreakShuXing = new HotFixSkillBreakShuXing(aObj.transform);
                    if (i == 0)
                    {
                        m_aHotFixSkillBreakShuXing.SetData(curBreakSkillUp.m_sSkillBreakTypeName, false, 0, curBreakSkillUp.m_fSkillBreakUpValue);
                    }
                    else
                    {
                        string bufferstr = MyTools.GetCharacterBreakAttribute(curBreakSkillUp.ltAddBaseCharacterAttribute);
                        m_aHotFixSkillBreakShuXing.SetData(bufferstr, false, 0, curBreakSkillUp.m_fAddBaseCharacterAttribute);
                    }
                }
                else
                {
                    if (curBreakSkillUp.nSolt != 0)
                    {
                        GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_skillui/mid_ShuXing.prefab");
                        temp.Add(aObj);
                        aObj.transform.SetParent(m_aShuXing_Content.transform);
                        aObj.transform.localScale = Vector3.one;
                        m_aHotFixSkillBreakShuXing = new HotFixSkillBreakShuXing(aObj.transform);

                        // Current slot count for this skill at the current break level.
                        int num = Singleton<GameData>.Instance.GetCurrentSoltNumBySN_AND_BreakLv(nSN, curLevel);

                        // At break level 1 the shown value is the maximum slots minus the current
                        // count; for example, a max of 4 with 1 slot gives 3. At any other level
                        // it is nSolt.
                        m_aHotFixSkillBreakShuXing.SetData("天赋槽位", true, num, curLevel == 1 ? curSkillData.nSoltMaxNum - num : curBreakSkillUp.nSolt);
                    }
                }
            }
        }

        public override void Open()
        {
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
