/*
 * Runs the stage-challenge screen opened from the lobby. InitLoadSucceeObj finds widgets by name
 * and wires the buttons, five skill-group toggles and a looping level list; each open runs
 * DevInit, which fills the hero icon, the world and layer labels, the equipped skills and the
 * level rows. Player actions only send protobuf requests over the TCP socket, and the matching
 * server replies, registered in AddListener, update GameData, refresh the view and send analytics
 * events. The two start replies set PublicConst scene fields and hand off to the lobby.
 * mapLoopItem links each scroll cell's GameObject name to its HotFixLevelLvItem wrapper and is
 * kept current by the scroll's add and delete callbacks.
 */
#undef UNITY_EDITOR
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Timers;
using UnityEngine.Assertions;
using DG.Tweening;
using UnityEngine.Events;
using Proto.HotFix;
namespace HotFix
{
    /// <summary>
    /// HotFixUIBase does the loading; Init supplies the window level and prefab path, and
    /// InitLoadSucceeObj runs once the prefab objects can be found.
    /// </summary>
    public class HotFixChuangGuanUILogic_2 : HotFixUIBase
    {
        public UnityEngine.UI.Button m_aChuangGuan_ButtonBack;
        /// <summary>
        /// Raised by the skill-adjust button just before this window closes, so the owner can open
        /// the skill screen.
        /// </summary>
        public System.Action OnButtonTiaoZhuanSkillUIClickEvent = null;
        /// <summary>
        /// Raised by the hero-adjust button (OnButtonTiaoZhuanHeroUIClick), not by the back button,
        /// which only closes and updates the red dot.
        /// </summary>
        public System.Action OnChuangGuan_ButtonBackClickEvent = null;
        private UnityEngine.UI.Button m_aButtonTiaoZhuanSkillUI;
        private UnityEngine.UI.Image m_aIcon_Sprite;
        private UnityEngine.UI.Button m_aButtonTiaoZhuanHeroUI;
        private UnityEngine.UI.Button m_aChuangGuan_ButtonChuangGuan;
        public HotFixLobbyUILogic m_aHotFixLobbyUILogic;
        private UnityEngine.UI.Text m_aChuangGuan_WorldLv;
        private UnityEngine.UI.Text m_aSuiBianPlay_WorldLv;

        private UnityEngine.UI.Text m_aLevel_TextShiJie;
        public UnityEngine.UI.LoopScrollRect m_aLoopScrollLevel_Item;
        private UnityEngine.GameObject m_aChuangGuan_Content;
        public HotFixCustomsClearanceReward m_aHotFixCustomsClearanceReward;
        /// <summary>
        /// Set to the row whose chest was clicked, just before the reward request is sent.
        /// </summary>
        public HotFixLevelLvItem aHotFixLevelLvItem;
        //当前选择技能组
        public List<UnityEngine.UI.Toggle> m_lSkill_CurSkillGroup = new List<Toggle>();

        //上阵技能
        public List<HotFixMiniSkillButton> m_lShangZhenSkill = new List<HotFixMiniSkillButton>();
        //Scroll主线项
        Dictionary<string, HotFixLevelLvItem> mapLoopItem = new Dictionary<string, HotFixLevelLvItem>();

        /// <summary>
        /// Rows for the level list, rebuilt by InitWorldLvAndLayerItem on each open in reverse
        /// design-table order.
        /// </summary>
        public List<ChuangGuanLvData> m_ltChuangGuanLvData = new List<ChuangGuanLvData>();

        /// <summary>
        /// m_aTan and m_aGou are never shown together; DevInit picks one from bfirstPass.
        /// </summary>
        public GameObject m_aTan;
        public GameObject m_aGou;

        /// <summary>
        /// Finds every widget by its object name and wires handlers; the order in which toggles and
        /// skill slots are added matters, because other methods index these lists by position.
        /// </summary>
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aChuangGuan_ButtonBack = Find("ChuangGuan_ButtonBack").GetComponent<Button>(); //返回

            HotFixTools.ButtonAddListener(m_aChuangGuan_ButtonBack, OnChuangGuan_ButtonBackClick);

            m_aButtonTiaoZhuanSkillUI = Find("ButtonTiaoZhuanSkillUI").GetComponent<Button>();//调整技能

            HotFixTools.ButtonAddListener(m_aButtonTiaoZhuanSkillUI, OnButtonTiaoZhuanSkillUIClick);


