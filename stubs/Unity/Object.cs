// Stand-in for the Unity engine (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour): the object
// tree with components, active state, Instantiate as a deep copy, Destroy, and the MonoBehaviour life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Models Unity's scene objects. GameObjects hold components and a Transform tree, and equality
    /// treats a destroyed Object as null. Instantiate deep-copies a tree and its serialized fields.
    /// Activation, enabling and destruction drive Awake, OnEnable, Start, OnDisable and OnDestroy
    /// through EngineHost.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Object
    {
        string m_strName = "";
        internal bool m_bDestroyed;

        public virtual string name { get { return m_strName; } set { m_strName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool bNullA = a is null || a.m_bDestroyed, bNullB = b is null || b.m_bDestroyed;
            return bNullA || bNullB ? bNullA && bNullB : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !(o is null) && !o.m_bDestroyed; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // Destroyed at the end of the frame, like Unity.
        public static void Destroy(Object obj)
        {
            if (obj)
            {
                EngineHost.s_ltDestroy.Add(obj);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.DestroyTree();
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.gameObject.RemoveComponent(c);
            }
            else
            {
                // A Transform reaches this branch and is only flagged destroyed while its
                // GameObject stays. Unity refuses to destroy a Transform component and logs an
                // error instead.
                obj.m_bDestroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // Here the root of whatever tree the object is in gets marked. Unity's
            // DontDestroyOnLoad only works on a root GameObject or a component on one, and warns
            // otherwise.
            go.transform.root.gameObject.m_bKeep = true;
        }

        // A copy keeping its local position under the parent, like Unity.
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject aSource = original as GameObject ?? (original as Component).gameObject;
            Dictionary<Object, Object> mapClone = new Dictionary<Object, Object>();
            GameObject aClone = aSource.CloneTree(mapClone);
            aClone.name = aSource.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> kv in mapClone)
            {
                if (kv.Key is Component)
                {
                    CopyFields(kv.Key, kv.Value, mapClone);
                }
            }
            aClone.transform.SetParent(parent, false);
            return (T)mapClone[original];
        }

        static readonly Dictionary<Type, List<FieldInfo>> s_mapFields = new Dictionary<Type, List<FieldInfo>>();

        // Copies what Unity would serialize: public and [SerializeField] fields of values, strings, objects (mapped into
        // the copy) and arrays or lists of them; listeners and other runtime state start afresh.
        static void CopyFields(Object aFrom, Object aTo, Dictionary<Object, Object> mapClone)
        {
            Type t = aFrom.GetType();
            if (!s_mapFields.TryGetValue(t, out List<FieldInfo> ltField))
            {
                ltField = new List<FieldInfo>();
                for (Type b = t; b != typeof(Component); b = b.BaseType)
                {
                    foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && Copied(f.FieldType))
                        {
                            ltField.Add(f);
                        }
                    }
                }
                s_mapFields[t] = ltField;
            }
            foreach (FieldInfo f in ltField)
            {
                f.SetValue(aTo, MapValue(f.GetValue(aFrom), mapClone));
            }
        }

        static bool Copied(Type t)
        {
            if (t.IsArray)
            {
                return Copied(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Copied(t.GetGenericArguments()[0]);
            }
            // A field whose type is a plain [Serializable] class or a list of them is skipped, so
            // the copy keeps what its constructor set. Unity serializes such classes by value and
            // would copy them.
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t);
        }

        static object MapValue(object v, Dictionary<Object, Object> mapClone)
        {
            if (v is Object o)
            {
                return mapClone.TryGetValue(o, out Object c) ? c : o;
            }
            if (v is Array arr)
            {
                Array aNew = (Array)arr.Clone();
                for (int i = 0; i < arr.Length; i++)
                {
                    aNew.SetValue(MapValue(arr.GetValue(i), mapClone), i);
                }
                return aNew;
            }
            if (v is IList lt)
            {
                IList ltNew = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in lt)
                {
                    ltNew.Add(MapValue(e, mapClone));
                }
                return ltNew;
            }
            return v;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_ltComponent = new List<Component>();
        readonly Transform m_aTransform;
        bool m_bActiveSelf = true;
        internal bool m_bAsset;     // a loaded view kept as template: never in the scene
        internal bool m_bKeep;      // kept with DontDestroyOnLoad

        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false, false) { }

        internal GameObject(string strName, bool bRect, bool bAsset)
        {
            name = strName;
            m_bAsset = bAsset;
            m_aTransform = bRect ? new RectTransform() : new Transform();
            Attach(m_aTransform);
            if (!bAsset)
            {
                EngineHost.s_ltRoot.Add(this);
            }
        }

        public Transform transform { get { return m_aTransform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_bActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return m_bActiveSelf && !m_bDestroyed && (m_aTransform.parent is null ? !m_bAsset : m_aTransform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_bActiveSelf != value)
            {
                m_bActiveSelf = value;
                RefreshActive();
            }
        }

        internal void Attach(Component c)
        {
            c.m_aGameObject = this;
            m_ltComponent.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)AddComponentSilent(typeof(T));
            (c as MonoBehaviour)?.Sync();
            return c;
        }

        // Adds without running the life cycle (view loading and copies).
        internal Component AddComponentSilent(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t, true);
            Attach(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_ltComponent)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> lt = new List<T>();
            Collect(lt, includeInactive);
            return lt.ToArray();
        }

        void Collect<T>(List<T> lt, bool bInactive)
        {
            if (!bInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in m_ltComponent)
            {
                if (c is T t)
                {
                    lt.Add(t);
                }
            }
            foreach (Transform child in m_aTransform.m_ltChild)
            {
                child.gameObject.Collect(lt, bInactive);
            }
        }

        // Finds an active object by name, or by a "a/b/c" path of names ("/a/b" from a root), like Unity.
        public static GameObject Find(string name)
        {
            string[] arrPart = name.TrimStart('/').Split('/');
            foreach (GameObject go in EngineHost.AllObjects())
            {
                if (go.activeInHierarchy && go.PathEndsWith(arrPart, name.StartsWith("/")))
                {
                    return go;
                }
            }
            return null;
        }

        bool PathEndsWith(string[] arrPart, bool bFromRoot)
        {
            Transform t = m_aTransform;
            for (int i = arrPart.Length - 1; i >= 0; i--)
            {
                if (t is null || t.name != arrPart[i])
                {
                    return false;
                }
                t = t.parent;
            }
            return !bFromRoot || t is null;
        }

        // Tagged objects are found whether active or not, so that an inactive holder (the UI root's "Hide") is found too.
        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] arr = FindGameObjectsWithTag(tag);
            return arr.Length > 0 ? arr[0] : null;
        }

        /// <summary>
        /// Unity's version returns only active objects and throws for a tag not defined in the
        /// project. This stub accepts any string, counts inactive objects too and gives an empty
        /// array when nothing matches.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> lt = new List<GameObject>();
            foreach (GameObject go in EngineHost.AllObjects())
            {
                if (go.tag == tag)
                {
                    lt.Add(go);
                }
            }
            return lt.ToArray();
        }

        // Runs OnEnable/OnDisable (and a first Awake) on the subtree after its active state changed.
        internal void RefreshActive()
        {
            foreach (Component c in m_ltComponent.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    mb.Sync();
                }
            }
            foreach (Transform child in m_aTransform.m_ltChild.ToArray())
            {
                child.gameObject.RefreshActive();
            }
        }

        internal GameObject CloneTree(Dictionary<Object, Object> mapClone)
        {
            GameObject aClone = new GameObject(name, m_aTransform is RectTransform, true);
            aClone.tag = tag;
            aClone.m_bActiveSelf = m_bActiveSelf;
            mapClone[this] = aClone;
            mapClone[m_aTransform] = aClone.transform;
            foreach (Component c in m_ltComponent)
            {
                if (!(c is Transform))
                {
                    mapClone[c] = aClone.AddComponentSilent(c.GetType());
                }
            }
            foreach (Transform child in m_aTransform.m_ltChild)
            {
                child.gameObject.CloneTree(mapClone).transform.Adopt(aClone.transform);
            }
            aClone.m_bAsset = false;
            return aClone;
        }

        internal void RemoveComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                mb.Shutdown();
            }
            m_ltComponent.Remove(c);
            c.m_bDestroyed = true;
        }

        internal void DestroyTree()
        {
            foreach (Component c in m_ltComponent.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    mb.Shutdown();
                }
            }
            foreach (Transform child in m_aTransform.m_ltChild.ToArray())
            {
                child.gameObject.DestroyTree();
            }
            m_aTransform.Detach();
            EngineHost.s_ltRoot.Remove(this);
            foreach (Component c in m_ltComponent)
            {
                c.m_bDestroyed = true;
            }
            m_bDestroyed = true;
        }
    }

    public class Component : Object
    {
        internal GameObject m_aGameObject;

        public GameObject gameObject { get { return m_aGameObject; } }

        public Transform transform { get { return m_aGameObject.transform; } }

        public override string name { get { return m_aGameObject.name; } set { m_aGameObject.name = value; } }

        public T GetComponent<T>() { return m_aGameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_bEnabled = true;

        public bool enabled
        {
            get { return m_bEnabled; }
            set
            {
                if (m_bEnabled != value)
                {
                    m_bEnabled = value;
                    (this as MonoBehaviour)?.Sync();
                }
            }
        }

        public bool isActiveAndEnabled { get { return m_bEnabled && !m_bDestroyed && m_aGameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_bAwoken, m_bStarted, m_bOnEnabled;

        // Called when the object becomes active (Awake once, then OnEnable) or inactive/disabled (OnDisable), like Unity.
        internal void Sync()
        {
            if (m_bDestroyed)
            {
                return;
            }
            bool bActive = m_aGameObject.activeInHierarchy;
            if (bActive && !m_bAwoken)
            {
                m_bAwoken = true;
                EngineHost.s_ltBehaviour.Add(this);
                EngineHost.Call(this, "Awake");
            }
            bool bOn = bActive && enabled && !m_bDestroyed;
            if (bOn && !m_bOnEnabled)
            {
                m_bOnEnabled = true;
                EngineHost.Call(this, "OnEnable");
                if (!m_bStarted)
                {
                    EngineHost.s_ltPendingStart.Add(this);
                }
            }
            else if (!bOn && m_bOnEnabled)
            {
                m_bOnEnabled = false;
                EngineHost.Call(this, "OnDisable");
            }
            if (!bActive)
            {
                StopAllCoroutines();
            }
        }

        internal void Shutdown()
        {
            if (m_bOnEnabled)
            {
                m_bOnEnabled = false;
                EngineHost.Call(this, "OnDisable");
            }
            StopAllCoroutines();
            if (m_bAwoken)
            {
                EngineHost.Call(this, "OnDestroy");
                EngineHost.s_ltBehaviour.Remove(this);
            }
        }

        /// <summary>
        /// Unity logs an error and starts nothing when the object is inactive. Here the routine is
        /// queued and its first step runs anyway, and Step ends it on the next frame.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(this, routine);
            EngineHost.s_ltCoroutine.Add(co);
            co.Advance();
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in EngineHost.s_ltCoroutine)
            {
                if (co.m_aOwner == this)
                {
                    co.m_bDone = true;
                }
            }
        }
    }
}
