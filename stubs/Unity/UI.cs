// Stand-in for Unity's UI package (UnityEngine.UI): graphics, selectables with their events, toggle groups,
// layout components, and the LoopScrollRect add-on; Empty4Raycast (global) is the add-on's invisible raycast target.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        [SerializeField] bool m_bIsOn;
        [SerializeField] ToggleGroup m_aGroup;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn { get { return m_bIsOn; } set { Set(value, true); } }

        // Joining a group while on turns the group's other toggles off.
        public ToggleGroup group
        {
            get { return m_aGroup; }
            set
            {
                m_aGroup = value;
                if (m_bIsOn && value != null && isActiveAndEnabled)
                {
                    value.NotifyToggleOn(this, true);
                }
            }
        }

        // In an active group, switching on turns the others off, and the last one on stays on unless the group
        // allows switching off; listeners hear of a real change only.
        internal void Set(bool bOn, bool bSend)
        {
            if (m_bIsOn == bOn)
            {
                return;
            }
            m_bIsOn = bOn;
            if (m_aGroup != null && m_aGroup.isActiveAndEnabled && isActiveAndEnabled)
            {
                if (m_bIsOn || (!m_aGroup.AnyTogglesOn() && !m_aGroup.allowSwitchOff))
                {
                    m_bIsOn = true;
                    m_aGroup.NotifyToggleOn(this, bSend);
                }
            }
            // A refused switch-off sends nothing here; Unity still invokes onValueChanged, with
            // true.
            if (m_bIsOn == bOn && bSend)
            {
                onValueChanged.Invoke(m_bIsOn);
            }
        }
    }

    public class ToggleGroup : Behaviour
    {
        public bool allowSwitchOff;

        List<Toggle> Members()
        {
            // This counts inactive toggles under the root too; Unity uses only toggles registered
            // while enabled.
            return new List<Toggle>(transform.root.gameObject.GetComponentsInChildren<Toggle>(true)).FindAll(t => t.group == this);
        }

        internal void NotifyToggleOn(Toggle aOn, bool bSend)
        {
            foreach (Toggle t in Members())
            {
                if (t != aOn)
                {
                    t.Set(false, bSend);
                }
            }
        }

        internal bool AnyTogglesOn() { return Members().Exists(t => t.isOn); }
    }

    public class Slider : Selectable
    {
        public float minValue, maxValue = 1f;
        [SerializeField] float m_fValue;

        /// <summary>
        /// Unity clamps on set and fires onValueChanged; this stub clamps on read and has no event.
        /// </summary>
        public float value { get { return Mathf.Clamp(m_fValue, minValue, maxValue); } set { m_fValue = value; } }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class GraphicRaycaster : Behaviour { }

    public class VerticalLayoutGroup : Behaviour { }

    public class ContentSizeFitter : Behaviour { }

    // A scroll list that shows one cell per item: each cell is a copy of the cell view named by `prefab`, kept under
    // the "Content" object (or the list itself) with a name unique in the list.
    public class LoopScrollRect : Behaviour
    {
        public string prefab;
        public int totalCount;
        public UnityEvent<Vector2> onValueChanged = new UnityEvent<Vector2>();
        public Action<GameObject> OnAddNewItemEvent;
        public Action<Transform> OnDelItemEvent;
        public Action<bool> OnBeginDragEvent;

        public Transform content { get { return Content(transform) ?? transform; } }

        IList m_ltItem;
        Action<Transform, object, int> m_aFill;
        readonly List<Transform> m_ltCell = new List<Transform>();
        int m_nFirst;

        public void SetObjectsToFill(IList arrItem, Action<Transform, object, int> aFill)
        {
            m_ltItem = arrItem;
            m_aFill = aFill;
        }

        // Shows the items from `offset` on, from the top of the list.
        public void RefillCells(int offset = 0, bool fillViewRect = false)
        {
            m_nFirst = Math.Max(0, Math.Min(offset, totalCount - 1));
            RefreshCells();
            onValueChanged.Invoke(new Vector2(0, totalCount > 1 ? 1f - (float)m_nFirst / (totalCount - 1) : 1f));
        }

        // Makes one cell per shown item (new cells reported by OnAddNewItemEvent, surplus ones by OnDelItemEvent)
        // and fills each with its item and index.
        public void RefreshCells()
        {
            int nCount = Math.Max(0, totalCount - m_nFirst);
            while (m_ltCell.Count > nCount)
            {
                Transform t = m_ltCell[m_ltCell.Count - 1];
                m_ltCell.RemoveAt(m_ltCell.Count - 1);
                OnDelItemEvent?.Invoke(t);
                t.gameObject.SetActive(false);
                Object.Destroy(t.gameObject);
            }
            while (m_ltCell.Count < nCount)
            {
                GameObject aTemplate = Resources.Load<GameObject>(prefab);
                GameObject go = Object.Instantiate(aTemplate, content);
                go.name = aTemplate.name + "_" + m_ltCell.Count;
                m_ltCell.Add(go.transform);
                OnAddNewItemEvent?.Invoke(go);
            }
            for (int i = 0; i < m_ltCell.Count; i++)
            {
                int nIndex = m_nFirst + i;
                m_aFill?.Invoke(m_ltCell[i], m_ltItem != null && nIndex < m_ltItem.Count ? m_ltItem[nIndex] : null, nIndex);
            }
        }

        static Transform Content(Transform t)
        {
            foreach (Transform c in t.m_ltChild)
            {
                Transform r = c.name == "Content" ? c : Content(c);
                if (!(r is null))
                {
                    return r;
                }
            }
            return null;
        }
    }
}

public class Empty4Raycast : UnityEngine.UI.Graphic { }
