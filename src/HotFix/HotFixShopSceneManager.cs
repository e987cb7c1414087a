/*
 * Runs a shop stage. Init reads the scene's start position and collects each SpawnPos-tagged
 * object as a slot. It then fills the slots with random items, buffs or special buffs, priced from
 * the scene shop design data. Each spawned SceneShopItemCom reports trigger enter and exit back
 * here, which tracks the item under the player and shows or hides the talk button through queued
 * commands. A talk press buys that item if run gold covers its price, or moves on through
 * TalkToChangeScene while the player is inside the CenterBox trigger. Release destroys the items
 * still unsold.
 */
using UnityEngine;
using System.Collections.Generic;

namespace HotFix
{
	public class HotFixShopSceneManager : HotFixIimitedTimeSceneManagerBase
	{
		/// <summary>
		/// Trigger taken from the CenterBox object; its enter and exit callbacks set and clear
		/// bInCenterBox.
		/// </summary>
		protected TriggerBoxBase m_aSpBox;
		/// <summary>
		/// The item the player stands on, or null. Its trigger enter sets it; any item exit,
		/// entering CenterBox and a purchase clear it. While it is null, a talk press buys nothing.
		/// </summary>
		private SceneShopItemCom m_aCurSceneShopItemCom;
		/// <summary>
		/// Fallback start position; Init overwrites it with the scene data value before StartGame
		/// or RefreshMap read it.
		/// </summary>
		private Vector3 vStartPos = new Vector3(5f,8f,0);
		private string strShopItemPath = "Assets/Art/pgbundle/Prefer/Other/package_sceneshopitem/SceneShopItem.prefab";

		/// <summary>
		/// World positions of SpawnPos-tagged objects in the order FindGameObjectsWithTag returned
		/// them; entry i of the design sort list is placed at entry i here.
		/// </summary>
		private List<Vector3> ltShopPos = new List<Vector3>();

		/// <summary>
		/// Spawned items not yet sold, kept so Release can destroy them.
		/// </summary>
		private List<SceneShopItemCom> ltSceneShopItemCom = new List<SceneShopItemCom>();

		private bool bInCenterBox = false;
		public HotFixShopSceneManager(HotFixMainGameSceneLogicInterface aHost)
			: base(aHost)
		{
			m_eSceneManagerType = HotFixSceneManagerType.E_Shop;
		}

		public override void Tick(float deltaTime)
		{
			base.Tick(deltaTime);
		}

		public override void Init(CopeSceneData aCopeSceneData)
		{
			base.Init(aCopeSceneData);
			// Hooks the CenterBox callbacks before any shop item exists.
			GetTriggerBoxBase();
			vStartPos = m_aIimitedTimeCopeScene.vStartPos;
			GameObject[] aGameObject = GameObject.FindGameObjectsWithTag("SpawnPos");
			for (int i = 0; i < aGameObject.Length; ++i)
			{
				ltShopPos.Add(aGameObject[i].transform.position);
			}
			// Must run after ltShopPos is filled, since each item takes its position from that
			// list.
			CreateShopItem ();
		}

