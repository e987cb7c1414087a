/*
 * Base for a logic scene: Create registers message handlers, Release clears delayed events and
 * then unregisters them, Init sets up an optional camera view, and the connection and message
 * hooks do nothing until overridden.
 */
using UnityEngine;

namespace HotFix
{
	// 游戏内的逻辑场景

	public class HotFixLogicSceneBase : HotFixBase
	{
		public HotFixT_LogicSceneType m_eLogicSceneType;



		public override void Release()
		{
            base.Release();

			RemoveMsgReceived();
		}

		public virtual void Create()
		{
			AddMsgReceived();

		}

		public virtual void Init()
		{
		
			// Skipped quietly when the object named CheckliuhaiCamera or its Checkliuhai component
			// is absent.
			GameObject aCameraGameObj = GameObject.Find("CheckliuhaiCamera");
			if (null != aCameraGameObj) {
				Checkliuhai aCheckliuhai = aCameraGameObj.GetComponent<Checkliuhai>();
				if (null != aCheckliuhai) {
					aCheckliuhai.InitView();
				}
			}
		}

		public override void UpdateTick(float deltaTime)
		{
			base.UpdateTick(deltaTime);
		}

		//--------------------------------------------------------以下：消息处理
		protected virtual void AddMsgReceived()
		{
		}

		protected virtual void RemoveMsgReceived()
		{
		}



		//--------------------------------------------------------以下：逻辑处理
		public virtual void OnLevelLoaded()
		{
		}

		internal virtual void OnHandleConnected()
		{

		}
		internal virtual void OnHandleDisconnect()
		{

		}

		internal virtual bool bOnHandleMessage(NetEngine.MSGProtoBuf obj, Proto.HotFix.HotFixCmdEnum eType)
		{
			// Returns false unless a subclass overrides it.
			return false;
		}
	}

}
