/*
 * Main sits on the persistent Main object. Start reads the login URL, loads and keeps the UI root,
 * routes socket callbacks to U3DToHotFixHelp, listens for engine commands and scene loads, and
 * only then starts the hot-fix layer. Each Update first pumps socket events, web results and
 * queued commands, then calls the hot-fix layer's OnUpdate; LateUpdate and FixedUpdate just
 * forward. The command handlers load fight scenes, count pauses against Time.timeScale, and store
 * sound settings in the save.
 */
using System;
using System.IO;
using System.Text.Json;
using HotFix;
using NetEngine;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 程序入口：挂在场景里的 "Main" 物体上，启动主工程的管理器和热更层，并把每帧的调用转给热更层
/// </summary>
public class Main : MonoBehaviour
{
    /// <summary>
    /// These are static hooks the frame methods call when set; with nothing subscribed they do
    /// nothing.
    /// </summary>
    public static Action OnUpdate;
    public static Action OnLateUpdate;
    public static Action OnFixedUpdate;
    public static Action OnApplicationQuitAction;

    public const string UIRootPath = "Assets/Art/pgbundle/UI/main/UIRoot.prefab";
    public const string SettingPath = "Assets/setting.json";

    // 暂停计数：大于0时游戏暂停
    private int m_nPauseCount = 0;
    // 正在加载的是战斗场景：加载完后在场景里放上战斗场景逻辑
    private bool m_bFightScene = false;

    void Start()
    {
        // Keeping this object across scene loads keeps the frame forwarding and command listeners
        // alive.
        DontDestroyOnLoad(gameObject);
        HotFixPublicConst.loginWebUrl = ReadLoginWebUrl();

        GameObject aUIRoot = Singleton<ResouceLoadManager>.Instance.LoadObj(UIRootPath);
        DontDestroyOnLoad(aUIRoot);
        Singleton<UIManager>.Instance.Init(aUIRoot.transform);

        TcpSocket.Instance.OnConnected = U3DToHotFixHelp.OnHandleConnected;
        TcpSocket.Instance.OnDisconnect = U3DToHotFixHelp.OnHandleDisconnect;
        TcpSocket.Instance.OnMessage = U3DToHotFixHelp.OnHandleMessage;

        CommandManager aCM = Singleton<CommandManager>.Instance;
        aCM.VAddListener(OnCmdChangeScene, CommandType.ChangeScene);
        aCM.VAddListener(OnCmdChangeToFightScene, CommandType.ChangeToFightScene);
        aCM.VAddListener(OnCmdPauseGame, CommandType.PauseGame);
        aCM.VAddListener(OnCmdOpenSound, CommandType.OpenSound);
        aCM.VAddListener(OnCmdOpenBG, CommandType.OpenBG);

        SceneManager.sceneLoaded += OnSceneLoaded;

        // The hot-fix layer starts last, after the URL, UI, socket callbacks and listeners are in
        // place.
        HotFixMain.Start();
    }

    /// <summary>
    /// 登录地址：环境变量 LOGIN_WEB_URL 优先，否则读 Assets/setting.json
    /// </summary>
    static string ReadLoginWebUrl()
    {
        // The environment variable wins. Otherwise the login URL is read from the setting file
        // under the app's base directory; a missing file or key throws.
        string strUrl = Environment.GetEnvironmentVariable("LOGIN_WEB_URL");
        if (!string.IsNullOrEmpty(strUrl))
        {
            return strUrl;
        }
        using (JsonDocument aDoc = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, SettingPath))))
        {
            return aDoc.RootElement.GetProperty("loginWebUrl").GetString();
        }
    }

    void OnSceneLoaded(Scene aScene, LoadSceneMode eMode)
    {
        AudioTools.Instance.CreateSceneBGM();
        U3DToHotFixHelp.OnSceneLoaded(aScene.name);
        // The flag holds for one load only. Only the fight scene asked for gets a
        // MainGameSceneLogic, and later loads do not.
        if (m_bFightScene)
        {
            m_bFightScene = false;
            new GameObject("MainGameSceneLogic").AddComponent<MainGameSceneLogic>();
        }
    }

    void Update()
    {
        // Network events and web results are dispatched before commands and the hot-fix update, so
        // both see them in the same frame.
        TcpSocket.Instance.DispatchEvents();
        WiWWWManager.DispatchResults();
        Singleton<CommandManager>.Instance.VTick(2000);
        OnUpdate?.Invoke();
    }

    void LateUpdate()
    {
        OnLateUpdate?.Invoke();
    }

    void FixedUpdate()
    {
        OnFixedUpdate?.Invoke();
    }

    void OnApplicationQuit()
    {
        OnApplicationQuitAction?.Invoke();
        TcpSocket.Instance.Close();
    }

    //--------------------------------------------------------以下：引擎层命令处理

    // 场景切换完成：上一个场景留下的暂停不再有效
    void OnCmdChangeScene(IEngineCommandData cmd)
    {
        // Pauses from the old scene are dropped: the count goes to 0 and time runs again.
        m_nPauseCount = 0;
        Time.timeScale = 1f;
    }

    void OnCmdChangeToFightScene(IEngineCommandData cmd)
    {
        Cmd_ChangeToFightScene aCmd = cmd as Cmd_ChangeToFightScene;
        // 非战斗场景由热更层的逻辑场景自己加载
        if (aCmd.bFightScene)
        {
            m_bFightScene = true;
            SceneManager.LoadScene(aCmd.strSceneName);
        }
    }

    void OnCmdPauseGame(IEngineCommandData cmd)
    {
        Cmd_PauseGame aCmd = cmd as Cmd_PauseGame;
        // nPause adds to or takes from the count, which never goes below 0. Two pauses and one
        // resume leave 1, still paused, and extra resumes just stay at 0.
        m_nPauseCount = Math.Max(0, m_nPauseCount + aCmd.nPause);
        Time.timeScale = m_nPauseCount > 0 ? 0f : 1f;
    }

    // 音效、背景音乐的开关存进玩家存档：设置页打开时读的就是它
    void OnCmdOpenSound(IEngineCommandData cmd)
    {
        // The setting is written to PlayerPrefs right away.
        Singleton<GameData>.Instance.m_aSaveData.bOpenSound = (cmd as Cmd_OpenSound).bOpen;
        Singleton<GameData>.Instance.SavePlayerData(true);
    }

    void OnCmdOpenBG(IEngineCommandData cmd)
    {
        bool bOpen = (cmd as Cmd_OpenBG).bOpen;
        Singleton<GameData>.Instance.OpenBG = bOpen;
        Singleton<GameData>.Instance.SavePlayerData(true);
        // Background music is simply set to full or silent.
        AudioTools.Instance.SetBGMVolume(bOpen ? 1f : 0f);
    }
}