		/// <summary>
		/// Walks the design sort list, one entry per slot: picks a random SN from the pool matching
		/// the entry's type, sets the price, loads the prefab and places it. Example: with three
		/// SpawnPos objects and a five-entry sort list, entries 0 to 2 produce items and the method
		/// returns at entry 3.
		/// </summary>
		void CreateShopItem()
		{
			DesignSceneShopData aDesignSceneShopData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignSceneShopData>(T_DesignData.E_SceneShop, PublicConst.SceneShopSN);
			int price = 0;
			int n = 0;
			for (int i = 0; i < aDesignSceneShopData.ltSort.Count; ++i)
			{
				if(i >= ltShopPos.Count)
				{
					return;
				}
				T_SceneShop eType = aDesignSceneShopData.ltSort[i];
				switch(eType)
				{
				case T_SceneShop.E_Item:
					// Unity's integer Random.Range excludes the upper bound, so the result is a
					// valid index into m_ltItem.
					int itemRandom = Random.Range (0, aDesignSceneShopData.m_ltItem.Count);
					int itemSn = aDesignSceneShopData.m_ltItem[itemRandom];
					DesignDropItemData dropItemSn = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignDropItemData>(T_DesignData.E_Item, itemSn);
					n = dropItemSn.m_nSN;
					price = aDesignSceneShopData.nItemPrice;
					break;
				case T_SceneShop.E_Buff:
					int buffRandom = Random.Range (0, aDesignSceneShopData.m_ltBuff.Count);
					BuffDataBase buffSn = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<BuffDataBase>(T_DesignData.E_BuffData, aDesignSceneShopData.m_ltBuff[buffRandom]);
					// Buff prices are not flat: ltBuffPrice is indexed by the chosen buff's
					// quality value.
					price = aDesignSceneShopData.ltBuffPrice[(int)buffSn.m_eQuality];
					n = buffSn.m_nSN;
					break;
				case T_SceneShop.E_SpBuff:
					int spbuffRandom = Random.Range (0, aDesignSceneShopData.m_ltSPBuff.Count);
					SpecialBuffData spbuffSn = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SpecialBuffData>(T_DesignData.E_BuffData, aDesignSceneShopData.m_ltSPBuff[spbuffRandom]);
					price = aDesignSceneShopData.ltSPBuffPrice[(int)spbuffSn.m_eQuality];
					n = spbuffSn.m_nSN;
					break;
				}

				// An item is spawned only when the entry resolved to a nonzero SN.
				if(n != 0)
				{
					GameObject go = Singleton<ResouceLoadManager>.Instance.LoadObj(strShopItemPath);
					if(null != go)
					{
						SceneShopItemCom aSceneShopItemCom = go.GetComponent<SceneShopItemCom>();
						// The component stores type, SN and price; OnPlayerTalkBtnClick reads them
						// back as eSceneShop, nSN and nPrice.
						aSceneShopItemCom.SetData(eType, n, price);
						aSceneShopItemCom.OnTriggerEnterEvent = OnTriggerEnterEvent;
						aSceneShopItemCom.OnTriggerExitEvent = OnTriggerExitEvent;
						go.transform.position = ltShopPos[i];
						ltSceneShopItemCom.Add(aSceneShopItemCom);
					}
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
		/// With an item selected and too little run gold, this queues a Cmd_MidTips message and
		/// returns, which also skips the CenterBox check below. Otherwise it deducts the gold first
		/// and then grants the reward by type. Last, it drops the item from the list, destroys it
		/// and clears the selection.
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
				switch(m_aCurSceneShopItemCom.eSceneShop)
				{
				case T_SceneShop.E_Item:
					DesignDropItemData aDesignDropItemData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignDropItemData>(T_DesignData.E_Item, m_aCurSceneShopItemCom.nSN);
					Singleton<PlayerManager>.Instance.PlayerControlCom.AddItem(aDesignDropItemData);
					break;
				case T_SceneShop.E_Buff:
					BuffDataBase aDesignBuffData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<BuffDataBase>(T_DesignData.E_BuffData, m_aCurSceneShopItemCom.nSN);
					BaseBuff aBaseBuff = new BaseBuff(aDesignBuffData, Singleton<PlayerManager>.Instance.PlayerControlCom.nID, 1, 0);
					Singleton<PlayerManager>.Instance.PlayerControlCom.AddBuff(aBaseBuff);
					break;
				case T_SceneShop.E_SpBuff:
					SpecialBuffData aSpecialBuffData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SpecialBuffData>(T_DesignData.E_BuffData, m_aCurSceneShopItemCom.nSN);
					Singleton<PlayerManager>.Instance.PlayerControlCom.AddSpecialBuff(aSpecialBuffData);
					break;
				}
				// Removing the item from the list before destroying it keeps Release from
				// destroying it again.
				ltSceneShopItemCom.Remove(m_aCurSceneShopItemCom);
				Singleton<ResouceLoadManager>.Instance.DestroyObj(m_aCurSceneShopItemCom.transform);
				m_aCurSceneShopItemCom = null;
			}
			// Checked after the purchase block; entering CenterBox clears the selection, so
			// normally only one of the two branches acts.
			if(bInCenterBox)
			{
				TalkToChangeScene();
			}

		}

		/// <summary>
		/// Clears the selection on any item's exit, whichever item arg2 is, and hides the talk
		/// button.
		/// </summary>
		private void OnTriggerExitEvent(Transform arg1, SceneShopItemCom arg2)
		{
			m_aCurSceneShopItemCom = null;
			Cmd_ShowPlayerTalkBtn aCmd_ShowPlayerTalkBtn = new Cmd_ShowPlayerTalkBtn();
			aCmd_ShowPlayerTalkBtn.bShow = false;
			Singleton<CommandManager>.Instance.VQueueCommand(aCmd_ShowPlayerTalkBtn);
		}

		private void OnTriggerEnterEvent(Transform arg1, SceneShopItemCom arg2)
		{
			m_aCurSceneShopItemCom = arg2;
			Cmd_ShowPlayerTalkBtn aCmd_ShowPlayerTalkBtn = new Cmd_ShowPlayerTalkBtn();
			aCmd_ShowPlayerTalkBtn.bShow = true;
			Singleton<CommandManager>.Instance.VQueueCommand(aCmd_ShowPlayerTalkBtn);
		}


		/// <summary>
		/// Places the player and, if there is one, the pet at the start position read in Init.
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
		/// Any special reward goes straight to the next scene and reports it as handled.
		/// </summary>
		public override bool OnSpReward(int n)
		{
			m_aSceneLogic.GotoNextScene();
			return true;
		}

		/// <summary>
		/// Left empty, so this stage spawns no enemies of its own.
		/// </summary>
		protected override void SpawnEnemy()
		{
			
		}
		
		/// <summary>
		/// Rebuilds the map, then puts the player, the pet and every control in m_ltControlBase at
		/// the start position. It resets AI on the pet and on each control that is an AIControl.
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
		/// Finds CenterBox by name. If the object is missing, nothing is hooked and nothing is
		/// logged; if it lacks a TriggerBoxBase, only the scene SN is logged.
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
		/// Entering CenterBox drops any item selection, so a talk press here changes scene instead
		/// of buying.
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
		/// Destroys unsold items after the base release; sold items were already taken out of the
		/// list.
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
