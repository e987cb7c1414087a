/*
 * Builds one battle scene in a fixed order and then drives it each frame. Start sets Instance and
 * creates the scene control, level generator, camera and player. Next it creates the UI, then
 * wires the hot-fix scene logic and lets it build its managers. It then restores any saved run and
 * sets the ShouWeiZhanJing timer before opening the first choice. While not paused, Update ticks
 * PlayerManager, the scene skills and that timer, but the UI ticks every frame on unscaled time.
 * OnControlDie sends the death commands, reports player, boss and wave deaths to the hot-fix
 * layer, and then removes or hides the unit.
 */
using System.Collections.Generic;
using HotFix;
using UnityEngine;

/// <summary>
/// 战斗场景（主工程这边）：战斗场景加载后挂在场景里。
/// 建场景、界面、关卡生成器和玩家，接上热更层的战斗逻辑（InitHost + CreateManager），
/// 每帧驱动 PlayerManager 和场景技能，把单位的死亡交给热更层（OnPlayerDie / OnBossDie / OnDelEnemyWave）
/// </summary>
public class MainGameSceneLogic : MonoBehaviour
{
    /// <summary>
    /// Cleared in OnDestroy only while it still points to this object, so destroying an old scene
    /// does not wipe a newer one's reference.
    /// </summary>
    public static MainGameSceneLogic Instance;

    public SceneControl m_aSceneControl;
    // 等玩家选择（buff、技能）时战斗暂停
    public bool bPuse;
    public BaseGenerator m_aLevelGenerator;
    public MainUI m_aMainUI;
    // 大乱斗里玩家占掉的那个敌人的位置
    public int nDaluandouIndex;
    public int nFuHuoCount;
    public CopeSceneData m_aSubCopeSceneData;
    public HotFixMainGameSceneLogic m_aHotFix;

    private Transform m_aCamera;
    private bool m_bFixCamera;
    // 钩肥限时（副本的 fIimiedTime），时间到按击杀数排名结束
    private float m_fGouFeiTime;
    public float m_fCameraSize = 7f;

    void Start()
    {
        Instance = this;
        m_aSceneControl = new SceneControl();
        m_aLevelGenerator = new GameObject("LevelGenerator").AddComponent<BaseGenerator>();
        m_aCamera = new GameObject("FightCamera").transform;
        // The player exists before the hot-fix setup, the save restore and ResetInitPlayerUI, all
        // of which read PlayerControlCom.
        CreatePlayer();
        m_aMainUI = new MainUI();
        m_aMainUI.Init(this);

        // The current hot-fix scene logic must be a HotFixMainGameSceneLogic; otherwise the as
        // cast yields null and the next line throws.
        m_aHotFix = HotFixLogicManager.Instance.m_aCurSceneLogic as HotFixMainGameSceneLogic;
        m_aHotFix.InitHost(this);
        m_aHotFix.CreateManager();
        if (PublicConst.bHasRunTimeData)
        {
            // The saved run is restored after the hot-fix managers exist, and it also brings back
            // the revive count and the monster link SN.
            SaveRunTimeData aSave = Singleton<GameData>.Instance.m_aSaveRunTimeData;
            Singleton<PlayerManager>.Instance.PlayerControlCom.RestoreRunTimeData(aSave);
            nFuHuoCount = aSave.nFuHuoCount;
            PublicConst.m_nCurSceneLinkMonsterSN = aSave.nCurSceneLinkMonsterSN;
        }
        IimitedTimeCopeScene aTimeCope = PublicConst.m_aCurCopeScene as IimitedTimeCopeScene;
        // The countdown is set only for ShouWeiZhanJing with a time-limited cope; otherwise it
        // stays 0 and Update never ends the fight by time.
        if (PublicConst.m_eCurSceneType == T_CopeSceneType.ShouWeiZhanJing && aTimeCope != null)
        {
            m_fGouFeiTime = aTimeCope.fIimiedTime;
        }
        ReBindCameraFollow();
        ResetInitPlayerUI();
        StartFight();
    }

    // 继续上一局直接进层；大乱斗先选技能；其余先选一次buff
    void StartFight()
    {
        if (PublicConst.bHasRunTimeData)
        {
            GotoNextScene();
        }
        else if (PublicConst.m_eCurSceneType == T_CopeSceneType.DaLuanDou)
        {
            m_aHotFix.GetDaluandouRandomSkill();
        }
        else
        {
            m_aHotFix.GetRandomBuffFrist();
        }
    }

