/*
 * Wraps one reusable cell of the bag's looping scroll list. The base constructor calls
 * InitLoadSucceeObj, which finds the frame, icon, count, new-badge and button children and hooks
 * the click. ScrollCellContent receives a BagItemData row, copies its SN, icon path and count into
 * fields, and draws it through SetData. A click reports nSN to the owner's callback, then clears
 * the item's new flag in saved data and hides the badge. BagItemData is the plain row record that
 * the bag window builds and hands to the list.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
namespace HotFix
{
    public class HotFixBagLoopItem: HotFixUICom
    {
        public Image m_aItem_Kuang;
        public Image m_aItem_Icon;
        public Text m_aItem_Num;
        public GameObject m_aItem_New;
        public Button m_aItem_Button;
        public int nSN;
        public int nNum;
        public string sIconPath;
        public Action<int> OnItem_ButtonClickEvent = null;
        public void SetData(string sKuangPath, string sIconPath, int nNum, bool bNew)
        {
            this.m_aItem_Kuang.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(sKuangPath);
            this.m_aItem_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(sIconPath);
            this.m_aItem_Num.text = nNum.ToString();
            // The new badge follows the saved flag on every redraw, so a recycled cell never keeps
            // the previous row's badge.
            if (bNew)
            {
                m_aItem_New.SetActive(true);
            }
            else
            {
                m_aItem_New.SetActive(false);
            }
        }
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aItem_Kuang= Find("Item_Kuang").GetComponent<Image>();
            m_aItem_Icon = Find("Item_Icon").GetComponent<Image>();
            m_aItem_Num = Find("Item_Num").GetComponent<Text>();
            m_aItem_New = Find("Item_New").gameObject;
            m_aItem_Button = Find("Item_Button").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aItem_Button, OnItem_ButtonClick);
        }
        private void OnItem_ButtonClick()
        {
            // The owner's callback runs first, while the SN is still current, and only then is the
            // saved new flag cleared and the badge hidden. With no subscriber, the flag is still
            // cleared.
            OnItem_ButtonClickEvent?.Invoke(this.nSN);
            Singleton<GameData>.Instance.SetItemSaveDataNotNewByItemSN(nSN);
            this.m_aItem_New.SetActive(false);
        }

        /// <summary>
        /// All child lookups happen in InitLoadSucceeObj, which the base constructor calls. The
        /// fields are therefore ready as soon as construction returns.
        /// </summary>
        public HotFixBagLoopItem(Transform aTrans)
            : base(aTrans)
        {
        }
        public void ScrollCellContent(object a, int idx)
        {
            // The list passes the rows as plain objects, so the row is cast back to BagItemData.
            // The fields are copied so that the click handler can use nSN later without the row.
            BagItemData item = a as BagItemData;
            nSN = item.nSN;
            sIconPath = item.sIconPath;
            nNum = item.nNum;
            SetData(item.sKuangPath,item.sIconPath,item.nNum,item.bNew);
        }
    }
    public  class BagItemData
    {
        public int nSN;
        public string sKuangPath;
        public string sIconPath;
        public int nNum;
        public bool bNew;
    }
}
