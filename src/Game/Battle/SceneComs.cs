/*
 * These are components on scene objects. Pawn marks a unit's body. ItemBase is a drop: Init
 * registers it with PlayerManager, each Tick moves it toward its landing point or, once bFly is
 * set, toward its living owner, and it is picked up, unregistered and destroyed when within the
 * owner's pickup size. TriggerCom checks the player's distance against a radius every frame and
 * calls OnEnter or OnExit only when inside or outside changes; its subclasses pass these to
 * delegates, and a static list of started triggers serves FindNearest. AIShenjianshouCom picks
 * spawn points in a left or right band.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗单位的身体（角色预设上的组件）
/// </summary>
public class Pawn : MonoBehaviour
{
}

/// <summary>
/// 地上的掉落物：先散开落到地图里的目标点，被激活后飞向主人，进了主人的拾取范围就被捡起
/// </summary>
public class ItemBase : MonoBehaviour
{
    public const int GoldSN = 7025206;
    public const int HpItemSN = 7025203;
    public const int MpItemSN = 7025204;
    public const int MoShiSN = 7020004;
    /// <summary>
    /// Speeds are in units per second: a drop moves 0.2 units per 1/30 s frame, and a flying item
    /// moves 0.5.
    /// </summary>
    const float fDropSpeed = 6f;
    const float fFlySpeed = 15f;

    public T_GameItemType m_eItemType;
    public DesignDataBase m_aItemData;
    public int m_nSN;
    public int nItemNum = 1;
    // 归属的玩家
    public int nBlengID;
    public bool bFly;
    /// <summary>
    /// The landing point, clamped into the map in Init.
    /// </summary>
    private Vector3 m_vTargetPos;

    public void Init(Vector3 vStartPos, T_GameItemType eType, int nSN, Vector3 vTargetPos, int _nBlengID, int nNum = 1)
    {
        transform.position = vStartPos;
        m_eItemType = eType;
        m_nSN = nSN;
        m_vTargetPos = Singleton<MapManager>.Instance.ClampInMap(vTargetPos);
        nBlengID = _nBlengID;
        nItemNum = nNum;
        // Skill items read their data from the skill table; all other types read from the drop
        // item table.
        if (eType == T_GameItemType.Skillt)
        {
            m_aItemData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(nSN);
        }
        else
        {
            m_aItemData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignDropItemData>(T_DesignData.E_DropItem, nSN);
        }
        Singleton<PlayerManager>.Instance.AddItemBase(this);
    }

    public void Tick(float fDeltaTime)
    {
        // The owner is looked up by ID every tick. It is null once gone, or when that ID is not a
        // PlayerControl.
        PlayerControl aOwner = Singleton<PlayerManager>.Instance.GetControlBaseByID(nBlengID) as PlayerControl;
        // With bFly set but the owner dead or hidden, the item heads back to its landing point.
        bool bToOwner = bFly && aOwner != null && aOwner.bActive;
        Vector3 vTarget = bToOwner ? aOwner.transform.position : m_vTargetPos;
        Vector3 vPos = transform.position;
        float fDist = Vector2.Distance(vPos, vTarget);
        // The step is capped at the remaining distance. A distance of 0 gives a step of 0, which
        // skips the division.
        float fStep = System.Math.Min((bToOwner ? fFlySpeed : fDropSpeed) * fDeltaTime, fDist);
        if (fStep > 0)
        {
            transform.position = new Vector3(vPos.x + (vTarget.x - vPos.x) * fStep / fDist, vPos.y + (vTarget.y - vPos.y) * fStep / fDist, vPos.z);
        }
        // Pickup does not wait for bFly, so an owner walking close enough takes the item even
        // while it is still landing.
        if (aOwner != null && aOwner.bActive && Vector2.Distance(transform.position, aOwner.transform.position) <= aOwner.m_aPlayerData.CurPickupSize)
        {
            aOwner.PickUpItem(this);
            Singleton<PlayerManager>.Instance.RemoveItemBase(this);
            Destroy(gameObject);
        }
    }
}

/// <summary>
/// 场景里的触发区：玩家进出范围时通知
/// </summary>
public abstract class TriggerCom : MonoBehaviour
{
    /// <summary>
    /// This static list holds every started and not yet destroyed trigger, whatever scene it is in.
    /// </summary>
    private static List<TriggerCom> s_ltAll = new List<TriggerCom>();

    public float fRadius = 1.5f;
    public bool bInside;

    void Start()
    {
        s_ltAll.Add(this);
    }

    void OnDestroy()
    {
        s_ltAll.Remove(this);
    }

    void Update()
    {
        PlayerControl aPlayer = Singleton<PlayerManager>.Instance.PlayerControlCom;
        bool bIn = aPlayer != null && aPlayer.bActive && Vector2.Distance(aPlayer.transform.position, transform.position) <= fRadius;
        // Only a change fires an event. Exit also fires when the player dies, hides or is gone,
        // and then passes null.
        if (bIn == bInside)
        {
            return;
        }
        bInside = bIn;
        if (bIn)
        {
            OnEnter(aPlayer.transform);
        }
        else
        {
            OnExit(aPlayer != null ? aPlayer.transform : null);
        }
    }

    protected abstract void OnEnter(Transform aPlayer);

    protected abstract void OnExit(Transform aPlayer);

    /// <summary>
    /// This returns the nearest active trigger by x and y distance, or null when none is active.
    /// </summary>
    public static TriggerCom FindNearest(Vector2 vPos)
    {
        TriggerCom aFind = null;
        float fMin = float.MaxValue;
        foreach (TriggerCom a in s_ltAll)
        {
            float f = Vector2.Distance(vPos, a.transform.position);
            if (a.gameObject.activeInHierarchy && f < fMin)
            {
                fMin = f;
                aFind = a;
            }
        }
        return aFind;
    }
}

public class TriggerBoxBase : TriggerCom
{
    /// <summary>
    /// Either delegate may be unset; the null-conditional call then does nothing.
    /// </summary>
    public Action<Transform> OnTriggerEnterEvent;
    public Action<Transform> OnTriggerExitEvent;

    protected override void OnEnter(Transform aPlayer)
    {
        OnTriggerEnterEvent?.Invoke(aPlayer);
    }

    protected override void OnExit(Transform aPlayer)
    {
        OnTriggerExitEvent?.Invoke(aPlayer);
    }
}

/// <summary>
/// 商店房间里的一件商品
/// </summary>
public class SceneShopItemCom : TriggerCom
{
    public T_SceneShop eSceneShop;
    public int nSN;
    public int nPrice;
    public Action<Transform, SceneShopItemCom> OnTriggerEnterEvent;
    public Action<Transform, SceneShopItemCom> OnTriggerExitEvent;

    public void SetData(T_SceneShop eType, int _nSN, int _nPrice)
    {
        eSceneShop = eType;
        nSN = _nSN;
        nPrice = _nPrice;
    }

    protected override void OnEnter(Transform aPlayer)
    {
        OnTriggerEnterEvent?.Invoke(aPlayer, this);
    }

    protected override void OnExit(Transform aPlayer)
    {
        OnTriggerExitEvent?.Invoke(aPlayer, this);
    }
}

/// <summary>
/// 召唤商店里的一件商品（一个技能）
/// </summary>
public class SceneSummonItemCom : TriggerCom
{
    public int nSkillSN;
    public int nPrice;
    public Action<Transform, SceneSummonItemCom> OnTriggerEnterEvent;
    public Action<Transform, SceneSummonItemCom> OnTriggerExitEvent;

    public void SetData(int _nSkillSN, int _nPrice)
    {
        nSkillSN = _nSkillSN;
        nPrice = _nPrice;
    }

    protected override void OnEnter(Transform aPlayer)
    {
        OnTriggerEnterEvent?.Invoke(aPlayer, this);
    }

    protected override void OnExit(Transform aPlayer)
    {
        OnTriggerExitEvent?.Invoke(aPlayer, this);
    }
}

/// <summary>
/// 神剑手房间的怪：分左右两伙，各在自己一边的区域里出现
/// </summary>
public class AIShenjianshouCom : MonoBehaviour
{
    public bool bLeft;
    public float fLeftMinX = 2;
    public float fLeftMaxX = 8;
    public float fRightMinX = 27;
    public float fRightMaxX = 33;
    public float fMinY = 2;
    public float fMaxY = 17;

    public Vector3 GetRandomPos()
    {
        // x falls between 2 and 8 on the left or between 27 and 33 on the right, y between 2 and
        // 17, and the object's own z is kept.
        float x = bLeft ? UnityEngine.Random.Range(fLeftMinX, fLeftMaxX) : UnityEngine.Random.Range(fRightMinX, fRightMaxX);
        return new Vector3(x, UnityEngine.Random.Range(fMinY, fMaxY), transform.position.z);
    }
}
