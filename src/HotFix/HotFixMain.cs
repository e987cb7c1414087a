/*
 * Hooks this project's code into Main's update and quit callbacks. Start wires the callbacks,
 * registers the network command listeners and then opens the login scene; each frame OnUpdate
 * ticks the delay timers, the command queue, the scene logic and the UI in that order, and
 * quitting removes the listeners again.
 */
namespace HotFix
{
    public class HotFixMain
    {
        public static HotFixMain Instance;
        static HotFixClientToNet m_aHotFixClientToNet;
        public static void Start()
        {
            Main.OnApplicationQuitAction = OnApplicationQuitAction;
            Main.OnFixedUpdate = OnFixedUpdate;
            Main.OnLateUpdate = OnLateUpdate;
            Main.OnUpdate = OnUpdate;
            m_aHotFixClientToNet = new HotFixClientToNet();
            m_aHotFixClientToNet.AddListener();
            HotFixSingleton<HotFixLogicManager>.Instance.ChangeToSceneByType(HotFixT_LogicSceneType.E_Login);

        }

        static void OnUpdate()
        {
            m_aHotFixClientToNet.Tick(UnityEngine.Time.deltaTime);
            HotFixSingleton<HotFixCommandManager>.Instance.VTick(2000);
            HotFixSingleton<HotFixLogicManager>.Instance.Tick(UnityEngine.Time.deltaTime);
            HotFixSingleton<HotFixUIManager>.Instance.Tick(UnityEngine.Time.deltaTime);
        }
        static void OnLateUpdate()
        {

        }

        /// <summary>
        /// 在Unity的FixedUpdate里面调用
        /// </summary>
        static void OnFixedUpdate()
        {

        }

        static void OnApplicationQuitAction()
        {
            // The null check covers a quit before Start has created the object.
            if (m_aHotFixClientToNet != null)
            {
                m_aHotFixClientToNet.RemoveListener();
            }
        }
    }
}
