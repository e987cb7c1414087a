/*
 * Static entry points that hand engine-side events to the hot-fix managers: scene load and change,
 * the loading window, and network connect, disconnect and message events are forwarded unchanged
 * or after mapping. GetItemDrop also turns design drop data and the current layer and enemy counts
 * into four five-entry weight lists stored on GameRunTimeData. It uses GetItemDropW for the
 * entries that depend on enemies.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix
{
	public class U3DToHotFixHelp
	{
        public static void Test()
        {
        }

		public static void OnSceneLoaded(string strSceneName)
		{
			MyLog.Log("OnSceneLoaded ", strSceneName);

			// Login maps to 2, Lobby to 3, and any other scene name keeps 0 before the scene is
			// initialised.
			int nSceneType = 0;
			switch (strSceneName)
			{
                case "Login":
					nSceneType = 2;
					break;
                case "Lobby":
                    nSceneType = 3;
					break;
			}

			HotFixLogicManager.Instance.InitSceneByType(nSceneType);
		}

		public static void ChangeToSceneByType(int nSceneType)
		{
			HotFixLogicManager.Instance.ChangeToSceneByType(nSceneType);
		}

		public static void OnOpenLoading(bool bOpen)
		{
			HotFixUIManager.Instance.OnOpenLoading(bOpen);
		}
		public static void OnHandleMessage(NetEngine.MSGProtoBuf obj)
		{
			HotFixLogicManager.Instance.OnHandleMessage(obj);
		}
		public static void OnHandleConnected()
		{
			HotFixLogicManager.Instance.OnHandleConnected();
		}
		public static void OnHandleDisconnect()
		{
			HotFixLogicManager.Instance.OnHandleDisconnect();
		}

        //<summary>
        //Method: 計算掉落武器數量
        //nMainLv：主線卡關區
        //nLv：關卡
        //nMaxLayer：該關卡最大層數
        //nLayer：當前層數
        //nMonster1：敵人數量1
        //nMonster2：敵人數量2
        //</summary>
        public static void GetItemDrop(int nMainLv, int nLv, int nMaxLayer, int nLayer, float nMonster1, float nMonster2)
        {
            DesignItemDrop designItemDrop = Singleton<GameRunTimeData>.Instance.GetItemDropData(nMainLv, nLv);
            // With no design data for this main level and level, SetSceneItemDropData is not
            // called.
            if(designItemDrop == null)
            {
                return;
            }
            float weight = GetItemDropW(designItemDrop.nCountSkill, 0.3f, nMaxLayer, nLayer, nMonster1, designItemDrop.m_nskill1);
            float weight2 = GetItemDropW(designItemDrop.nCountSkill, 0.3f, nMaxLayer, nLayer, nMonster2, designItemDrop.m_nskill2);

            // Each list is positional: entries 0 and 1 come from the first and second enemy
            // groups, and entries 2 to 4 are fixed at 1.
            List<float> T_SKILL_Weights = new List<float>();
            T_SKILL_Weights.Add(weight); T_SKILL_Weights.Add(weight2);
            T_SKILL_Weights.Add(1); T_SKILL_Weights.Add(1); T_SKILL_Weights.Add(1);

            //计算低级武器掉落权重
            float weight3 = GetItemDropW(designItemDrop.nCountLowLvItem, 0.3f, nMaxLayer, nLayer,
                nMonster1, designItemDrop.m_nskilllowlvitem1);
            float weight4 = GetItemDropW(designItemDrop.nCountLowLvItem, 0.3f, nMaxLayer, nLayer,
                nMonster2, designItemDrop.m_nskilllowlvitem2);

            List<float> T_LV_LOW_ITEM_Weights = new List<float>();
            T_LV_LOW_ITEM_Weights.Add(weight3); T_LV_LOW_ITEM_Weights.Add(weight4);
            T_LV_LOW_ITEM_Weights.Add(1); T_LV_LOW_ITEM_Weights.Add(1); T_LV_LOW_ITEM_Weights.Add(1);


            //计算高级武器掉落权重
            float weight5 = GetItemDropW(designItemDrop.nCountHigLvItem, 0.3f, nMaxLayer, nLayer,
                nMonster1, designItemDrop.m_nskillhiglvitem1);
            float weight6 = GetItemDropW(designItemDrop.nCountHigLvItem, 0.3f, nMaxLayer, nLayer,
                nMonster2, designItemDrop.m_nskillhiglvitem2);


            List<float> T_LV_HIG_ITEM_Weights = new List<float>();
            T_LV_HIG_ITEM_Weights.Add(weight5); T_LV_HIG_ITEM_Weights.Add(weight6);
            // The high-level list instead takes its last three entries from the design weights
            // fskillhiglvitemw1 to fskillhiglvitemw3.
            T_LV_HIG_ITEM_Weights.Add(designItemDrop.fskillhiglvitemw1);
            T_LV_HIG_ITEM_Weights.Add(designItemDrop.fskillhiglvitemw2);
            T_LV_HIG_ITEM_Weights.Add(designItemDrop.fskillhiglvitemw3);

            //计算判定钱
            float weight7 = GetItemDropW(designItemDrop.nCountGold, 0.3f, nMaxLayer, nLayer,
                nMonster1, designItemDrop.m_ngolditem1);
            float weight8 = GetItemDropW(designItemDrop.nCountGold, 0.3f, nMaxLayer, nLayer,
                nMonster2, designItemDrop.m_ngolditem2);

            List<float> GOLD_Weights = new List<float>();
            GOLD_Weights.Add(weight7); GOLD_Weights.Add(weight8);
            GOLD_Weights.Add(1); GOLD_Weights.Add(1); GOLD_Weights.Add(1);

            // The lists are passed in the order skill, low-level item, high-level item, gold.
            Singleton<GameRunTimeData>.Instance.SetSceneItemDropData(T_SKILL_Weights, T_LV_LOW_ITEM_Weights, T_LV_HIG_ITEM_Weights, GOLD_Weights);

            
        }
        //<summary>
        //Method: 計算掉落武器數量
        //nAllCount：掉落全部數量
        //fw：用懲罰値
        //nMaxLayer：該關卡最大層數
        //nLayer：當前層數
        //nMonsterNum：這波敵人數量
        //nCurNum：當前掉落敵人數量
        //</summary>
        private static float GetItemDropW(int nAllCount, float fw, int nMaxLayer, int nLayer, float nMonsterNum, int nCurNum)
        {
            float fItemDropStepW = Singleton<GameRunTimeData>.Instance.m_aConfigData.fItemDropStepW;
            // An enemy count of exactly 0 is treated as 5, so the final divisor is nonzero
            // whenever nCurNum is nonzero.
            if (nMonsterNum == 0)
            {
                nMonsterNum = 5;
            }
            // A zero nCurNum gives weight 0 without evaluating the formula, which also avoids
            // dividing by zero.
            if(nCurNum == 0)
            {
                return 0;
            }
            // Example: nAllCount 10, fw 0.3, nMaxLayer 4, nLayer 2, fItemDropStepW 1, nMonsterNum
            // 5, nCurNum 1 gives 10*0.3*(4+2)/(16*1.5+2) = 18/26 ≈ 0.692, then divided by 5*1 ≈
            // 0.138. With a positive step, the weight grows with nLayer. With nMaxLayer 0 the
            // middle divisor is 0, and the float result is infinite or NaN rather than an
            // exception.
            return nAllCount * fw * ((nMaxLayer + nLayer * fItemDropStepW) / 
                (nMaxLayer * nMaxLayer * (fItemDropStepW / 2 + 1) + nMaxLayer * fItemDropStepW / 2))
                /  (nMonsterNum * nCurNum);

        }
    }

}
