/*
 * Keeps the battle's units, in-flight bullets and ground drops in one singleton, and Tick advances
 * them in a fixed order: every unit, then bullets, then drops. Units sit in separate slots
 * (player, pet, AI players, other units), and m_ltAllControlBase merges them into a fresh list for
 * lookups such as nearest-enemy and range searches. Bullets home on their target and call its
 * OnHurt on arrival; drops are grouped by the owner ID they belong to. DelOtherControl clears only
 * the non-player units, while Release tears everything down and empties the player slots.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 管理战斗里所有的单位、子弹和掉落物；Tick 驱动它们
/// </summary>
public class PlayerManager : Singleton<PlayerManager>
{
    // 飞向目标的一次普通攻击
    class Bullet
    {
        /// <summary>
        /// Passed to the target's OnHurt as the source when the bullet lands.
        /// </summary>
        public ControlBase aOwner;
        /// <summary>
        /// Position is re-read every tick, so the bullet follows a moving target; the bullet is
        /// dropped once the target is no longer active.
        /// </summary>
        public ControlBase aTarget;
        public Vector2 vPos;
        public float fDamage;
    }

    /// <summary>
    /// Distance covered per second; with a 0.05 s frame a bullet moves 0.6 units.
    /// </summary>
    const float fBulletSpeed = 12f;

    public PlayerControl PlayerControlCom;
    public AIControl PetControlCom;
    public List<PlayerControl> m_ltAIPlayerControl = new List<PlayerControl>();
    // 玩家之外的单位（敌人、场景里的其他单位）
    public List<ControlBase> m_ltControlBase = new List<ControlBase>();
    /// <summary>
    /// Bosses are tracked on their own list; RemoveControlBase and DelOtherControl also clear them
    /// from here.
    /// </summary>
    public List<EnemyControl> m_ltBossControl = new List<EnemyControl>();
    // 地上的掉落物：归属玩家ID -> 掉落物
    public Dictionary<int, List<ItemBase>> m_amapItemBase = new Dictionary<int, List<ItemBase>>();
    private List<Bullet> m_ltBullet = new List<Bullet>();
    /// <summary>
    /// Last ID handed out by NewID; Release does not reset it, so IDs keep growing across battles.
    /// </summary>
    private int m_nMaxID;
    /// <summary>
    /// While set, Tick skips units, bullets and drops entirely.
    /// </summary>
    private bool m_bPauseAll;

    public List<ControlBase> m_ltAllControlBase
    {
        get
        {
            // Built anew on every read, so callers may add or remove units while looping over the
            // result; order is player, pet, AI players, then other units.
            List<ControlBase> lt = new List<ControlBase>();
            if (PlayerControlCom != null) lt.Add(PlayerControlCom);
            if (PetControlCom != null) lt.Add(PetControlCom);
            lt.AddRange(m_ltAIPlayerControl);
            lt.AddRange(m_ltControlBase);
            return lt;
        }
    }

    public int NewID()
    {
        // Pre-increment, so the first ID is 1 and 0 is never returned.
        return ++m_nMaxID;
    }

    public void AddControlBase(ControlBase aControl)
    {
        // Duplicates are ignored so the same unit is not ticked twice from this list.
        if (!m_ltControlBase.Contains(aControl))
        {
            m_ltControlBase.Add(aControl);
        }
    }

    public void RemoveControlBase(ControlBase aControl)
    {
        m_ltControlBase.Remove(aControl);
        // The cast gives null for non-enemy units, and removing null from the boss list just
        // returns false.
        m_ltBossControl.Remove(aControl as EnemyControl);
    }

    public void AddBossControl(EnemyControl aControl)
    {
        m_ltBossControl.Add(aControl);
    }

    public ControlBase GetControlBaseByID(int nID)
    {
        // Searches every slot in merged order and returns the first match, or null.
        return m_ltAllControlBase.Find(a => a.nID == nID);
    }

    public PlayerControl GetAIPlayerControl(int nID)
    {
        return m_ltAIPlayerControl.Find(a => a.nID == nID);
    }

    // 还活着的波次敌人数
    public int GetEnemyWaveCount()
    {
        // Counts only living units flagged as wave enemies, and only from the non-player list.
        return m_ltControlBase.FindAll(a => a.bEnemyWave && !a.bDie).Count;
    }

    public ControlBase FindNearestEnemy(ControlBase aSelf)
    {
        ControlBase aFind = null;
        float fMin = float.MaxValue;
        Vector2 vPos = aSelf.GetPos();
        foreach (ControlBase a in m_ltAllControlBase)
        {
            if (aSelf.IsEnemy(a))
            {
                float f = Vector2.Distance(vPos, a.GetPos());
                // Strict comparison keeps the earlier unit on ties; the result stays null when no
                // unit is an enemy of aSelf.
                if (f < fMin)
                {
                    fMin = f;
                    aFind = a;
                }
            }
        }
        return aFind;
    }

    public List<ControlBase> GetEnemyInRange(ControlBase aSelf, Vector2 vPos, float fRadius)
    {
        // The radius is inclusive and measured from vPos, which need not be aSelf's position.
        return m_ltAllControlBase.FindAll(a => aSelf.IsEnemy(a) && Vector2.Distance(vPos, a.GetPos()) <= fRadius);
    }

    //--------------------------------------------------------子弹
    public void AddBullet(ControlBase aOwner, ControlBase aTarget, float fDamage)
    {
        // The bullet starts at the owner's position at the moment of firing.
        m_ltBullet.Add(new Bullet { aOwner = aOwner, aTarget = aTarget, vPos = aOwner.GetPos(), fDamage = fDamage });
    }

    public void DelBullet()
    {
        m_ltBullet.Clear();
    }

    public void DelBullet(ControlBase aOwner)
    {
        m_ltBullet.RemoveAll(a => a.aOwner == aOwner);
    }

    private void TickBullet(float fDeltaTime)
    {
        // Loops over a copy because landed or orphaned bullets are removed mid-loop and OnHurt may
        // change the bullet list.
        foreach (Bullet a in m_ltBullet.ToArray())
        {
            if (!a.aTarget.bActive)
            {
                m_ltBullet.Remove(a);
                continue;
            }
            Vector2 vTarget = a.aTarget.GetPos();
            float fDist = Vector2.Distance(a.vPos, vTarget);
            // Example: at 12 units/s and a 0.05 s frame the step is 0.6; a target 0.5 away is hit
            // this tick, one 3 away is approached by 0.6.
            float fStep = fBulletSpeed * fDeltaTime;
            if (fStep >= fDist)
            {
                // Removed before OnHurt, so damage callbacks already see the bullet gone.
                m_ltBullet.Remove(a);
                a.aTarget.OnHurt(a.fDamage, a.aOwner);
            }
            else
            {
                // Moves straight toward the target by exactly fStep, scaling the offset by
                // fStep/fDist.
                a.vPos = new Vector2(a.vPos.x + (vTarget.x - a.vPos.x) * fStep / fDist, a.vPos.y + (vTarget.y - a.vPos.y) * fStep / fDist);
            }
        }
    }

    //--------------------------------------------------------掉落物
    public void AddItemBase(ItemBase aItem)
    {
        List<ItemBase> lt;
        // Drops are grouped by nBlengID; the list for an owner is created on its first drop.
        if (!m_amapItemBase.TryGetValue(aItem.nBlengID, out lt))
        {
            lt = new List<ItemBase>();
            m_amapItemBase.Add(aItem.nBlengID, lt);
        }
        lt.Add(aItem);
    }

    public void RemoveItemBase(ItemBase aItem)
    {
        List<ItemBase> lt;
        // The owner's entry goes away once its list empties, so an owner with no drops has no
        // entry.
        if (m_amapItemBase.TryGetValue(aItem.nBlengID, out lt) && lt.Remove(aItem) && lt.Count == 0)
        {
            m_amapItemBase.Remove(aItem.nBlengID);
        }
    }

    public ItemBase FindNearestItem(PlayerControl aPlayer)
    {
        List<ItemBase> lt;
        // Only drops whose owner key equals this player's nID are searched; null when there are
        // none.
        if (!m_amapItemBase.TryGetValue(aPlayer.nID, out lt))
        {
            return null;
        }
        ItemBase aFind = null;
        float fMin = float.MaxValue;
        foreach (ItemBase a in lt)
        {
            // transform.position is converted to Vector2, so depth is ignored.
            float f = Vector2.Distance(aPlayer.GetPos(), a.transform.position);
            if (f < fMin)
            {
                fMin = f;
                aFind = a;
            }
        }
        return aFind;
    }

    // 地上的东西都飞向主人
    public void SetItemBaseActive()
    {
        foreach (List<ItemBase> lt in m_amapItemBase.Values)
        {
            foreach (ItemBase a in lt)
            {
                a.bFly = true;
            }
        }
    }

    public void DelAllItem()
    {
        foreach (List<ItemBase> lt in m_amapItemBase.Values)
        {
            foreach (ItemBase a in lt)
            {
                // Destroys every drop's scene object before the map is cleared.
                Object.Destroy(a.gameObject);
            }
        }
        m_amapItemBase.Clear();
    }

    //--------------------------------------------------------单位
    // 去掉玩家之外的所有单位
    public void DelOtherControl()
    {
        // Destroys each non-player unit, then clears that list and the boss list.
        foreach (ControlBase a in m_ltControlBase)
        {
            DestroyControl(a);
        }
        m_ltControlBase.Clear();
        m_ltBossControl.Clear();
    }

    private static void DestroyControl(ControlBase a)
    {
        a.Release();
        // Release always runs; the GameObject is destroyed only when the unit has an m_aPawn.
        if (a.m_aPawn != null)
        {
            Object.Destroy(a.gameObject);
        }
    }

    public void PauseAllControl(bool bPause)
    {
        m_bPauseAll = bPause;
    }

    public void OnControlDie(ControlBase aControl)
    {
        // Forwards to the scene logic only when one exists; otherwise nothing happens here.
        if (MainGameSceneLogic.Instance != null)
        {
            MainGameSceneLogic.Instance.OnControlDie(aControl);
        }
    }

    public void Tick(float fDeltaTime)
    {
        if (m_bPauseAll)
        {
            return;
        }
        foreach (ControlBase a in m_ltAllControlBase)
        {
            a.Tick(fDeltaTime);
        }
        TickBullet(fDeltaTime);
        // Copies both the map's lists and each list, because an item's Tick may remove itself and
        // with it its owner's entry.
        foreach (List<ItemBase> lt in new List<List<ItemBase>>(m_amapItemBase.Values))
        {
            foreach (ItemBase a in lt.ToArray())
            {
                a.Tick(fDeltaTime);
            }
        }
    }

    public void Release()
    {
        // Other units go first, so the loop below only reaches the player, pet and AI players.
        DelOtherControl();
        DelAllItem();
        DelBullet();
        foreach (ControlBase a in m_ltAllControlBase)
        {
            DestroyControl(a);
        }
        PlayerControlCom = null;
        PetControlCom = null;
        m_ltAIPlayerControl.Clear();
        m_bPauseAll = false;
    }
}
