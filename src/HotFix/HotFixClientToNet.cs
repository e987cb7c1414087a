/*
 * Listens for the test and drifting-bottle commands and answers each after a 0.5 s delay run by
 * the base class's timer. The drifting-bottle reply looks up the reward for the given unique id
 * and queues it back as a new command. The delays only advance while HotFixMain's OnUpdate keeps
 * calling Tick, and RemoveListener mirrors the two registrations made by AddListener.
 */
using System;
using Proto;

namespace HotFix
{
	public class HotFixClientToNet : HotFixBase
	{
		public void AddListener()
		{
			
			HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(new HotFixCommandListenerDeleagate(TestFun), HotFixCommandType.CmdType_Test);
			HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(new HotFixCommandListenerDeleagate(DriftingBottleFun), HotFixCommandType.CmdType_DriftingBottle);
		}

		public void RemoveListener()
		{
			
			HotFixSingleton<HotFixCommandManager>.Instance.VRemoveListener(new HotFixCommandListenerDeleagate(TestFun), HotFixCommandType.CmdType_Test);
			HotFixSingleton<HotFixCommandManager>.Instance.VRemoveListener(new HotFixCommandListenerDeleagate(DriftingBottleFun), HotFixCommandType.CmdType_DriftingBottle);
		}



		private void TestFun(HotFixIEngineCommandData cmd)
		{
			this.OnAddDelayTimeEvent(this.CallTestFun, null);			
		}

		private void CallTestFun(object obj)
		{
		}

		private void DriftingBottleFun(HotFixIEngineCommandData cmd)
		{
			// The incoming command is passed on as the delayed callback's argument so the reward
			// lookup can read its unique id.
			this.OnAddDelayTimeEvent(this.CallDriftingBottleFun, cmd);
		}
		private void CallDriftingBottleFun(object obj)
		{
			Cmd_GetDriftingBottleRewardTest commandData = obj as Cmd_GetDriftingBottleRewardTest;
			int nRe = 0;
			foreach (DriftingBottleSaveData Data in Singleton<GameData>.Instance.m_aSaveData.m_ltDriftingBottleSaveData)
			{
				// The first save entry whose serial matches wins; if none matches, nRe stays 0 and
				// is still sent back.
				if (Data.m_nOnlySn == commandData.uniqueID)
				{
					nRe = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignDriftingBottleData>(T_DesignData.E_DRIFTINGBOTTLE, Data.m_nItemSN).nDriftingBottleRewardSN;
					break;
				}
			}

			Cmd_RequestDriftingBottleRewardTest cmd = new Cmd_RequestDriftingBottleRewardTest();
			cmd.uniqueID = commandData.uniqueID;
			cmd.nRe = nRe;
			HotFixSingleton<HotFixCommandManager>.Instance.VQueueCommand(cmd);
		}

		private void OnAddDelayTimeEvent(Action<object> fun, object ags=null)
		{
			this.AddDelayTimeEvent(fun,  0.5f, ags);
		}
	}
}
