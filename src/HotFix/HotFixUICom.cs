/*
 * Forms the base wrapper for a UI object built around a Transform. The constructor stores the
 * transform and then calls the virtual InitLoadSucceeObj, so subclass lookups there run before the
 * subclass constructor body. Open activates the object, sets m_bOpen and then calls the virtual
 * Init. Close cancels pending delayed events, deactivates the object and clears the flag. Release
 * runs the base release and then Close. Find and FindChildByNameVague search by name below m_aObj,
 * or below a given transform, through MyTools.
 */
using UnityEngine;
namespace HotFix
{
    public class HotFixUICom : HotFixBase
    {
        /// <summary>
        /// IsOpen reports this flag rather than the object's active state. Only Open and Close
        /// change it.
        /// </summary>
        protected bool m_bOpen = false;//是否为打开窗口[因为物体在双层转化时可能一层显示有内容,一个另一层显示没内容,但实际窗口为显示,另一层也发生改变」
        /// <summary>
        /// 当前对象是否显示
        /// </summary>
        public bool IsOpen
        {
            get { return m_bOpen; }
        }

        //对象挂载Transform
        public Transform m_aObj;

        /// <summary>
        /// UITransform 目标对象
        /// </summary>
        /// <param name="aTran"></param>
        public HotFixUICom(Transform aTran)
        {
            m_aObj = aTran;
            // This virtual call runs the subclass override before the subclass constructor body,
            // but after the subclass field initializers. Subclass fields set in their own
            // constructor are not yet assigned here.
            InitLoadSucceeObj();
        }

        protected virtual void InitLoadSucceeObj()
        {

        }

        /// <summary>
        /// 刷新
        /// </summary>
        public override void UpdateTick(float deltaTime)
        {
            base.UpdateTick(deltaTime);
        }

        /// <summary>
        /// 打开对象
        /// </summary>
        public void Open()
        {
            m_aObj.gameObject.SetActive(true);
            m_bOpen = true;
            // Init runs after the object is active and marked open, so subclass setup can rely on
            // both.
            Init();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        protected virtual void Init()
        {

        }

        /// <summary>
        /// 关闭对象
        /// </summary>
        public virtual void Close()
        {
            // Pending delayed events are cancelled before the object is hidden, so none fire for a
            // closed object. This also runs from Release.
            DelAllDelayTimeEvent();

            m_aObj.gameObject.SetActive(false);

            m_bOpen = false;
        }

        /// <summary>
        /// 释放前调用
        /// </summary>
        public override void Release()
        {
            base.Release();
            Close();
        }

        //查找功能
        public Transform Find(string strName, Transform aTransform = null)
        {
            // Without a wrapped transform, both search methods return null instead of searching.
            if (null == m_aObj)
                return null;

            // With no root given, the search starts at the wrapped object itself.
            if (aTransform == null)
            {
                aTransform = m_aObj.transform;
            }

            return MyTools.FindChildByName(aTransform, strName);
        }

        //模糊查找功能
        public Transform FindChildByNameVague(string strName, Transform aTransform = null)
        {
            if (null == m_aObj)
                return null;

            if (aTransform == null)
            {
                aTransform = m_aObj.transform;
            }

            return MyTools.FindChildByNameVague(aTransform, strName);
        }
    }
}
