/*
 * Runs a summon shop stage that offers three distinct summon skills from the scene shop summon
 * table, one per SpawnPos slot. Init reads the start position, collects the slots and spawns the
 * offers. Each SceneSummonItemCom reports trigger enter and exit, so the selection and the talk
 * button follow the player. A talk press buys the selected skill if run gold covers its price and
 * casts it at the player at once. It then removes all three offers, so only one can be bought.
 * Inside CenterBox the talk press calls TalkToChangeScene instead.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
namespace HotFix
{
	public class HotFixSummonShopSceneManager : HotFixIimitedTimeSceneManagerBase
	{
		protected TriggerBoxBase m_aSpBox;
		/// <summary>
		/// The offer the player stands on, or null; cleared by an offer exit, by entering CenterBox
		/// and by a purchase.
		/// </summary>
		private SceneSummonItemCom m_aCurSceneShopItemCom;
		private Vector3 vStartPos = new Vector3(5f,8f,0);
		private string strShopItemPath = "Assets/Art/pgbundle/Prefer/Other/package_sceneshopitem/SceneSummonItem.prefab";
		
		/// <summary>
		/// Slot positions from SpawnPos-tagged objects; the nth distinct offer drawn uses entry
		/// n-1.
		/// </summary>
		private List<Vector3> ltShopPos = new List<Vector3>();
		
		/// <summary>
		/// Offers still in the scene; emptied after a purchase and on Release.
		/// </summary>
		private List<SceneSummonItemCom> ltSceneShopItemCom = new List<SceneSummonItemCom>();

		private bool bInCenterBox = false;
		public HotFixSummonShopSceneManager(HotFixMainGameSceneLogicInterface aHost)
			: base(aHost)
		{
			m_eSceneManagerType = HotFixSceneManagerType.E_SummonShop;
		}
		
		public override void Tick(float deltaTime)
		{
			base.Tick(deltaTime);
		}
		
		public override void Init(CopeSceneData aCopeSceneData)
		{
			base.Init(aCopeSceneData);
			GetTriggerBoxBase();
			vStartPos = m_aIimitedTimeCopeScene.vStartPos;
			GameObject[] aGameObject = GameObject.FindGameObjectsWithTag("SpawnPos");
			for (int i = 0; i < aGameObject.Length; ++i)
			{
				ltShopPos.Add(aGameObject[i].transform.position);
			}
			// Runs only after the slots are collected, since offers are placed from ltShopPos.
			CreateShopItem ();
		}
		
		/// <summary>
		/// Draws random table entries until three distinct SNs are taken; a repeated draw continues
		/// without spawning. An SN counts as taken before the prefab loads, so a failed load leaves
		/// its slot empty. Example: draws of SN 7, 7, 4, 9 place 7 at slot 0, 4 at slot 1 and 9 at
		/// slot 2.
		/// </summary>
		void CreateShopItem()
		{
			List<int> aTempLtID = new List<int> ();
			Dictionary<int, DesignDataBase> aDesignDataBase = Singleton<GameRunTimeData>.Instance.GetLtDesignDataBaseByType(T_DesignData.E_SceneShopSummon);
			List<DesignDataBase> ltTemp = aDesignDataBase.Values.ToList ();

			while(aTempLtID.Count < 3)
			{
				int nRandom = Random.Range(0, ltTemp.Count);
				int nSkillSN = ltTemp[nRandom].m_nSN;
				if(aTempLtID.Contains(nSkillSN))
				{
					continue;
				}
				else
				{
					aTempLtID.Add(nSkillSN);
				}
				// Casts the table entry to DesignSceneShopSummon to read its price.
				DesignSceneShopSummon aDesignSceneShopSummon = ltTemp[nRandom] as DesignSceneShopSummon;
				int nPrice = aDesignSceneShopSummon.nPrice;
				GameObject go = Singleton<ResouceLoadManager>.Instance.LoadObj(strShopItemPath);
				if(null != go)
				{
					SceneSummonItemCom aSceneSummonItemCom = go.GetComponent<SceneSummonItemCom>();
					aSceneSummonItemCom.SetData(nSkillSN, nPrice);
					aSceneSummonItemCom.OnTriggerEnterEvent = OnTriggerEnterEvent;
					aSceneSummonItemCom.OnTriggerExitEvent = OnTriggerExitEvent;
					ltSceneShopItemCom.Add(aSceneSummonItemCom);
					go.transform.position = ltShopPos[aTempLtID.Count - 1];
				}
			}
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
		/// Too little gold queues a Cmd_MidTips message and returns before the CenterBox check. On
		/// a purchase, the gold is deducted first. The skill is then looked up by the offer's SN,
		/// initialised and started at the player's position, and ticked once with zero time.
		/// </summary>
		protected override void OnPlayerTalkBtnClick(IEngineCommandData cmd)
		{
			if (null != m_aCurSceneShopItemCom)
			{
				if (Singleton<PlayerManager>.Instance.PlayerControlCom.GetCurRunGold() < m_aCurSceneShopItemCom.nPrice)
				{
					Cmd_MidTips cmd_MidTips = new Cmd_MidTips();
					cmd_MidTips.str = Localization.Get("IDS_Main_8");
					Singleton<CommandManager>.Instance.VQueueCommand(cmd_MidTips);
					return;
				}
				Singleton<PlayerManager>.Instance.PlayerControlCom.SubRunGold(m_aCurSceneShopItemCom.nPrice);
				SkillData aSkillData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.E_SkillData, m_aCurSceneShopItemCom.nSkillSN);
				BaseSkill aBaseSkill = new BaseSkill();
				aBaseSkill.Init(aSkillData, Singleton<PlayerManager>.Instance.PlayerControlCom, 1, 0);
				aBaseSkill.Start(null, Vector2.zero, Singleton<PlayerManager>.Instance.PlayerControlCom.GetPos(), -365f, true, false);
				aBaseSkill.Tick(0);
				// Destroys every offer, not only the one bought, and clears the list so Release
				// finds nothing left.
				for (int i = 0; i < ltSceneShopItemCom.Count; ++i)
				{
					Singleton<ResouceLoadManager>.Instance.DestroyObj(ltSceneShopItemCom[i].transform);
				}
				ltSceneShopItemCom.Clear();
				m_aCurSceneShopItemCom = null;
			}
			if(bInCenterBox)
			{
				TalkToChangeScene();
			}

		}
		
		/// <summary>
		/// Clears the selection on any offer's exit and hides the talk button.
		/// </summary>
		private void OnTriggerExitEvent(Transform arg1, SceneSummonItemCom arg2)
		{
			m_aCurSceneShopItemCom = null;
			Cmd_ShowPlayerTalkBtn aCmd_ShowPlayerTalkBtn = new Cmd_ShowPlayerTalkBtn();
			aCmd_ShowPlayerTalkBtn.bShow = false;
			Singleton<CommandManager>.Instance.VQueueCommand(aCmd_ShowPlayerTalkBtn);
		}
		
		private void OnTriggerEnterEvent(Transform arg1, SceneSummonItemCom arg2)
		{
			m_aCurSceneShopItemCom = arg2;
			Cmd_ShowPlayerTalkBtn aCmd_ShowPlayerTalkBtn = new Cmd_ShowPlayerTalkBtn();
			aCmd_ShowPlayerTalkBtn.bShow = true;
			Singleton<CommandManager>.Instance.VQueueCommand(aCmd_ShowPlayerTalkBtn);
		}
		
		
		/// <summary>
		/// Places the player and any pet at the start position read in Init.
		/// </summary>
		protected override void StartGame()
		{
			base.StartGame();
			Singleton<PlayerManager>.Instance.PlayerControlCom.transform.position = vStartPos;
			if (Singleton<PlayerManager>.Instance.PetControlCom != null)
			{
				Singleton<PlayerManager>.Instance.PetControlCom.transform.position = vStartPos;
			}
		}
		
		/// <summary>
		/// Any special reward goes straight to the next scene.
		/// </summary>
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
		/// resetting AI where there is one.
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
		
		/// <summary>
		/// Finds CenterBox by name; a missing object is skipped silently, while a missing
		/// TriggerBoxBase logs the scene SN.
		/// </summary>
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
		/// Entering CenterBox drops the offer selection, so a talk press here changes scene.
		/// </summary>
		private void OnCenterBoxEnterEvent(Transform obj)
		{
			bInCenterBox = true;
			m_aCurSceneShopItemCom = null;
			Cmd_ShowPlayerTalkBtn aCmd_ShowPlayerTalkBtn = new Cmd_ShowPlayerTalkBtn();
			aCmd_ShowPlayerTalkBtn.bShow = true;
			Singleton<CommandManager>.Instance.VQueueCommand(aCmd_ShowPlayerTalkBtn);
		}
		
		
		
		private void OnCenterBoxExitEvent(Transform obj)
		{
			bInCenterBox = false;
			Cmd_ShowPlayerTalkBtn aCmd_ShowPlayerTalkBtn = new Cmd_ShowPlayerTalkBtn();
			aCmd_ShowPlayerTalkBtn.bShow = false;
			Singleton<CommandManager>.Instance.VQueueCommand(aCmd_ShowPlayerTalkBtn);
		}
		/// <summary>
		/// Destroys offers still present; after a purchase the list is already empty.
		/// </summary>
		public override void Release()
		{
			base.Release();
			for (int i = 0; i < ltSceneShopItemCom.Count; ++i)
			{
				Singleton<ResouceLoadManager>.Instance.DestroyObj(ltSceneShopItemCom[i].transform);
			}
			ltSceneShopItemCom.Clear();
		}
	}
}
