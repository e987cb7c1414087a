/*
 * Gives each hot-fix object a queue of delayed callbacks driven by Tick. AddDelayTimeEvent stages
 * events in a cache. DelayTimeTick counts down, fires and removes due events, then promotes the
 * cache, and UpdateTick runs afterwards for subclass work. Events are cancelled by callback method
 * name or all together, as Release does.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace HotFix
{
	// 用于当前tick的添加的类基类，添加延时事件。

	public class HotFixBase
	{
		/// <summary>
		/// Events being counted down; each fires once and is removed on the tick its time reaches
		/// zero or below.
		/// </summary>
		public List<DelayTimeData> ltDelayTimeData = new List<DelayTimeData>();
		/// <summary>
		/// Staged events; moving them in only after the firing loop keeps a callback that adds an
		/// event from changing the list being walked.
		/// </summary>
		public List<DelayTimeData> ltCacheDelayTimeData = new List<DelayTimeData>();
		/// <summary>
		/// Fired events are collected here and removed after the loop, so the indexes used while
		/// firing stay valid.
		/// </summary>
		private List<DelayTimeData> ltDelDelayTimeData = new List<DelayTimeData>();

		

		public class DelayTimeData
		{
			// Action的名称，主要用于方便查询
			public string OnDelayTimeName = "";

			// 回调
			public Action<System.Object> OnDelayTimeEvent = null;						

			//  延迟时间
			public float fTime = 0;

			//  参数列表
			public System.Object ags = null;					
		}


		public void Tick(float deltaTime)
		{
			DelayTimeTick(deltaTime);

			UpdateTick(deltaTime);
		}

		public virtual void UpdateTick(float deltaTime)
		{

		}


		public void AddDelayTimeEvent(Action<System.Object> callback, float fTime, System.Object ags = null)
		{
			DelayTimeData aDelayTimeData = new DelayTimeData();

			aDelayTimeData.OnDelayTimeEvent = callback;
			aDelayTimeData.fTime = fTime;
			aDelayTimeData.ags = ags;

			// The method name becomes the key DelOneDelayTimeEvent matches on, so callback must be
			// non-null here.
			aDelayTimeData.OnDelayTimeName = callback.Method.Name;

			ltCacheDelayTimeData.Add(aDelayTimeData);
		}

		public void DelOneDelayTimeEvent(string strCallBackName)
		{
			// Only the first name match in each list is removed, so two pending events from the
			// same method need two calls.
			DelayTimeData aFind = ltDelayTimeData.Find(
				(DelayTimeData a) =>
				{
					return a.OnDelayTimeName == strCallBackName;
				}
			);

            if (aFind != null)
            {
                aFind.ags = null;
                ltDelayTimeData.Remove(aFind);
            }

            DelayTimeData aFindInCache = ltCacheDelayTimeData.Find(
                (DelayTimeData a) =>
                {
                    return a.OnDelayTimeName == strCallBackName;
                }
            );

            if(aFindInCache != null)
            {
                aFindInCache.ags = null;
                ltCacheDelayTimeData.Remove(aFindInCache);
            }
		}

		public void DelAllDelayTimeEvent()
		{
			ltDelayTimeData.Clear();

			ltCacheDelayTimeData.Clear();
		}

		/// <summary>
		/// Cache events are merged after the countdown, so they lose no time on the tick they join:
		/// with fTime 0.5 and steps of 0.3, the merge tick leaves 0.5, the next leaves 0.2 and the
		/// third reaches -0.1 and fires.
		/// </summary>
		private void DelayTimeTick(float deltaTime)
		{

			ltDelDelayTimeData.Clear();
			for (int i = 0; i < ltDelayTimeData.Count; i++)
			{
				DelayTimeData obj = ltDelayTimeData[i];

				obj.fTime -= deltaTime;
				if (obj.fTime <= 0)
				{
					if (obj.OnDelayTimeEvent != null)
						obj.OnDelayTimeEvent(obj.ags);

					// 加入删除列表
					ltDelDelayTimeData.Add(obj);
				}
			}

			for (int i = 0; i < ltDelDelayTimeData.Count; i++)
				ltDelayTimeData.Remove(ltDelDelayTimeData[i]);



			// 添加Cache里的元素
			ltDelayTimeData.AddRange(ltCacheDelayTimeData);
			// 清空Cache
			ltCacheDelayTimeData.Clear();
		}

		public virtual void Release()
		{
			DelAllDelayTimeEvent();
		}



	}
}
