/*
 * Runs the random-skill room. Init pauses and shows the rules. StartGame saves the player's
 * current skills and replaces them with up to five distinct skills drawn at random from the
 * unlocked list. When the delayed boss-death action runs, the saved skills are restored before the
 * base handling continues.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix
{
    public class HotFixRandomSkillSceneManager : HotFixMySceneManager
    {
        public HotFixRandomSkillSceneManager(HotFixMainGameSceneLogicInterface aHost) :
            base(aHost)
        {
            m_eSceneManagerType = HotFixSceneManagerType.E_RandomSkill;
        }

        public override void Init(CopeSceneData aCopeSceneData)
        {
            base.Init(aCopeSceneData);
            SetPause(true);
            ShowRuleMsg();
        }

        protected override void StartGame()
        {
            base.StartGame();
            List<int> ltSkillSN = GetRandomSkill();
            // Saving first keeps the original skills for DelayDoBossDieAction to restore.
            Singleton<PlayerManager>.Instance.PlayerControlCom.SaveOldSkill();
            Singleton<PlayerManager>.Instance.PlayerControlCom.RefreshSkill(ltSkillSN);
        }

        private List<int> GetRandomSkill()
        {
            List<SkillLv> ltAllSkill = Singleton<GameData>.Instance.m_aSaveData.ltUnLoackSkillLv;
            int nSkillCount = 5;
            List<int> ltSkillSN = new List<int>();
            // Draws allow repeats and skip duplicates. The 1000-try cap ends the loop when fewer
            // than five distinct skills are unlocked, so the result can be shorter than five.
            int nMax = 1000;
            while (nMax > 0)
            {
                nMax--;
                int nIndex = Random.Range(0, ltAllSkill.Count);
                SkillLv aSkill = ltAllSkill[nIndex];
                if (ltSkillSN.Contains(aSkill.nSN) == false)
                {
                    ltSkillSN.Add(aSkill.nSN);
                    if (ltSkillSN.Count == nSkillCount)
                    {
                        break;
                    }
                }
            }

            return ltSkillSN;
        }

        protected override void DelayDoBossDieAction()
        {
            // Skills are restored before the base action runs.
            Singleton<PlayerManager>.Instance.PlayerControlCom.RefreshSkill(Singleton<PlayerManager>.Instance.PlayerControlCom.m_ltOldPlayerSkill);
            base.DelayDoBossDieAction();
        }
    }
}