            // The toggles go in as groups 1 to 5, so DevInit can select group N with index N - 1.
            Toggle tggCurSkillGroup1 = Find("CurSkillGroup_1").GetComponent<Toggle>();

            tggCurSkillGroup1.onValueChanged.AddListener(OnCurSkillGroupValueChangedEvent_1);

            m_lSkill_CurSkillGroup.Add(tggCurSkillGroup1);

            Toggle tggCurSkillGroup2 = Find("CurSkillGroup_2").GetComponent<Toggle>();

            tggCurSkillGroup2.onValueChanged.AddListener(OnCurSkillGroupValueChangedEvent_2);

            m_lSkill_CurSkillGroup.Add(tggCurSkillGroup2);

            Toggle tggCurSkillGroup3 = Find("CurSkillGroup_3").GetComponent<Toggle>();

            tggCurSkillGroup3.onValueChanged.AddListener(OnCurSkillGroupValueChangedEvent_3);

            m_lSkill_CurSkillGroup.Add(tggCurSkillGroup3);

            Toggle tggCurSkillGroup4 = Find("CurSkillGroup_4").GetComponent<Toggle>();

            tggCurSkillGroup4.onValueChanged.AddListener(OnCurSkillGroupValueChangedEvent_4);

            m_lSkill_CurSkillGroup.Add(tggCurSkillGroup4);

            Toggle tggCurSkillGroup5 = Find("CurSkillGroup_5").GetComponent<Toggle>();

            tggCurSkillGroup5.onValueChanged.AddListener(OnCurSkillGroupValueChangedEvent_5);

            m_lSkill_CurSkillGroup.Add(tggCurSkillGroup5);

            // Four slots in order; SetRightSkillGroupData fills slot i from entry i of
            // GetCurSelectSkill.
            HotFixMiniSkillButton aMiniSkillItem1 = new HotFixMiniSkillButton(Find("Skill_1_Button"));
            m_lShangZhenSkill.Add(aMiniSkillItem1);

            HotFixMiniSkillButton aMiniSkillItem2 = new HotFixMiniSkillButton(Find("Skill_2_Button"));
            m_lShangZhenSkill.Add(aMiniSkillItem2);

            HotFixMiniSkillButton aMiniSkillItem3 = new HotFixMiniSkillButton(Find("Skill_3_Button"));
            m_lShangZhenSkill.Add(aMiniSkillItem3);

            HotFixMiniSkillButton aMiniSkillItem4 = new HotFixMiniSkillButton(Find("Skill_4_Button"));
            m_lShangZhenSkill.Add(aMiniSkillItem4);

            m_aIcon_Sprite = Find("Icon_Sprite").GetComponent<Image>(); //英雄头像

            m_aButtonTiaoZhuanHeroUI = Find("ButtonTiaoZhuanHeroUI").GetComponent<Button>();//调整英雄
            HotFixTools.ButtonAddListener(m_aButtonTiaoZhuanHeroUI, OnButtonTiaoZhuanHeroUIClick);

            m_aChuangGuan_ButtonChuangGuan = Find("ChuangGuan_ButtonChuangGuan").GetComponent<Button>();

            HotFixTools.ButtonAddListener(m_aChuangGuan_ButtonChuangGuan, OnChuangGuan_ButtonChuangGuanClick);

            // The "just play" button sends a JustPlay start request, unlike the challenge button
            // above.
            Button btnWei = Find("ChuangGuan_ButtonSuiBianPlay").GetComponent<Button>();

            HotFixTools.ButtonAddListener(btnWei, OnChuangGuan_ButtonChuangLoopClick);

            m_aChuangGuan_WorldLv = Find("ChuangGuan_WorldLv").GetComponent<Text>(); //世界层数

            m_aSuiBianPlay_WorldLv = Find("SuiBianPlay_WorldLv").GetComponent<Text>(); //世界层数


            m_aLevel_TextShiJie = Find("Level_TextShiJie").GetComponent<Text>(); //竖向滑动栏目的世界

            m_aLoopScrollLevel_Item = Find("LoopScroll").GetComponent<LoopScrollRect>(); //竖向滑动栏目

            // Clearing first keeps handlers from stacking if this setup runs again on the same
            // scroll.
            m_aLoopScrollLevel_Item.onValueChanged.RemoveAllListeners();
            m_aLoopScrollLevel_Item.onValueChanged.AddListener(OnLoopScrollLevel_ItemValueChanged);