    void CreatePlayer()
    {
        // A resumed run uses the saved hero; a new run uses the selected one.
        int nHeroSN = PublicConst.bHasRunTimeData ? Singleton<GameData>.Instance.m_aSaveRunTimeData.nHeroSN : Singleton<GameData>.Instance.SelectHeroSN;
        DesignPlayerPawnData aHero = Singleton<GameRunTimeData>.Instance.m_aAllHeroData[nHeroSN];
        GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(aHero.m_astrMolude);
        PlayerControl aPlayer = new PlayerControl();
        aPlayer.AttachPawn(aObj.GetComponent<Pawn>(), aHero.m_astrMolude);
        aPlayer.Init(nHeroSN, T_PlayerType.PlayerType_Master, T_Camp.E_PlayerTeam);
        aPlayer.InitOnSkill(nHeroSN, Singleton<GameRunTimeData>.Instance.SelectPlayerSkill);
        Singleton<PlayerManager>.Instance.PlayerControlCom = aPlayer;
    }

    // 塔防招来的英雄：电脑控制，和玩家一队
    public void AddTaFangHero(int nHeroSN)
    {
        DesignPlayerPawnData aHero = Singleton<GameRunTimeData>.Instance.m_aAllHeroData[nHeroSN];
        GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(aHero.m_astrMolude);
        aObj.transform.position = Singleton<PlayerManager>.Instance.PlayerControlCom.GetPos();
        PlayerControl aAI = new PlayerControl();
        aAI.AttachPawn(aObj.GetComponent<Pawn>(), aHero.m_astrMolude);
        aAI.Init(nHeroSN, T_PlayerType.AI, T_Camp.E_PlayerTeam);
        // AI heroes start with no skills.
        aAI.InitOnSkill(nHeroSN, new List<SkillData>());
        Singleton<PlayerManager>.Instance.m_ltAIPlayerControl.Add(aAI);
    }

    void Update()
    {
        if (!bPuse)
        {
            Singleton<PlayerManager>.Instance.Tick(Time.deltaTime);
            m_aSceneControl.Tick(Time.deltaTime);
            // The timer is decremented inside the test, so Cmd_GouFeiOver fires once; after that
            // it is no longer above 0. Example: 60 s at 30 frames a second ends after about 1800
            // unpaused frames.
            if (m_fGouFeiTime > 0 && (m_fGouFeiTime -= Time.deltaTime) <= 0)
            {
                Singleton<CommandManager>.Instance.VTriggerCommand(new Cmd_GouFeiOver());
            }
        }
        // Unscaled time keeps the UI moving during pauses or a zero time scale.
        m_aMainUI.Tick(Time.unscaledDeltaTime);
    }

    void LateUpdate()
    {
        PlayerControl aPlayer = Singleton<PlayerManager>.Instance.PlayerControlCom;
        if (!m_bFixCamera && aPlayer != null && aPlayer.m_aPawn != null)
        {
            Vector3 v = aPlayer.transform.position;
            // The camera follows only in x and y and keeps its own z.
            m_aCamera.position = new Vector3(v.x, v.y, m_aCamera.position.z);
        }
    }

