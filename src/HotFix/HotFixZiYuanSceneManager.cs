/*
 * Runs a resource stage that drops rewards at random positions when it starts. Init reads the
 * special time, start position and spawn rectangle from the scene data. By resource type, it then
 * asks the parent scene manager to spawn gold, skill items or scene items for the player's ID.
 * There is no shop here: the talk handler always calls TalkToChangeScene, and the CenterBox
 * trigger only shows or hides the talk button.
 */
using UnityEngine;

namespace HotFix
{
	public class HotFixZiYuanSceneManager : HotFixIimitedTimeSceneManagerBase
	{
		/// <summary>
		/// Special time limit, copied from fSpIimiedTime in Init.
		/// </summary>
		public float m_fSpTime;
		protected TriggerBoxBase m_aSpBox;
		/// <summary>
		/// SN of the dropped resource; only the gold and item types set it.
		/// </summary>
		private int nSN;
		private int nCount = 0;
		private int[] ltGold = new int[]{1,8,9,10,66,88,99,100,199,1000};
		private Vector3 vStartPos = new Vector3(5f,8f,0);
		/// <summary>
		/// Bounds of the spawn rectangle; Init replaces them with the truncated x and y of vLeftPos
		/// and vRightPos.
		/// </summary>
		private int X_Min = 10;
		private int X_Max = 15;
		private int Y_Min = 5;
		private int Y_Max = 13;
		public HotFixZiYuanSceneManager(HotFixMainGameSceneLogicInterface aHost)
			: base(aHost)
		{
			m_eSceneManagerType = HotFixSceneManagerType.E_ziyuan;
		}

		public override void Tick(float deltaTime)
		{
			base.Tick(deltaTime);
		}

		protected override void AddListener()
		{
			base.AddListener();
		}

		protected override void RemoveListener()
		{
			base.RemoveListener();
		}

		/// <summary>
		/// There is no selection state, so any talk press leads to TalkToChangeScene, inside
		/// CenterBox or not.
		/// </summary>
		protected override void OnPlayerTalkBtnClick(IEngineCommandData cmd)
		{
			TalkToChangeScene();
		}

		public override void Init(CopeSceneData aCopeSceneData)
		{
			base.Init(aCopeSceneData);
			m_fSpTime = m_aIimitedTimeCopeScene.fSpIimiedTime;
			GetTriggerBoxBase();
			vStartPos = m_aIimitedTimeCopeScene.vStartPos;
			X_Min = (int)m_aIimitedTimeCopeScene.vLeftPos.x;
			X_Max = (int)m_aIimitedTimeCopeScene.vRightPos.x;
			Y_Min = (int)m_aIimitedTimeCopeScene.vLeftPos.y;
			Y_Max = (int)m_aIimitedTimeCopeScene.vRightPos.y;
			// Total amount of the resource for this stage.
			nCount = m_aIimitedTimeCopeScene.m_aZiYuanData.nCount;
			int playerID = Singleton<PlayerManager>.Instance.PlayerControlCom.nID;
			switch (m_aIimitedTimeCopeScene.eZiYuanType)
			{
			case T_ZiYuanType.E_Gold:
					nSN = ItemBase.GoldSN;
					// Splits the gold into four piles, rounding up. For nCount 10: 10 % 4 is
					// nonzero, so 10 / 4 = 2 plus 1 gives 3 per pile, 12 in all. For nCount 8 each
					// pile gets 2, exactly 8.
					int count = nCount % 4 == 0 ? 0 : 1;
					count = nCount / 4 + count;
					for(int i = 0; i < 4; ++i)
					{
						// Integer Random.Range excludes the maximum, so positions fall in whole
						// units from X_Min to X_Max - 1 and from Y_Min to Y_Max - 1.
						int nRandomX = Random.Range (X_Min, X_Max);
						int nRandomY = Random.Range (Y_Min, Y_Max);
						Vector3 vPos = new Vector3 (nRandomX, nRandomY, 0);
						m_aParentSceneManagerBase.DoRealSpawnGoldByEnemy(vPos, playerID, count, true);
					}
					break;
				case T_ZiYuanType.E_Skill:
					int nRandomX1 = Random.Range (X_Min, X_Max);
					int nRandomY1 = Random.Range (Y_Min, Y_Max);
					Vector3 vPos1 = new Vector3 (nRandomX1, nRandomY1, 0);
					// Skill drops use a single random point, passing the whole count and the step
					// weights to the parent manager.
					m_aParentSceneManagerBase.DoRealSpawnItemByEnemy (vPos1, playerID, nCount, m_aIimitedTimeCopeScene.m_aZiYuanData.ltRandomSkillStepWeight);
					break;
				case T_ZiYuanType.E_Item:
					nSN = m_aIimitedTimeCopeScene.m_aZiYuanData.nItemSN;
					// Items spawn one per count, each at its own random point.
					for(int i = 0; i < nCount; ++i)
					{
						int nRandomX = Random.Range (X_Min, X_Max);
						int nRandomY = Random.Range (Y_Min, Y_Max);
						Vector3 vPos = new Vector3 (nRandomX, nRandomY, 0);
						m_aParentSceneManagerBase.DoRealSpawnSceneItemByEnemy(vPos, nSN, playerID);
					}
					break;
			}
		}

