/*
 * Runs callbacks once their delay has passed, creates one lasting component per MonoBehaviour type
 * on first use, and declares an empty component type for running coroutines.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 延时调用：Tick 累计时间，到点后调用一次
/// </summary>
public class DelayTime
{
    class DelayItem
    {
        public float fTime;
        public Action aFun;
    }

    private readonly List<DelayItem> m_ltDelay = new List<DelayItem>();

    public void StartDelayFunction(float fDelay, Action aFun)
    {
        // A delay of zero or less fires on the next Tick.
        m_ltDelay.Add(new DelayItem { fTime = fDelay, aFun = aFun });
    }

    public void Tick(float fDeltaTime)
    {
        // 回调里可能再加延时，先取出到点的再调用
        List<DelayItem> ltDue = m_ltDelay.FindAll(a => (a.fTime -= fDeltaTime) <= 0);
        // Removes exactly the items FindAll picked, since only theirs are at or below zero.
        m_ltDelay.RemoveAll(a => a.fTime <= 0);
        foreach (DelayItem aItem in ltDue)
        {
            aItem.aFun();
        }
    }
}

/// <summary>
/// 挂在常驻物体上的单例组件（第一次使用时创建）
/// </summary>
public static class MonoBehaviourInstance<T> where T : MonoBehaviour
{
    private static T s_aInstance;

    public static T instance
    {
        get
        {
            // Unity's null check also counts a destroyed component as null, so a new object is
            // made then.
            if (s_aInstance == null)
            {
                GameObject aObj = new GameObject(typeof(T).Name);
                GameObject.DontDestroyOnLoad(aObj);
                s_aInstance = aObj.AddComponent<T>();
            }
            return s_aInstance;
        }
    }
}

/// <summary>
/// 给不是组件的代码跑协程用
/// </summary>
public class IEnumeratorTool : MonoBehaviour
{
}
