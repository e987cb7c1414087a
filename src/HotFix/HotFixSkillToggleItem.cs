/*
 * Wraps one toggle entry tied to a T_Random_SkillType. SetData sets its icon, label and type.
 * Toggle value changes are forwarded through OnToggle_IconToggleValueChangedEvent together with
 * the item itself, so one listener can serve many items and read m_eType from the sender.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
   public class HotFixSkillToggleItem:HotFixUICom
    {

        public Image m_aToggle_Icon;
        public Toggle aToggle_toggle;
        public Text m_aToggle_name;
        public T_Random_SkillType m_eType;
        public GameObject m_aToggle_BG;
        public GameObject aRedPoint;
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aToggle_Icon = Find("Toggle_Icon").GetComponent<Image>();
            aToggle_toggle= Find("Toggle_toggle").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(aToggle_toggle, OnToggle_IconToggleValueChanged);
            m_aToggle_name = Find("Toggle_name").GetComponent<Text>();
            m_aToggle_BG = Find("Toggle_BG").gameObject;
            aRedPoint = Find("RedPoint").gameObject;

        }
        public Action<HotFixSkillToggleItem, bool> OnToggle_IconToggleValueChangedEvent = null;

        public void SetData(string IconPath, string name, T_Random_SkillType type)
        {
            m_eType = type;
            m_aToggle_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(IconPath);
            m_aToggle_name.text = name;
        }
        void OnToggle_IconToggleValueChanged(bool arg0)
        {
            // Sends the new toggle state along with this item.
            OnToggle_IconToggleValueChangedEvent?.Invoke(this, arg0);
        }

        public HotFixSkillToggleItem(Transform aTrans):base(aTrans)
        {

        }
    }
}