            m_aChuangGuan_Content = Find("ChuangGuan_Content").gameObject;

            // A single reward-detail popup is reused; OnItem_ButtonOpenXiangQingUIClickEvent sets
            // its sn before each Open.
            m_aHotFixCustomsClearanceReward = new HotFixCustomsClearanceReward();
            m_aTan = Find("Imagetan").gameObject;
            m_aGou = Find("Imagegou").gameObject;
            m_aHotFixCustomsClearanceReward.Init();
        }

        protected override void AddListener()
        {
            base.AddListener();

            // Replies are routed by command id; RemoveListener must unregister the same four pairs
            // so a closed window gets no messages.
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)HotFixCmdEnum.SkillGroupSetUseS2C, OnHandleSkillGroupSetUse);
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)HotFixCmdEnum.ChuangGuanGetRewardS2C, OnHandleChuangGuanGetReward);
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)HotFixCmdEnum.ChuangGuanChallengeStartS2C, OnHandleChuangGuanChallengeStart);
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)HotFixCmdEnum.ChuangGuanJustPlayStartS2C, OnHandleChuangGuanJustPlayStart);
        }

        protected override void RemoveListener()
        {
            base.RemoveListener();
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)HotFixCmdEnum.SkillGroupSetUseS2C, OnHandleSkillGroupSetUse);
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)HotFixCmdEnum.ChuangGuanGetRewardS2C, OnHandleChuangGuanGetReward);
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)HotFixCmdEnum.ChuangGuanChallengeStartS2C, OnHandleChuangGuanChallengeStart);
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)HotFixCmdEnum.ChuangGuanJustPlayStartS2C, OnHandleChuangGuanJustPlayStart);
        }

        /// <summary>
        /// Server allowed a just-play run: StartGame sets loop mode and closes the window, then the
        /// skills, talents and hero are reported. CurLv is sent as 1 because loop mode forces layer
        /// 1.
        /// </summary>
        private void OnHandleChuangGuanJustPlayStart(NetEngine.MSGProtoBuf obj)
        {
            //在闯关里面开始随便玩
            StartGame(0, true);
            Dictionary<string, object> at = new Dictionary<string, object>();
            List<int> lSkill = Singleton<GameData>.Instance.GetCurSelectSkill();
            List<object> ltTalent = new List<object>();
            List<string> ltSkillName = new List<string>();
            // Zero marks an empty slot and is skipped; each filled slot adds its localized name
            // and one talent entry per sub-talent.
            for (int i = 0; i < lSkill.Count; i++)
            {
                if (lSkill[i] != 0)
                {
                    SkillData aSkillData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.Skill, lSkill[i]);
                    ltSkillName.Add(Singleton<GameRunTimeData>.Instance.GetLanguageData(aSkillData.nShowNameID));
                    List<SubTalentData> ltSubTalents = Singleton<GameData>.Instance.GetTalentDataBySkillSN(lSkill[i]);
                    for (int j = 0; j < ltSubTalents.Count; j++)
                    {
                        ltTalent.Add(MyTools.TrackGetTalentData(ltSubTalents[j].nTalentSN, lSkill[i]));
                    }
                }
            }
            at.Add("Skill", ltSkillName);
            at.Add("Talent", ltTalent);
            at.Add("UseHero", Singleton<GameData>.Instance.SelectHeroSN);
            at.Add("MainLv", Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.nMainLv);
            at.Add("CurLv", 1);
            Singleton<StatisticsManager>.Instance.TrackEvent("Key_SuiBianWanStart", at);
        }

        /// <summary>
        /// Server allowed a challenge at the saved world and layer; the data is reported after
        /// StartGame, the same way as for just-play.
        /// </summary>
        private void OnHandleChuangGuanChallengeStart(NetEngine.MSGProtoBuf obj)
        {
            StartGame(0, false);
            Dictionary<string, object> at = new Dictionary<string, object>();
            List<int> lSkill = Singleton<GameData>.Instance.GetCurSelectSkill();
            List<object> ltTalent = new List<object>();
            List<string> ltSkillName = new List<string>();
            for (int i = 0; i < lSkill.Count; i++)
            {
                if (lSkill[i] != 0)
                {
                    // Keys carry the slot index, so gaps remain: skills [12, 0, 7] give the keys
                    // Skill0 and Skill2.
                    string lStr = "Skill" + i.ToString();
                    SkillData aSkillData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.Skill, lSkill[i]);
                    at.Add(lStr, Singleton<GameRunTimeData>.Instance.GetLanguageData(aSkillData.nShowNameID));
                    ltSkillName.Add(Singleton<GameRunTimeData>.Instance.GetLanguageData(aSkillData.nShowNameID));
                    List<SubTalentData> ltSubTalents = Singleton<GameData>.Instance.GetTalentDataBySkillSN(lSkill[i]);
                    for (int j = 0; j < ltSubTalents.Count; j++)
                    {
                        ltTalent.Add(MyTools.TrackGetTalentData(ltSubTalents[j].nTalentSN, lSkill[i]));
                    }
                }
            }
            // The hero is reported by localized name here, while the just-play event sends the raw
            // SelectHeroSN.
            DesignPlayerPawnData aDPPData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignPlayerPawnData>(T_DesignData.PlayerPawn, Singleton<GameData>.Instance.SelectHeroSN);
            at.Add("Skill", ltSkillName);
            at.Add("Talent", ltTalent);
            string useheroname = Singleton<GameRunTimeData>.Instance.GetLanguageData(aDPPData.nShowNameID);
            at.Add("UseHeroName", useheroname);
            at.Add("MainLv", Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.nMainLv);
            at.Add("CurLv", Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.nLv);
            Singleton<StatisticsManager>.Instance.TrackEvent("Key_ChuangGuanStart", at);
        }

        /// <summary>
        /// Chest claim confirmed: the SN joins the received list before RefreshCells, so redrawn
        /// rows show the chest as taken; the design row then supplies the world and layer for
        /// tracking.
        /// </summary>
        private void OnHandleChuangGuanGetReward(NetEngine.MSGProtoBuf obj)
        {
            ChuangGuanGetReward_S2C cggr = ChuangGuanGetReward_S2C.Parser.ParseFrom(obj.Bytes);

            Singleton<GameData>.Instance.AddLtReceiveRewardData(cggr.Sn);
            m_aLoopScrollLevel_Item.RefreshCells();
            DesignChuangguanLvData dcld = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignChuangguanLvData>(T_DesignData.ChuangguanName, cggr.Sn);
            Dictionary<string, object> at = new Dictionary<string, object>();
            at.Add("ChuangGuanRewardMainLv", dcld.nMainLv);
            at.Add("ChuangGuanRewardLv", dcld.nLv);
            Singleton<StatisticsManager>.Instance.TrackEvent("Key_ChuangGuanBaoxiang", at);
        }

        /// <summary>
        /// The toggle handler only sends the request; the chosen group is stored and the slots
        /// redrawn only when this reply arrives.
        /// </summary>
        private void OnHandleSkillGroupSetUse(NetEngine.MSGProtoBuf obj)
        {
            SkillGroupSetUse_S2C agd = SkillGroupSetUse_S2C.Parser.ParseFrom(obj.Bytes);

            Singleton<GameData>.Instance.CurSelectSkillGroupIndxe = agd.Group;

            SetRightSkillGroupData();
        }

        /// <summary>
        /// Walks the content children in sibling order, skips those without a wrapper, and shows
        /// the world of the second tracked cell in the header. With tracked cells A, B and C the
        /// header shows B's nShiJie; with fewer than two the text stays as it was.
        /// </summary>
        private void OnLoopScrollLevel_ItemValueChanged(Vector2 arg0)
        {
            int i = 0;

            foreach (Transform item in m_aLoopScrollLevel_Item.content)
            {
                if (!mapLoopItem.ContainsKey(item.name))
                {
                    continue;
                }

                if (i == 1)
                {
                    m_aLevel_TextShiJie.text = string.Format("第{0}世界", mapLoopItem[item.name].nShiJie);

                    break;
                }

                i++;
            }
        }

        //闯关主页数据
        private void SetLoopScrollData(List<ChuangGuanLvData> arr, bool bRefill)
        {
            m_aLoopScrollLevel_Item.totalCount = arr.Count;
            m_aLoopScrollLevel_Item.SetObjectsToFill(arr.ToArray(), OnSetScrollCellContent);
            // The add and delete callbacks are reassigned on every call, replacing any earlier
            // ones.
            m_aLoopScrollLevel_Item.OnAddNewItemEvent = OnAddNewItemEvent;
            m_aLoopScrollLevel_Item.OnDelItemEvent = OnDelItemEvent;

            if (bRefill)
            {
                m_aLoopScrollLevel_Item.RefillCells(0);
            }
            else
            {
                m_aLoopScrollLevel_Item.RefreshCells();
            }
        }

        /// <summary>
        /// When the scroll drops a cell, the row's aGuaiWuItem is freed through ResouceLoadManager
        /// and the wrapper is removed, so lookups by that name miss until the cell is added again.
        /// </summary>
        private void OnDelItemEvent(Transform aObj)
        {
            if (mapLoopItem.ContainsKey(aObj.name))
            {
                GameObject obj = mapLoopItem[aObj.name].aGuaiWuItem;

                if (null != obj)
                {
                    Singleton<ResouceLoadManager>.Instance.DestroyObj(obj.transform);

                    obj = null;
                }

                mapLoopItem.Remove(aObj.name);
            }
        }

        /// <summary>
        /// Every new cell gets a fresh wrapper with both click events wired; a cell name that is
        /// already tracked has its old wrapper replaced.
        /// </summary>
        private void OnAddNewItemEvent(GameObject aObj)
        {
            HotFixLevelLvItem aHotFixLevelLvItem = new HotFixLevelLvItem(aObj.transform);

            aHotFixLevelLvItem.OnItem_ButtonOpenXiangQingUIClickEvent = OnItem_ButtonOpenXiangQingUIClickEvent;
            aHotFixLevelLvItem.OnItem_ButtonBaoxiangClickEvent = OnItem_ButtonBaoxiangClickEvent;

            if (!mapLoopItem.ContainsKey(aObj.name))
            {
                mapLoopItem.Add(aObj.name, aHotFixLevelLvItem);
            }
            else
            {
                mapLoopItem[aObj.name] = aHotFixLevelLvItem;
            }
        }

        /// <summary>
        /// obj is the design SN of the clicked row. A chest already received shows message 30007.
        /// Otherwise the stage must lie strictly before the best progress: with nMaxMainLv 3 and
        /// nMaxLv 5, stages (2, 9) and (3, 4) are claimable, while (3, 5) shows message 30008.
        /// </summary>
        private void OnItem_ButtonBaoxiangClickEvent(int obj, HotFixLevelLvItem aHotFixLevelLvItem)
        {
            ChuangguanLv m_aChuangguanLv = Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv;

            if (m_aChuangguanLv.ltReceiveRewardData.Contains(obj))
            {
                Singleton<UIManager>.Instance.OpenMessageBoxOne(Singleton<GameRunTimeData>.Instance.GetLanguageData(30007), null);

                return;
            }

            DesignChuangguanLvData aSelectDesignChuangguanLvData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignChuangguanLvData>(T_DesignData.ChuangguanName, obj);

            if (m_aChuangguanLv.nMaxMainLv > aSelectDesignChuangguanLvData.nMainLv || (m_aChuangguanLv.nMaxMainLv == aSelectDesignChuangguanLvData.nMainLv && m_aChuangguanLv.nMaxLv > aSelectDesignChuangguanLvData.nLv))
            {
                // Stored before the request so the reply path can refer to this row.
                this.aHotFixLevelLvItem = aHotFixLevelLvItem;

                ChuangGuanGetReward_C2S aGetReward = new ChuangGuanGetReward_C2S();

                aGetReward.Sn = obj;

                byte[] b = HotFixTools.NetMessageToBytes(aGetReward);

                NetEngine.TcpSocket.Instance.SendMessage((int)HotFixCmdEnum.ChuangGuanGetRewardC2S, b);
            }
            else
            {
                Singleton<UIManager>.Instance.OpenMessageBoxOne(Singleton<GameRunTimeData>.Instance.GetLanguageData(30008), null);
            }
        }

        /// <summary>
        /// The popup shows rewards for the clicked stage's SN.
        /// </summary>
        private void OnItem_ButtonOpenXiangQingUIClickEvent(int sn)
        {
            m_aHotFixCustomsClearanceReward.sn = sn;
            m_aHotFixCustomsClearanceReward.Open();
        }

        /// <summary>
        /// The scroll supplies the row data and index; a cell without a wrapper in the map is left
        /// as it is.
        /// </summary>
        private void OnSetScrollCellContent(Transform aTran, object a, int idx)
        {
            if (mapLoopItem.ContainsKey(aTran.name))
            {
                mapLoopItem[aTran.name].ScrollCellContent(a, idx);
            }
        }

        /// <summary>
        /// The request is empty because the server works from saved progress; play starts only in
        /// OnHandleChuangGuanChallengeStart.
        /// </summary>
        private void OnChuangGuan_ButtonChuangGuanClick()
        {
            ChuangGuanChallengeStart_C2S csc = new ChuangGuanChallengeStart_C2S();

            byte[] b = HotFixTools.NetMessageToBytes(csc);

            NetEngine.TcpSocket.Instance.SendMessage((int)HotFixCmdEnum.ChuangGuanChallengeStartC2S, b);
        }

        /// <summary>
        /// The guide step is advanced before the request is sent, whatever the reply turns out to
        /// be.
        /// </summary>
        private void OnChuangGuan_ButtonChuangLoopClick()
        {
            CheckGuideChuangLoopClick();

            ChuangGuanJustPlayStart_C2S csc = new ChuangGuanJustPlayStart_C2S();

            byte[] b = HotFixTools.NetMessageToBytes(csc);

            NetEngine.TcpSocket.Instance.SendMessage((int)HotFixCmdEnum.ChuangGuanJustPlayStartC2S, b);
        }

        /// <summary>
        /// Acts only while the tutorial is unfinished and on the loop-play button step.
        /// </summary>
        private void CheckGuideChuangLoopClick()
        {
            if (Singleton<GameData>.Instance.m_aSaveData.bGuideover)
                return;
            if (PublicConst.m_eCurGuideStep == T_GuideStep.GOTO_ChuanGuanLoopPlayButton)
            {
                HotFixSingleton<HotFixUIManager>.Instance.GuideNewGoToNext();
            }
        }


        /// <summary>
        /// Picks the first Normal scene in ltWujingCopeSceneData and writes the scene globals that
        /// the game scene reads. Loop mode keeps the saved world but sets the layer to 1, so world
        /// 4 layer 6 becomes world 4 layer 1.
        /// </summary>
        private void StartGame(int nIndex, bool bLoop)
        {
            PublicConst.m_aCurCopeScene = Singleton<GameRunTimeData>.Instance.ltWujingCopeSceneData.Find(a => a.m_eCopeSceneType == T_CopeSceneType.Normal);
            PublicConst.m_eCurSceneType = PublicConst.m_aCurCopeScene.m_eCopeSceneType;
            PublicConst.m_nCurCopeSceneIndex = nIndex;
            PublicConst.bLoopNormal = bLoop;

            PublicConst.CurNormalMainLv = Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.nMainLv;
            PublicConst.CurNormalLv = Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.nLv;
            if(bLoop)
            {
                PublicConst.CurNormalLv = 1;
            }

            OnStartGameEvent();
        }

        /// <summary>
        /// The lobby starts the game before this window closes itself.
        /// </summary>
        private void OnStartGameEvent()
        {
            m_aHotFixLobbyUILogic.StartGameEvent(); Close();

        }

        /// <summary>
        /// Shares the back event with the caller, then closes.
        /// </summary>
        private void OnButtonTiaoZhuanHeroUIClick()
        {
            OnChuangGuan_ButtonBackClickEvent?.Invoke(); Close();


        }

        private void OnButtonTiaoZhuanSkillUIClick()
        {
            OnButtonTiaoZhuanSkillUIClickEvent?.Invoke(); Close();
        }

        /// <summary>
        /// After closing, the count of claimable chests from MyTools becomes the lobby red-dot
        /// value under "Lobby.chuangGuan".
        /// </summary>
        private void OnChuangGuan_ButtonBackClick()
        {
            Close();

            int numCanReceivechuangGuan = MyTools.GetChuangGuanCanReceiveNum();
            HotFixSingleton<RedManager>.Instance.SetInvoke("Lobby.chuangGuan", numCanReceivechuangGuan);
        }
        /// <summary>
        /// Toggles 1 to 5 each pair with group N and label "LabelN": the label turns black when
        /// selected and white when not.
        /// </summary>
        private void OnCurSkillGroupValueChangedEvent_1(bool temp)
        {
            OnCurSkillGroupValueChangedEvent(temp, 1);
            if (temp)
            {
                Find("Label1").GetComponent<Text>().color = Color.black;
            }
            else
            {
                Find("Label1").GetComponent<Text>().color = Color.white;
            }
        }



        private void OnCurSkillGroupValueChangedEvent_2(bool temp)
        {
            OnCurSkillGroupValueChangedEvent(temp, 2); if (temp)
            {
                Find("Label2").GetComponent<Text>().color = Color.black;
            }
            else
            {
                Find("Label2").GetComponent<Text>().color = Color.white;
            }
        }

        private void OnCurSkillGroupValueChangedEvent_3(bool temp)
        {
            OnCurSkillGroupValueChangedEvent(temp, 3); if (temp)
            {
                Find("Label3").GetComponent<Text>().color = Color.black;
            }
            else
            {
                Find("Label3").GetComponent<Text>().color = Color.white;
            }
        }

        private void OnCurSkillGroupValueChangedEvent_4(bool temp)
        {
            OnCurSkillGroupValueChangedEvent(temp, 4); if (temp)
            {
                Find("Label4").GetComponent<Text>().color = Color.black;
            }
            else
            {
                Find("Label4").GetComponent<Text>().color = Color.white;
            }

        }

        private void OnCurSkillGroupValueChangedEvent_5(bool temp)
        {
            OnCurSkillGroupValueChangedEvent(temp, 5); if (temp)
            {
                Find("Label5").GetComponent<Text>().color = Color.black;
            }
            else
            {
                Find("Label5").GetComponent<Text>().color = Color.white;
            }

        }

        /// <summary>
        /// Only a change to on sends a request; off changes send nothing, so one switch sends one
        /// request for the new group.
        /// </summary>
        private void OnCurSkillGroupValueChangedEvent(bool temp, int i)
        {
            if (temp)
            {
                SkillGroupSetUse_C2S aSkillGroupSetUse_C2S = new SkillGroupSetUse_C2S();

                aSkillGroupSetUse_C2S.Group = i;

                byte[] b = HotFixTools.NetMessageToBytes(aSkillGroupSetUse_C2S);

                NetEngine.TcpSocket.Instance.SendMessage((int)HotFixCmdEnum.SkillGroupSetUseC2S, b);
            }
        }

        /// <summary>
        /// Clears all four slots, then fills each nonzero entry at its own index: [5, 0, 9, 0]
        /// fills slots 0 and 2 and leaves 1 and 3 empty. Entries past the slot count would have no
        /// slot to fill.
        /// </summary>
        private void SetRightSkillGroupData()
        {
            List<int> lCurSelectSkill = Singleton<GameData>.Instance.GetCurSelectSkill();

            for (int i = 0; i < m_lShangZhenSkill.Count; i++)
            {
                m_lShangZhenSkill[i].SetData(null);
            }

            for (int i = 0; i < lCurSelectSkill.Count; i++)
            {
                if (lCurSelectSkill[i] != 0)
                {
                    SkillData aSkillData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(lCurSelectSkill[i]);

                    m_lShangZhenSkill[i].SetData(aSkillData);
                }
            }
        }

        /// <summary>
        /// Each open logs a lobby-system event and rebuilds the whole view through DevInit.
        /// </summary>
        public override void OnUIOpen()
        {
            base.OnUIOpen();
            Dictionary<string, object> at = new Dictionary<string, object>();
            at.Add("Systemname", "闯关");
            Singleton<StatisticsManager>.Instance.TrackEvent("Key_LobbySystem", at);
            DevInit();
        }

        private void DevInit()
        {
            // The stored group number starts at 1. Setting isOn fires onValueChanged only when the
            // value changes, and in that case a SkillGroupSetUse request is sent.
            m_lSkill_CurSkillGroup[Singleton<GameData>.Instance.CurSelectSkillGroupIndxe - 1].isOn = true;

            SetRightSkillGroupData();

            // The icon comes from the saved nSelectHeroSN row of the player pawn table.
            m_aIcon_Sprite.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignPlayerPawnData>(T_DesignData.PlayerPawn, Singleton<GameData>.Instance.m_aSaveData.nSelectHeroSN).m_aStrIcon);

            // Shows the saved world and layer, for example world 3 layer 7.
            m_aChuangGuan_WorldLv.text ="第"+ Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.nMainLv.ToString()+"世界第" + Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.nLv.ToString() + "层";

            m_aSuiBianPlay_WorldLv.text = string.Format("第{0}世界", Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.nMainLv);

            // The list is built before the guide check so the guide step happens on a filled
            // screen.
            InitLeft();
            CheckGuideOnUIOpen();
            // bfirstPass true shows m_aTan; otherwise m_aGou is shown.
            if(Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.bfirstPass)
            {
                m_aGou.SetActive(false);
                m_aTan.SetActive(true);
            }
            else
            {
                m_aGou.SetActive(true);
                m_aTan.SetActive(false);
            }
        }

        /// <summary>
        /// Either of the two challenge-screen guide steps advances the guide once when the screen
        /// opens.
        /// </summary>
        private void CheckGuideOnUIOpen()
        {
            if (Singleton<GameData>.Instance.m_aSaveData.bGuideover)
                return;
            if (PublicConst.m_eCurGuideStep == T_GuideStep.GOTO_ChuanGuanButton)
            {
                HotFixSingleton<HotFixUIManager>.Instance.GuideNewGoToNext();
            }
            else if (PublicConst.m_eCurGuideStep == T_GuideStep.GOTO_ChuanGuanLoopPlayButton)
            {
                
                HotFixSingleton<HotFixUIManager>.Instance.GuideNewGoToNext();
            }
        }

        private void SetLeftData()
        {
        }

        /// <summary>
        /// Sets the header, rebuilds the rows and fills the list, then looks for the row matching
        /// the saved world and layer. It scrolls to one row before that row, so a match at index 7
        /// calls RefillCells(6); with no match idx stays 0.
        /// </summary>
        private void InitLeft()
        {
            InitLevel(Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.nMainLv);
            InitWorldLvAndLayerItem();
            // This first fill starts at row 0; the RefillCells below then moves the view to the
            // current stage.
            SetLoopScrollData(m_ltChuangGuanLvData, true);

            int idx = 0;

            for (int i = 0; i < m_ltChuangGuanLvData.Count; i++)
            {
                if (m_ltChuangGuanLvData[i].nFirstlv == Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.nMainLv)
                {
                    if (m_ltChuangGuanLvData[i].nSecondlv == Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.nLv)
                    {
                        idx = i;

                        break;
                    }
                }
            }

            m_aLoopScrollLevel_Item.RefillCells(idx - 1);
        }

        /// <summary>
        /// Walks the design table from its end, so rows come out in reverse table order. Only
        /// worlds up to the saved world + 1 are kept: with saved world 2, rows for worlds 1 to 3
        /// are listed.
        /// </summary>
        private void InitWorldLvAndLayerItem()
        {
            m_ltChuangGuanLvData.Clear();

            List<DesignChuangguanLvData> m_ltDesignChuangguanLvData = Singleton<GameRunTimeData>.Instance.m_ltDesignChuangguanLvData;


            for (int i = m_ltDesignChuangguanLvData.Count - 1; i > -1; i--)
            {
                if (m_ltDesignChuangguanLvData[i].nMainLv <= Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.nMainLv + 1)
                {
                    ChuangGuanLvData cgl = new ChuangGuanLvData();

                    cgl.nSN = m_ltDesignChuangguanLvData[i].m_nSN;
                    cgl.nFirstlv = m_ltDesignChuangguanLvData[i].nMainLv;
                    cgl.nSecondlv = m_ltDesignChuangguanLvData[i].nLv;

                    // bReceive mirrors the saved received-chest list, so the row can draw its
                    // chest state.
                    cgl.bReceive = Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.ltReceiveRewardData.Contains(cgl.nSN);
                    // A row is marked bMaxCeng when the next design entry has a higher nMainLv.
                    // The check runs only while i + 1 < Count - 2, so with 20 entries only i up to
                    // 16 can be marked.
                    if (i + 1 < m_ltDesignChuangguanLvData.Count - 2 && m_ltDesignChuangguanLvData[i + 1].nMainLv > m_ltDesignChuangguanLvData[i].nMainLv)
                        cgl.bMaxCeng = true;
                    m_ltChuangGuanLvData.Add(cgl);
                }
            }
        }

        /// <summary>
        /// Sets the header to the given world; scrolling later replaces it through
        /// OnLoopScrollLevel_ItemValueChanged.
        /// </summary>
        private void InitLevel(int lv)
        {
            m_aLevel_TextShiJie.text = string.Format("第{0}世界", lv);
        }

        /// <summary>
        /// Runs before loading: the menu window level and the path found under the
        /// "hotfixchuangguanui" key tell the base class what to load.
        /// </summary>
        public override void Init()
        {
            base.Init();

            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;

            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixchuangguanui");
        }
    }
}