    void OnDestroy()
    {
        if (m_aMainUI != null)
        {
            m_aMainUI.Release();
        }
        Singleton<PlayerManager>.Instance.Release();
        Singleton<MapManager>.Instance.Release();
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// 一个单位死了：通知掉落、死亡，交给热更层算波次/Boss/玩家死亡；钩肥里的敌人留着等复活
    /// </summary>
    public void OnControlDie(ControlBase aControl)
    {
        CommandManager aCM = Singleton<CommandManager>.Instance;
        EnemyControl aEnemy = aControl as EnemyControl;
        // The spawn command goes out for every death, players included, before any other handling.
        Cmd_ControllSpawn aSpawn = new Cmd_ControllSpawn();
        aSpawn.SetData(false, aEnemy != null && aEnemy.bIsBoss, aControl);
        aCM.VTriggerCommand(aSpawn);
        Cmd_DieEnemyWave aDie = new Cmd_DieEnemyWave();
        aDie.nID = aControl.nID;
        // A dead player gets the death command and OnPlayerDie only; no items drop and the object
        // is not removed.
        if (aControl is PlayerControl)
        {
            aCM.VTriggerCommand(aDie);
            m_aHotFix.OnPlayerDie(aControl.nID);
            return;
        }
        PlayerControl aPlayer = Singleton<PlayerManager>.Instance.PlayerControlCom;
        // Drops are credited to the player's ID, or 0 when there is no player.
        int nBlengID = aPlayer != null ? aPlayer.nID : 0;
        if (aControl is MoveItemControl)
        {
            (aControl as MoveItemControl).DropItem(nBlengID);
        }
        Cmd_SpawnItem aItem = new Cmd_SpawnItem();
        aItem.nID = aControl.nID;
        aItem.nBlengID = nBlengID;
        aCM.VTriggerCommand(aItem);
        aCM.VTriggerCommand(aDie);
        // Boss and wave deaths are exclusive, so a boss that is also a wave enemy reports only
        // OnBossDie.
        if (aEnemy != null && aEnemy.bIsBoss)
        {
            m_aHotFix.OnBossDie(aControl.GetPos());
        }
        else if (aControl.bEnemyWave)
        {
            m_aHotFix.OnDelEnemyWave(aControl.nID);
        }
        // In ShouWeiZhanJing a dead unit is only hidden and flagged and stays in PlayerManager.
        // Elsewhere it is removed from the manager, released and then destroyed, in that order.
        if (PublicConst.m_eCurSceneType == T_CopeSceneType.ShouWeiZhanJing)
        {
            aControl.bGouFei = true;
            aControl.Show(false);
        }
        else
        {
            Singleton<PlayerManager>.Instance.RemoveControlBase(aControl);
            aControl.Release();
            Destroy(aControl.gameObject);
        }
    }

    //--------------------------------------------------------热更层调用
    public void GotoNextScene()
    {
        m_aHotFix.GotoNextScene();
    }

    public void OpenMainMenu()
    {
        m_aHotFix.OpenHotFixMainMenuUI();
    }

    public void ReturnLobby()
    {
        U3DToHotFixHelp.ChangeToSceneByType((int)HotFixT_LogicSceneType.E_Lobby);
    }

    public int GetCurLayer()
    {
        // Turns the hot-fix layer's zero-based index into a shown layer: index 2 shows layer 3. It
        // returns 0 when there is no parent scene manager.
        return m_aHotFix.m_aParentSceneManagerBase != null ? m_aHotFix.nEndLessIndex + 1 : 0;
    }

    public void SetFixCamera(Vector3 vPos, float fSize)
    {
        // Camera following stays off until ResetCamera or ReBindCameraFollow. The size is only
        // stored here.
        m_bFixCamera = true;
        m_aCamera.position = vPos;
        m_fCameraSize = fSize;
    }

    public void ResetCamera()
    {
        m_bFixCamera = false;
        // Following resumes at the next LateUpdate, and the size goes back to 7.
        m_fCameraSize = 7f;
    }

    public void ReBindCameraFollow()
    {
        m_bFixCamera = false;
        // Calling LateUpdate directly snaps the camera to the player now, but the size is left
        // unchanged.
        LateUpdate();
    }

    public void ResetInitPlayerUI()
    {
        m_aMainUI.InitPlayerUI(Singleton<PlayerManager>.Instance.PlayerControlCom);
    }

    // 进了新的一层：显示层数；回到普通层时去掉随机房间名
    public void SetMainUILayer()
    {
        m_aMainUI.OpenChangeScene();
        m_aMainUI.SetLayer(GetCurLayer());
        // Room data and room name are cleared only when the sub-scene type is Normal; other types
        // keep them.
        if (PublicConst.m_eCurSubSceneType == T_CopeSceneType.Normal)
        {
            m_aSubCopeSceneData = null;
            m_aMainUI.SetRoomName("");
        }
    }

    public void ChangeSubCopeSceneData(int nSN)
    {
        m_aSubCopeSceneData = Singleton<GameRunTimeData>.Instance.GetSubCopeSceneDataBySN(nSN);
        // An unknown SN leaves the data null and the room name empty.
        m_aMainUI.SetRoomName(m_aSubCopeSceneData != null ? m_aSubCopeSceneData.m_strShowCopeName : "");
    }

    public void AddSkillByCopeSceneSkill(List<SceneSkillData> lt)
    {
        foreach (SceneSkillData a in lt)
        {
            // Scene skills from both lists go into the same scene control.
            m_aSceneControl.AddOneSkill(Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(a.nSkillSN));
        }
    }

    public void AddSkillBySceneSpSkillData(List<SceneSpSkillData> lt)
    {
        foreach (SceneSpSkillData a in lt)
        {
            m_aSceneControl.AddOneSkill(Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(a.nSkillSN));
        }
    }

    // 玩家已解锁的通用技能
    public List<int> GetRandomNormalSkill()
    {
        return GetRandomSkillByType(T_Random_SkillType.Normal);
    }

    // 玩家已解锁的某类技能（MaxType 为全部）
    public List<int> GetRandomSkillByType(T_Random_SkillType eType)
    {
        List<int> lt = new List<int>();
        foreach (SkillLv a in Singleton<GameData>.Instance.m_aSaveData.ltUnLoackSkillLv)
        {
            SkillData aData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(a.nSN);
            // Unknown SNs are skipped. The order follows the save's list, and duplicate entries in
            // the save give duplicate SNs.
            if (aData != null && (eType == T_Random_SkillType.MaxType || aData.ltRandom_SkillType.Contains(eType)))
            {
                lt.Add(a.nSN);
            }
        }
        return lt;
    }
}