		protected override void StartGame()
		{
			base.StartGame();
			Singleton<PlayerManager>.Instance.PlayerControlCom.transform.position = vStartPos;
			if (Singleton<PlayerManager>.Instance.PetControlCom != null)
			{
				Singleton<PlayerManager>.Instance.PetControlCom.transform.position = vStartPos;
			}
		}

		public override bool OnSpReward(int n)
		{
			m_aSceneLogic.GotoNextScene();
			return true;
		}

		protected override void SpawnEnemy()
		{

		}

		/// <summary>
		/// Rebuilds the map and moves the player, the pet and every control to the start position,
		/// resetting AI on the pet and on each AIControl.
		/// </summary>
		public override void RefreshMap()
		{
			m_aSceneLogic.CreateMap();
			Vector3 v = vStartPos;
			Singleton<PlayerManager>.Instance.PlayerControlCom.SetPos(v);
			if (Singleton<PlayerManager>.Instance.PetControlCom!=null)
			{
				Singleton<PlayerManager>.Instance.PetControlCom.SetPos(v);
				Singleton<PlayerManager>.Instance.PetControlCom.RestAICom();
			}
			for (int i = 0; i < Singleton<PlayerManager>.Instance.m_ltControlBase.Count; ++i)
			{
				Singleton<PlayerManager>.Instance.m_ltControlBase[i].SetPos(v);
				AIControl aAIControl = Singleton<PlayerManager>.Instance.m_ltControlBase[i] as AIControl;
				if(aAIControl != null)
				{
					aAIControl.RestAICom();
				}
			}

		}

		protected override void ClearTime()
		{
			base.ClearTime();
		}

		protected void GetTriggerBoxBase()
		{
			GameObject aGameObject = GameObject.Find("CenterBox");
			if (null != aGameObject)
			{
				m_aSpBox = aGameObject.GetComponent<TriggerBoxBase>();
				if (null == m_aSpBox)
				{
					MyLog.LogAlways("这个场景没有夺旗的区域 " + m_aSceneData.m_nSN.ToString());
					return;
				}
				m_aSpBox.OnTriggerExitEvent = OnCenterBoxExitEvent;
				m_aSpBox.OnTriggerEnterEvent = OnCenterBoxEnterEvent;
			}
		}

		/// <summary>
		/// Only shows the talk button; this stage keeps no CenterBox flag.
		/// </summary>
		private void OnCenterBoxEnterEvent(Transform obj)
		{
			Cmd_ShowPlayerTalkBtn aCmd_ShowPlayerTalkBtn = new Cmd_ShowPlayerTalkBtn();
			aCmd_ShowPlayerTalkBtn.bShow = true;
			Singleton<CommandManager>.Instance.VQueueCommand(aCmd_ShowPlayerTalkBtn);
		}



		private void OnCenterBoxExitEvent(Transform obj)
		{
			Cmd_ShowPlayerTalkBtn aCmd_ShowPlayerTalkBtn = new Cmd_ShowPlayerTalkBtn();
			aCmd_ShowPlayerTalkBtn.bShow = false;
			Singleton<CommandManager>.Instance.VQueueCommand(aCmd_ShowPlayerTalkBtn);
		}
	}
}
