/*
 * Loads prefabs from Resources by path, caches them in the one PrefabPool held by
 * ResouceLoadManager, and instantiates copies. EngineFactory.EnemyPool and PackageLoader reach
 * that same pool, the latter to drop every cached path outside the resident UI folders. Loading
 * can happen at once through LoadObj, or one frame later through a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 已加载的预制体（路径 → 模板），生成物体时从这里取
/// </summary>
public class PrefabPool
{
    private readonly Dictionary<string, GameObject> m_mapPrefab = new Dictionary<string, GameObject>();

    public GameObject GetPrefab(string strPath)
    {
        GameObject aPrefab;
        // Also reloads when the cached prefab was destroyed, since Unity's == null is true then.
        // Failed loads are not cached, so a missing path is tried again on each call.
        if (!m_mapPrefab.TryGetValue(strPath, out aPrefab) || aPrefab == null)
        {
            aPrefab = Resources.Load<GameObject>(strPath);
            if (aPrefab != null)
            {
                m_mapPrefab[strPath] = aPrefab;
            }
        }
        return aPrefab;
    }

    public bool IsPrefabsExist(string strPath)
    {
        // Checks only the cache, not whether Resources has the asset.
        return m_mapPrefab.ContainsKey(strPath);
    }

    /// <summary>
    /// 释放路径不满足条件的预制体
    /// </summary>
    public void ReleaseWhere(Predicate<string> aMatch)
    {
        // Keys are copied first because a Dictionary cannot be changed while it is being
        // enumerated.
        List<string> ltPath = new List<string>(m_mapPrefab.Keys);
        foreach (string strPath in ltPath)
        {
            // Entries for which the predicate returns true are removed from the cache.
            if (aMatch(strPath))
            {
                m_mapPrefab.Remove(strPath);
            }
        }
    }

    public void DestroyAllPrefabPool()
    {
        m_mapPrefab.Clear();
    }
}

public static class EngineFactory
{
    // 场景里的怪物、道具和主界面一样从资源管理的预制体池生成
    public static PrefabPool EnemyPool
    {
        get { return Singleton<ResouceLoadManager>.Instance.m_aPrefabPool; }
    }
}

/// <summary>
/// 资源包：常驻的包（主界面、公共界面）在切换场景时保留
/// </summary>
public class PackageLoader : Singleton<PackageLoader>
{
    private static readonly string[] s_arrStandPackage = { "/UI/main/", "/package_hotfix_common/", "/package_loginui/" };

    public void ReleaseBundleExStand()
    {
        // Keeps a path if it contains any resident folder; all other paths are dropped.
        Singleton<ResouceLoadManager>.Instance.m_aPrefabPool.ReleaseWhere(strPath => Array.TrueForAll(s_arrStandPackage, s => !strPath.Contains(s)));
    }
}

/// <summary>
/// 按路径加载资源和生成物体
/// </summary>
public class ResouceLoadManager : Singleton<ResouceLoadManager>
{
    public PrefabPool m_aPrefabPool = new PrefabPool();

    /// <summary>
    /// 生成路径对应的物体，放到 aParent 下；路径没有资源时返回null
    /// </summary>
    public GameObject LoadObj(string strPath, Transform aParent = null)
    {
        GameObject aPrefab = m_aPrefabPool.GetPrefab(strPath);
        if (aPrefab == null)
        {
            MyLog.LogError("没有这个资源 ", strPath);
            return null;
        }
        GameObject aObj = Object.Instantiate(aPrefab, aParent);
        // Renaming drops Unity's "(Clone)" suffix so name lookups match the prefab.
        aObj.name = aPrefab.name;
        return aObj;
    }

    public T LoadNoInstance<T>(string strPath) where T : Object
    {
        return Resources.Load<T>(strPath);
    }

    /// <summary>
    /// 分帧加载：下一帧生成物体后回调
    /// </summary>
    public void LoadResourceFraming(string strPath, Action<GameObject> aCallBack)
    {
        // The callback receives null when the path has no prefab.
        MonoBehaviourInstance<IEnumeratorTool>.instance.StartCoroutine(DoLoadFraming(strPath, aCallBack));
    }

    IEnumerator DoLoadFraming(string strPath, Action<GameObject> aCallBack)
    {
        // Waits one frame before instantiating.
        yield return null;
        aCallBack(LoadObj(strPath));
    }

    public void DestroyObj(Transform aTransform)
    {
        // Unity destroys the object at the end of the current frame.
        Object.Destroy(aTransform.gameObject);
    }

    public void ClearSpawn()
    {
        // Clears the cache only; instances already spawned stay in the scene.
        m_aPrefabPool.DestroyAllPrefabPool();
    }
}
