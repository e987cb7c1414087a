/*
 * Lists challenges in a menu window and launches or rewards one when its entry is clicked. Each
 * time the window opens, DevInit rebuilds one item view per ChallengeData held by
 * ChallengeDataManager, and each view reports clicks back through OnClickBtnEvent. A click on a
 * finished challenge claims its reward. Otherwise the code picks the matching scene, checks that
 * the challenge's required skills are equipped, records the current scene and challenge in
 * PublicConst and ChallengeDataManager, and asks the lobby UI to start the game. The window closes
 * after any click on an entry.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UnityEngine;
using Spine;

namespace HotFix
{
    public class HotFixChallengeUILogic : HotFixUIBase
    {
        /// <summary>
        /// Must be assigned by whoever opens this window before an entry is clicked, since starting
        /// a challenge calls StartGameEvent on it.
        /// </summary>
        public HotFixLobbyUILogic m_aHotFixLobbyUILogic;
        public GameObject CommonBackBtn;
        /// <summary>
        /// Views created by the last DevInit, kept so that the next DevInit or a click can destroy
        /// their objects.
        /// </summary>
        public List<HotFixChallengeItemDev> ltChallengeItemDev = new List<HotFixChallengeItemDev>();
        private string strChallengeComPath = "Assets/Art/pgbundle/UI/package_challengeleui/Challenge_ChallengeItem.prefab";
        public Transform m_aContent;
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = Singleton<UIManager>.Instance.GetUIPath("ChallengeUI");

        }
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            m_aContent = Find("Content").GetComponent<Transform>();
            CommonBackBtn = Find("CommonBackBtn").gameObject;
            Button aButton = Find("Button", CommonBackBtn.transform).GetComponent<Button>();
            aButton.onClick.AddListener(OnClickBackButton);
        }
        /// <summary>
        /// Finds the challenge by ID and either claims its reward or prepares and starts its run.
        /// It returns early, without starting, when a required skill is not in the current
        /// selection.
        /// </summary>
        private void OnClickChallengeEvent(int nID)
        {
            ChallengeData aChallengeData = Singleton<ChallengeDataManager>.Instance.m_ltChallengeData.Find(o => o.nID == nID);
            if (aChallengeData.eChallengeState == T_State.Finish)
            {
                Singleton<ChallengeDataManager>.Instance.GetChallengeReward(nID);
            }
            else
            {
                // Maps the challenge's scene type onto the matching runtime cope scene, which
                // StartGame later reads for the scene name.
                switch (aChallengeData.m_aFinishCondition.m_eChallengeCopeType)
                {
                    case ChallengeCopeType.Nomal:
                        PublicConst.m_aCurCopeScene = Singleton<GameRunTimeData>.Instance.ltWujingCopeSceneData.Find(aa=>aa.m_eCopeSceneType == T_CopeSceneType.Nomal);
                        break;
                    case ChallengeCopeType.Great_Sea:
                        PublicConst.m_aCurCopeScene = Singleton<GameRunTimeData>.Instance.ltWujingCopeSceneData.Find(aa => aa.m_eCopeSceneType == T_CopeSceneType.Great_Sea);
                        break;
                    case ChallengeCopeType.Sink_City:
                        PublicConst.m_aCurCopeScene = Singleton<GameRunTimeData>.Instance.ltWujingCopeSceneData.Find(aa => aa.m_eCopeSceneType == T_CopeSceneType.Sink_City);
                        break;
                    case ChallengeCopeType.Boss:
                        PublicConst.m_aCurCopeScene = Singleton<GameRunTimeData>.Instance.ltWujingCopeSceneData.Find(aa => aa.m_eCopeSceneType == T_CopeSceneType.Boss);
                        break;
                }
                bool bMessage = false;
                string strName = null;
                // For a Plus factor that names skill SNs, every listed skill must be in the
                // current selection. Names of missing skills are joined, so two missing skills
                // give "【A】【B】" in the message.
                if (aChallengeData.m_aPlus != null && aChallengeData.m_aPlus.m_aFactorData != null &&
                    aChallengeData.m_aPlus.m_aFactorData.m_eFactorDataType == T_FactorDataType.SkillSN)
                {
                    for (int i = 0; i < aChallengeData.m_aPlus.m_aFactorData.ltSN.Count; i++)
                    {
                        if (!Singleton<GameData>.Instance.GetCurSelectSkill().Contains(aChallengeData.m_aPlus.m_aFactorData.ltSN[i]))
                        {
                            SkillData aSkillData =  Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(aChallengeData.m_aPlus.m_aFactorData.ltSN[i]);
                            strName += "【" + aSkillData.m_strSkillName + "】";
                            bMessage = true;
                        }

                    }
                    if (bMessage)
                    {
                        Singleton<UIManager>.Instance.OpenMessageBoxTwo("勇士！你尚未装配上\"" + strName + "\"，请装配上再来挑战！");
                        return ;
                    }

                }


                // Same check for the Sub factor. bMessage is still false here, because the Plus
                // check returns as soon as it is set.
                if (aChallengeData.m_aSub != null && aChallengeData.m_aSub.m_aFactorData != null &&
                    aChallengeData.m_aSub.m_aFactorData.m_eFactorDataType == T_FactorDataType.SkillSN)
                {
                    for (int i = 0; i < aChallengeData.m_aSub.m_aFactorData.ltSN.Count; i++)
                    {
                        if (!Singleton<GameData>.Instance.GetCurSelectSkill().Contains(aChallengeData.m_aSub.m_aFactorData.ltSN[i]))
                        {
                            SkillData aSkillData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(aChallengeData.m_aSub.m_aFactorData.ltSN[i]);
                            strName += "【" + aSkillData.m_strSkillName + "】";
                            bMessage = true;
                        }

                    }
                    if (bMessage)
                    {
                        Singleton<UIManager>.Instance.OpenMessageBoxTwo("勇士！你尚未装配上\"" + strName + "\"，请装配上再来挑战！");
                        return;
                    }

                }

                // The scene index restarts at 0, and the challenge is recorded before the lobby UI
                // starts the game.
                PublicConst.m_eCurSceneType = PublicConst.m_aCurCopeScene.m_eCopeSceneType;
                PublicConst.m_nCurCopeSceneIndex = 0;
                Singleton<ChallengeDataManager>.Instance.SetCurChallengeData(nID);
                m_aHotFixLobbyUILogic.StartGameEvent();

            }
        }
        public override void OnUIOpen()
        {
            base.OnUIOpen();
            DevInit();
        }
        private void OnBackEvent()
        {
            Close();
        }
        /// <summary>
        /// Destroys the previous views first, so reopening the window does not stack duplicates,
        /// then loads one prefab per challenge under the content transform.
        /// </summary>
        public void DevInit()
        {
            foreach (HotFixChallengeItemDev aHotFixChallengeItemDev in ltChallengeItemDev)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(aHotFixChallengeItemDev.m_aObj);
            }
            ltChallengeItemDev.Clear();
            foreach (ChallengeData aChallengeData in Singleton<ChallengeDataManager>.Instance.m_ltChallengeData)
            {
                GameObject aGameObject = Singleton<ResouceLoadManager>.Instance.LoadObj(strChallengeComPath);
                aGameObject.transform.SetParent(m_aContent, false);
                HotFixChallengeItemDev aHotFixChallengeItemDev = new HotFixChallengeItemDev(aGameObject.transform);
                aHotFixChallengeItemDev.OnClickBtnEvent = OnClickBtnEvent;
                aHotFixChallengeItemDev.DevInit(aChallengeData);
                ltChallengeItemDev.Add(aHotFixChallengeItemDev);
            }
        }
        /// <summary>
        /// Runs the challenge action, then removes and destroys the clicked view and closes the
        /// window, whether or not the run started.
        /// </summary>
        private void OnClickBtnEvent(HotFixChallengeItemDev a,int nID)
        {
            OnClickChallengeEvent(nID);
            ltChallengeItemDev.Remove(a);
            Singleton<ResouceLoadManager>.Instance.DestroyObj(a.m_aObj);

            Close();
        }                           
        public void OnClickBackButton()
        {
            OnBackEvent();
        }
    }
}
