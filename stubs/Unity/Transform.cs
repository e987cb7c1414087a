// Stand-in for the Unity engine (UnityEngine.Transform, RectTransform): parent/children in sibling order, lookup by
// name path, and local/world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_aParent;
        internal readonly List<Transform> m_ltChild = new List<Transform>();
        [SerializeField] Vector3 m_vLocalPosition = Vector3.zero;
        [SerializeField] Quaternion m_qLocalRotation = Quaternion.identity;
        [SerializeField] Vector3 m_vLocalScale = Vector3.one;

        public Transform parent { get { return m_aParent; } set { SetParent(value, true); } }

        public Transform root { get { return m_aParent is null ? this : m_aParent.root; } }

        public int childCount { get { return m_ltChild.Count; } }

        public Transform GetChild(int index) { return m_ltChild[index]; }

        public IEnumerator GetEnumerator() { return m_ltChild.GetEnumerator(); }

        // Finds a child by name, or a descendant by a "a/b/c" path of names, like Unity.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string strPart in n.Split('/'))
            {
                t = t.m_ltChild.Find(c => c.name == strPart);
                if (t is null)
                {
                    return null;
                }
            }
            return t;
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 vPos = position;
            Quaternion qRot = rotation;
            Detach();
            if (p is null)
            {
                if (!gameObject.m_bAsset)
                {
                    EngineHost.s_ltRoot.Add(gameObject);
                }
            }
            else
            {
                Adopt(p);
            }
            // Here only position and rotation are restored, but Unity's SetParent with
            // worldPositionStays also changes the local scale to keep the world scale.
            if (worldPositionStays)
            {
                rotation = qRot;
                position = vPos;
            }
            gameObject.RefreshActive();
        }

        internal void Adopt(Transform p)
        {
            m_aParent = p;
            p.m_ltChild.Add(this);
        }

        internal void Detach()
        {
            if (m_aParent is null)
            {
                EngineHost.s_ltRoot.Remove(gameObject);
            }
            else
            {
                m_aParent.m_ltChild.Remove(this);
                m_aParent = null;
            }
        }

        public void SetAsLastSibling()
        {
            // A transform with no parent stays where it is here, but Unity moves a root object to
            // the end of the scene's root order.
            if (!(m_aParent is null))
            {
                m_aParent.m_ltChild.Remove(this);
                m_aParent.m_ltChild.Add(this);
            }
        }

        public Vector3 localPosition { get { return m_vLocalPosition; } set { m_vLocalPosition = value; } }

        public Quaternion localRotation { get { return m_qLocalRotation; } set { m_qLocalRotation = value; } }

        public Vector3 localScale { get { return m_vLocalScale; } set { m_vLocalScale = value; } }

        Vector3 lossyScale { get { return m_aParent is null ? m_vLocalScale : Vector3.Scale(m_aParent.lossyScale, m_vLocalScale); } }

        public Quaternion rotation
        {
            get { return m_aParent is null ? m_qLocalRotation : m_aParent.rotation * m_qLocalRotation; }
            set { m_qLocalRotation = m_aParent is null ? value : Quaternion.Inverse(m_aParent.rotation) * value; }
        }

        public Vector3 position
        {
            get { return m_aParent is null ? m_vLocalPosition : m_aParent.position + m_aParent.rotation * Vector3.Scale(m_aParent.lossyScale, m_vLocalPosition); }
            set
            {
                if (m_aParent is null)
                {
                    m_vLocalPosition = value;
                    return;
                }
                Vector3 v = Quaternion.Inverse(m_aParent.rotation) * (value - m_aParent.position);
                Vector3 s = m_aParent.lossyScale;
                m_vLocalPosition = new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        /// <summary>
        /// Here rect is just sizeDelta as width and height, but Unity also uses the anchors and
        /// gives the rect a position.
        /// </summary>
        public Rect rect { get { return new Rect(sizeDelta.x, sizeDelta.y); } }
    }

    public struct Rect
    {
        public float width, height;

        public Rect(float width, float height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
