/*
 * Keeps a tree of counters named by dotted paths and built lazily on first use. Callers set a
 * point's own number with SetInvoke, and the change travels up through the parents, each of whose
 * total is its own number plus its children's totals. Watchers are added and removed per path. The
 * Init methods take counts from GameData, ChallengeDataManager and GameRunTimeData and write them
 * to fixed lobby paths. Any path a caller names is created on demand, even one the Init methods
 * never set.
 */
using System;
using System.Collections.Generic;

namespace HotFix
{
    /// <summary>A red point: its count is its own plus its children's; watchers are told when it changes.</summary>
    public class RedPointNode
    {
        /// <summary>
        /// Total shown: nSelfNum plus the children's pointNum, kept up to date by SetInvoke.
        /// </summary>
        public int pointNum;
        /// <summary>
        /// This point's own count, as last given to SetInvoke.
        /// </summary>
        public int nSelfNum;
        public RedPointNode aParent;
        public List<RedPointNode> ltChild = new List<RedPointNode>();
        public Action<RedPointNode> OnPointNumChange;
    }

    /// <summary>
    /// The red points of the lobby, named by dotted paths ("Lobby.task.main" is a child of "Lobby.task").
    /// </summary>
    public class RedManager : HotFixSingleton<RedManager>
    {
        private readonly Dictionary<string, RedPointNode> m_mapNode = new Dictionary<string, RedPointNode>();

        public void SetRedPointNodeCallBack(string strPath, Action<RedPointNode> fun, bool bCallNow)
        {
            RedPointNode aNode = GetNode(strPath);
            // Adding the same delegate twice makes it fire twice per change; each removal takes
            // away one copy.
            aNode.OnPointNumChange += fun;
            // Fires with the current total even when it is still the starting 0.
            if (bCallNow) fun(aNode);
        }

        public void RemoveRedPointNodeCallBack(string strPath, Action<RedPointNode> fun)
        {
            // Creates the node if the path is new, just as adding does.
            GetNode(strPath).OnPointNumChange -= fun;
        }

        /// <summary>Sets a point's own count; it and the points above it whose count changed call their watchers.</summary>
        public void SetInvoke(string strPath, int nNum)
        {
            RedPointNode aNode = GetNode(strPath);
            aNode.nSelfNum = nNum;
            // Walks from the set node up to the root, recomputing each total from its children's
            // stored totals.
            for (; aNode != null; aNode = aNode.aParent)
            {
                int nSum = aNode.nSelfNum;
                foreach (RedPointNode aChild in aNode.ltChild) nSum += aChild.pointNum;
                // Once a node's total is unchanged, no ancestor can change, so the walk stops;
                // setting 0 on a new node therefore notifies no one.
                if (nSum == aNode.pointNum) break;
                aNode.pointNum = nSum;
                aNode.OnPointNumChange?.Invoke(aNode);
            }
        }

        private RedPointNode GetNode(string strPath)
        {
            RedPointNode aNode;
            if (m_mapNode.TryGetValue(strPath, out aNode)) return aNode;
            aNode = new RedPointNode();
            m_mapNode.Add(strPath, aNode);
            // "Lobby.task.main" cuts to "Lobby.task", then to "Lobby", which has no dot and
            // becomes a root.
            int nDot = strPath.LastIndexOf('.');
            // A leading dot at index 0 makes the node a root instead of giving it an empty-named
            // parent.
            if (nDot > 0)
            {
                aNode.aParent = GetNode(strPath.Substring(0, nDot));
                // The parent is created first by recursion, so ancestors always exist before the
                // child is linked.
                aNode.aParent.ltChild.Add(aNode);
            }
            return aNode;
        }

