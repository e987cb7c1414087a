/*
 * Routes command objects to listeners registered by CommandType, either at once through
 * VTriggerCommand or later through two alternating queues drained by VTick. Queued commands are
 * taken in order and sent through the same trigger path. A time budget can stop a drain early, and
 * the rest carry forward ahead of anything queued since.
 */
using System.Collections.Generic;

/// <summary>
/// 引擎层命令数据对象接口
/// </summary>
public interface IEngineCommandData
{
    CommandType VGetCommandType();
}

public delegate void CommandListenerDeleagate(IEngineCommandData cmd);

public enum CommandType
{
    PC_SDK_Login = 0,
    ChangeScene = 1,
    ChangeToFightScene = 2,
    PauseGame = 3,
    OpenSound = 4,
    OpenBG = 5,
    MidTips = 6,
    TIAOLOU = 7,
    SPAWNITEM = 8,
    ControllSpawn = 9,
    DieEnemyWave = 10,
    /// <summary>
    /// Alias with the same value as DieEnemyWave, so listeners on either name get the same
    /// commands.
    /// </summary>
    CmdType_DieEnemyWave = DieEnemyWave,
    ResurgenceEnemyWave = 11,
    RobberyOver = 12,
    SelectGouFeiBuff = 13,
    CmdType_OpenGuide = 14,
    BehaviorTy_GuideGotoNext = 15,
    E_SpawnSceneEnemy = 16,
    E_PlayerTalkBtnClick = 17,
    ShowPlayerTalkBtn = 18,
    SendEvent = 19,
    PlayerVictory = 20,
    ShowPlayerDefeat = 21,
    ShowDaLuanDouSelectSkill = 22,
    ShowGoToNextScene = 23,
    ShowTaFangSelectHero = 24,
    ShowTaFangSelectSkill = 25,
    OnPauseControll = 26,
    ChangeRealWuJinType = 27,
    OpenUnLockSceneDataUI = 28,
    RefreshPlayerSkill = 29,
}

public class CommandManager : Singleton<CommandManager>
{
    /// <summary>
    /// Passing this to VTick means no time limit.
    /// </summary>
    protected const int kINFINITE = int.MaxValue;
    protected const int COMMANDMANAGER_NUM_QUEUES = 2;
    protected int m_nActiveQueue;
    protected Dictionary<CommandType, List<CommandListenerDeleagate>> m_lCommandListeners = new Dictionary<CommandType, List<CommandListenerDeleagate>>();
    protected List<IEngineCommandData>[] m_lQueues = new List<IEngineCommandData>[COMMANDMANAGER_NUM_QUEUES];

    public CommandManager()
    {
        m_nActiveQueue = 0;
        for (int i = 0; i < COMMANDMANAGER_NUM_QUEUES; i++)
        {
            m_lQueues[i] = new List<IEngineCommandData>();
        }
    }

    public bool VAddListener(CommandListenerDeleagate commandDelegate, CommandType type)
    {
        // A type's list is created on first registration and stays even after it empties.
        if (!m_lCommandListeners.ContainsKey(type))
        {
            m_lCommandListeners.Add(type, new List<CommandListenerDeleagate>());
        }
        List<CommandListenerDeleagate> lListeners = m_lCommandListeners[type];
        // The same delegate is refused, so each listener runs once per command.
        if (lListeners.Contains(commandDelegate))
        {
            return false;
        }
        lListeners.Add(commandDelegate);
        return true;
    }

    public bool VRemoveListener(CommandListenerDeleagate commandDelegate, CommandType type)
    {
        List<CommandListenerDeleagate> lListeners;
        if (!m_lCommandListeners.TryGetValue(type, out lListeners))
        {
            return false;
        }
        return lListeners.Remove(commandDelegate);
    }

    public bool VTriggerCommand(IEngineCommandData pCommand)
    {
        List<CommandListenerDeleagate> commandListeners;
        // Returns false when nobody listens at dispatch time.
        if (pCommand == null || !m_lCommandListeners.TryGetValue(pCommand.VGetCommandType(), out commandListeners) || commandListeners.Count == 0)
        {
            return false;
        }
        // 监听者可能在回调里增删监听，所以遍历副本
        foreach (CommandListenerDeleagate listener in commandListeners.ToArray())
        {
            listener(pCommand);
        }
        return true;
    }

    /// <summary>
    /// 放入队列，下一次Tick时派发（没有监听者的命令直接丢弃）
    /// </summary>
    public bool VQueueCommand(IEngineCommandData pCommand)
    {
        // Only types that have ever had a listener are accepted; an emptied list still counts.
        if (pCommand == null || !m_lCommandListeners.ContainsKey(pCommand.VGetCommandType()))
        {
            return false;
        }
        m_lQueues[m_nActiveQueue].Add(pCommand);
        return true;
    }

    public bool VTick(int _nMaxMillis)
    {
        int nCurMillis = MyTools.TickCount();
        int nEndTimeMillis = (_nMaxMillis == kINFINITE) ? kINFINITE : (nCurMillis + _nMaxMillis);
        int nQueueToProcess = m_nActiveQueue;
        // Switching first sends commands queued by listeners during this drain to the other queue,
        // so they wait for the next VTick.
        m_nActiveQueue = (m_nActiveQueue + 1) % COMMANDMANAGER_NUM_QUEUES;
        m_lQueues[m_nActiveQueue].Clear();

        List<IEngineCommandData> queue = m_lQueues[nQueueToProcess];
        while (queue.Count > 0)
        {
            IEngineCommandData pEvent = queue[0];
            queue.RemoveAt(0);
            VTriggerCommand(pEvent);

            // Checked after each command, so at least one runs even with a budget of 0.
            if (_nMaxMillis != kINFINITE && MyTools.TickCount() >= nEndTimeMillis)
            {
                break;
            }
        }

        // 没处理完的放到新的活动队列
        bool queueFlushed = queue.Count == 0;
        // Leftovers go in front so they still run before newer commands; true only when the queue
        // was emptied.
        m_lQueues[m_nActiveQueue].InsertRange(0, queue);
        queue.Clear();
        return queueFlushed;
    }
}
