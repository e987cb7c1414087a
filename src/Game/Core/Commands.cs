/*
 * Defines the payload types sent through CommandManager. Each returns a fixed CommandType from
 * VGetCommandType, which picks the listeners, and carries its data in public fields for them to
 * read. Classes without fields only signal that something happened. Class names and enum names do
 * not always match, so routing follows VGetCommandType, not the class name.
 */
using System.Collections.Generic;
using UnityEngine;

// 引擎层命令：热更层通过 Singleton<CommandManager> 发送，引擎层或热更层监听

public class Cmd_SdkLogin : IEngineCommandData
{
    /// <summary>
    /// Fixed per class; sending this object reaches only PC_SDK_Login listeners.
    /// </summary>
    public CommandType VGetCommandType() { return CommandType.PC_SDK_Login; }
    // 是否是登出
    public bool bOut;
    public int result;
}

public class Cmd_ChangeScene : IEngineCommandData
{
    public CommandType VGetCommandType() { return CommandType.ChangeScene; }
}

public class Cmd_ChangeToFightScene : IEngineCommandData
{
    public CommandType VGetCommandType() { return CommandType.ChangeToFightScene; }
    public bool bFightScene;
    public string strSceneName;
}

public class Cmd_PauseGame : IEngineCommandData
{
    public CommandType VGetCommandType() { return CommandType.PauseGame; }
    // 1 暂停 -1 取消暂停
    public int nPause;
}

public class Cmd_OpenSound : IEngineCommandData
{
    public CommandType VGetCommandType() { return CommandType.OpenSound; }
    public bool bOpen;
}

public class Cmd_OpenBG : IEngineCommandData
{
    public CommandType VGetCommandType() { return CommandType.OpenBG; }
    public bool bOpen;
}

public class Cmd_MidTips : IEngineCommandData
{
    public CommandType VGetCommandType() { return CommandType.MidTips; }
    public string str;
}

public class Cmd_TiaoLou : IEngineCommandData
{
    public CommandType VGetCommandType() { return CommandType.TIAOLOU; }
}

public class Cmd_SpawnItem : IEngineCommandData
{
    public CommandType VGetCommandType() { return CommandType.SPAWNITEM; }
    public int nID;
    public int nBlengID;
}

public class Cmd_ControllSpawn : IEngineCommandData
{
    public CommandType VGetCommandType() { return CommandType.ControllSpawn; }
    public bool bSpawn;
    public bool bBoss;
    public int nID;
    // 已有角色重新出生
    public bool bReSpawn;

    /// <summary>
    /// Stores only the unit's nID, not the unit, so aControl must not be null; _bReSpawn defaults
    /// to false for fresh spawns.
    /// </summary>
    public void SetData(bool _bSpawn, bool _bBoss, ControlBase aControl, bool _bReSpawn = false)
    {
        bSpawn = _bSpawn;
        bBoss = _bBoss;
        nID = aControl.nID;
        bReSpawn = _bReSpawn;
    }
}

public class Cmd_DieEnemyWave : IEngineCommandData
{
    /// <summary>
    /// DieEnemyWave and CmdType_DieEnemyWave share one value, so this reaches listeners registered
    /// under either name.
    /// </summary>
    public CommandType VGetCommandType() { return CommandType.DieEnemyWave; }
    public int nID;
}

public class Cmd_ResurgenceEnemyWave : IEngineCommandData
{
    public CommandType VGetCommandType() { return CommandType.ResurgenceEnemyWave; }
    public int nID;
}

public class Cmd_GouFeiOver : IEngineCommandData
{
    /// <summary>
    /// Routes to RobberyOver despite the class name.
    /// </summary>
    public CommandType VGetCommandType() { return CommandType.RobberyOver; }
}

public class Cmd_OpenGuide : IEngineCommandData
{
    /// <summary>
    /// Uses the CmdType_OpenGuide entry.
    /// </summary>
    public CommandType VGetCommandType() { return CommandType.CmdType_OpenGuide; }
    public T_GuideStep eStep;
}

public class Cmd_SpawnSceneEnemy : IEngineCommandData
{
    /// <summary>
    /// Uses the E_SpawnSceneEnemy entry.
    /// </summary>
    public CommandType VGetCommandType() { return CommandType.E_SpawnSceneEnemy; }
    public string strPath;
    public Vector3 vPos;
    public T_EnemyType nType;
    public int nWaveCount;
    public bool bWuyu;
}

public class Cmd_ShowPlayerTalkBtn : IEngineCommandData
{
    public CommandType VGetCommandType() { return CommandType.ShowPlayerTalkBtn; }
    public bool bShow;
}

public class Cmd_PlayerVictory : IEngineCommandData
{
    public CommandType VGetCommandType() { return CommandType.PlayerVictory; }
    /// <summary>
    /// Defaults to true, so a sender must clear it for any other outcome.
    /// </summary>
    public bool bRealVictory = true;
    public int nGoldNum;
    public int nPaiming;
}

public class Cmd_ShowPlayerDefeat : IEngineCommandData
{
    public CommandType VGetCommandType() { return CommandType.ShowPlayerDefeat; }
}

public class Cmd_ShowDaLuanDouSelectSkill : IEngineCommandData
{
    public CommandType VGetCommandType() { return CommandType.ShowDaLuanDouSelectSkill; }
    public List<int> ltCurSkillData;
    public List<int> ltSkillData;
    public int nIndex;
    public bool bKill;
    public bool bGodSkill;
    public bool bNormalSkill;
}

public class Cmd_ShowGoToNextScene : IEngineCommandData
{
    public CommandType VGetCommandType() { return CommandType.ShowGoToNextScene; }
    public int nType;
    public int nIndex;
    public T_CopeSceneType t_CopeSceneType;
    public List<BuffDataRealBase> ltBuffDataBase;
    public List<CurTalentBuffData> ltCurRandomBuffData;
}

public class Cmd_ShowTaFangSelectHero : IEngineCommandData
{
    public CommandType VGetCommandType() { return CommandType.ShowTaFangSelectHero; }
    public List<int> ltHero;
    public int nLayer;
}

public class Cmd_ShowTaFangSelectSkill : IEngineCommandData
{
    public CommandType VGetCommandType() { return CommandType.ShowTaFangSelectSkill; }
    public List<int> ltSkillData;
    public List<BuffDataRealBase> _ltBuffDataBase;
    public int nLayer;
}

public class Cmd_OnPauseControll : IEngineCommandData
{
    public CommandType VGetCommandType() { return CommandType.OnPauseControll; }
    public bool bPause;
}

public class Cmd_ChangeRealWuJinType : IEngineCommandData
{
    public CommandType VGetCommandType() { return CommandType.ChangeRealWuJinType; }
    // HotFixSceneManagerType 的值
    public int eType;
    public bool bShowIimiedTime;
    public bool bShowSpIimiedTime;
}

public class Cmd_OpenUnLockSceneDataUI : IEngineCommandData
{
    public CommandType VGetCommandType() { return CommandType.OpenUnLockSceneDataUI; }
    public int nSN;
    public bool bLock;
    public bool bFinish;
}

public class Cmd_RefreshPlayerSkill : IEngineCommandData
{
    public CommandType VGetCommandType() { return CommandType.RefreshPlayerSkill; }
}