        /// <summary>All lobby points, counted from the player's data.</summary>
        public void InitRedSystem()
        {
            GameData aData = Singleton<GameData>.Instance;
            SetInvoke("Lobby.hero", aData.GetCanUpHeroNum());
            SetInvoke("Lobby.signin", aData.GetCanSigninDataNum());
            SetInvoke("Lobby.temple", aData.GetCanLvUpShenDian());
            SetInvoke("Lobby.driftingbottle", aData.GetCanReceiveDriftingBottleNum());
            SetInvoke("Lobby.worldExp", aData.m_aSaveData.ltWorldLvRewardSaveData.FindAll(a => a.bCanReceive && !a.bReceived).Count);
            SetInvoke("Lobby.challenge", Singleton<ChallengeDataManager>.Instance.m_ltChallengeData.FindAll(a => a.eChallengeState == T_State.E_State_Complete).Count);
            ChuangguanLv aLv = aData.m_aSaveData.m_aChuangguanLv;
            // With max main 3 and max lv 2, level (2,5) and level (3,1) count, (3,2) does not, and
            // any level whose SN is in ltReceiveRewardData is dropped.
            SetInvoke("Lobby.chuangGuan", Singleton<GameRunTimeData>.Instance.m_ltDesignChuangguanLvData.FindAll(a =>
                (aLv.nMaxMainLv > a.nMainLv || (aLv.nMaxMainLv == a.nMainLv && aLv.nMaxLv > a.nLv)) && !aLv.ltReceiveRewardData.Contains(a.m_nSN)).Count);
            InitRedTaskSystem();
            InitRedSkillSystem();
        }

        /// <summary>Tasks to claim; the daily count has one more while the daily chest can be opened.</summary>
        public void InitRedTaskSystem()
        {
            GameData aData = Singleton<GameData>.Instance;
            SetInvoke("Lobby.task.main", aData.GetTaskMainSucceedNum());
            int nDone = aData.GetAllTodayTaskData().FindAll(a => a.eState == T_State.Succeed || a.eState == T_State.SucceedGained).Count;
            bool bBox = !aData.m_aSaveData.bMeiRiBaoXiangReceive && nDone >= Singleton<GameRunTimeData>.Instance.m_aConfigData.nNeedFinishTaskNum;
            // The chest adds one only while it is unopened and enough daily tasks are Succeed or
            // SucceedGained.
            SetInvoke("Lobby.task.everyday", aData.GetTaskEverydaySucceedNum() + (bBox ? 1 : 0));
        }

        /// <summary>Owned skills that can go up a level now, by skill kind.</summary>
        public void InitRedSkillSystem()
        {
            Dictionary<T_Random_SkillType, int> mapNum = new Dictionary<T_Random_SkillType, int>();
            GameData aData = Singleton<GameData>.Instance;
            GameRunTimeData aRunTimeData = Singleton<GameRunTimeData>.Instance;
            int nMaxLv = aRunTimeData.GetCurDesignWordLv().nSkillMaxLv;
            foreach (SkillLv aSkill in aData.m_aSaveData.ltUnLoackSkillLv)
            {
                SkillData aDesign = aRunTimeData.GetSkillDataBySN(aSkill.nSN);
                // Skips skills with no design data, skills at the world cap, and levels beyond the
                // quality's level-up table.
                if (aDesign == null || aSkill.nLv >= nMaxLv || aSkill.nLv > aRunTimeData.GetSkillLvUpCardNumAndGold(aDesign.m_eQuality).Count) continue;
                List<float> ltNeed = aData.GetSkillUpNeedGoldAndCardByLvAndQua(aSkill.nLv, aDesign.m_eQuality);
                // Element 0 is compared with gold and element 1 with the skill's card count.
                if (aData.GoldNum < ltNeed[0] || aSkill.nNum < ltNeed[1]) continue;
                // Only the first listed type counts; types other than the four below are tallied
                // but never shown.
                T_Random_SkillType eType = aDesign.ltRandom_SkillType[0];
                mapNum[eType] = mapNum.TryGetValue(eType, out int n) ? n + 1 : 1;
            }
            SetInvoke("Lobby.skill.tongyong", Count(mapNum, T_Random_SkillType.Null));
            SetInvoke("Lobby.skill.dandao", Count(mapNum, T_Random_SkillType.DanDao));
            SetInvoke("Lobby.skill.zhaohuan", Count(mapNum, T_Random_SkillType.ZhaoHuan));
            SetInvoke("Lobby.skill.nengliang", Count(mapNum, T_Random_SkillType.NengLiang));
        }

        private static int Count(Dictionary<T_Random_SkillType, int> mapNum, T_Random_SkillType eType)
        {
            return mapNum.TryGetValue(eType, out int n) ? n : 0;
        }
    }
}
