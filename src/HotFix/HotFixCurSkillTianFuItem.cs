/*
 * A reusable list entry that, once its child objects are found, is put by one of three SetData
 * overloads into a display state recorded in eThreeSetDataType. State One shows the
 * m_aTianFuItem_Cao and m_aTianFuItem_BaoShi sprites with a name. Two shows only the
 * m_aTianFuItem_Cao sprite. Three shows only the m_aTianFuItem_Suo image over whatever
 * m_aTianFuItem_Cao last held. The button handler reads that state, so the last SetData call
 * decides what a click does.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixCurSkillTianFuItem : HotFixUICom
    {
        public HotFixCommonTianFuXiangQingUILogic aHotFixCommonTianFuXiangQingUILogic;

        public int nSN;

        public int nSkillSN;

        public CurSkillTianFuItemThreeSetDataType eThreeSetDataType;

        public Image m_aTianFuItem_Cao;

        public Image m_aTianFuItem_BaoShi;

        public Image m_aTianFuItem_Suo;

        public Text m_aTianFuItem_Name;

        public Button aTianFuItem_Button;
        /// <summary>
        /// Binds the child objects by name and wires the click; it has to run before any SetData
        /// overload, since each of those dereferences the bound fields.
        /// </summary>
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aTianFuItem_Cao = Find("TianFuItem_Cao").GetComponent<Image>();
            m_aTianFuItem_BaoShi = Find("TianFuItem_BaoShi").GetComponent<Image>();
            m_aTianFuItem_Name = Find("TianFuItem_Name").GetComponent<Text>();
            m_aTianFuItem_Suo = Find("TianFuItem_Suo").GetComponent<Image>();
            aTianFuItem_Button= Find("TianFuItem_Button").GetComponent<Button>();
            HotFixTools.ButtonAddListener(aTianFuItem_Button, OnTianFuItem_ButtonClick);
            aHotFixCommonTianFuXiangQingUILogic = new HotFixCommonTianFuXiangQingUILogic();
            aHotFixCommonTianFuXiangQingUILogic.Init();
        }

        private void OnTianFuItem_ButtonClick()
        {
            // State One does nothing on click; Two and Three each show a one-button message box
            // with a different language entry.
            switch (eThreeSetDataType)
            {
                case CurSkillTianFuItemThreeSetDataType.One:
                    break;
                case CurSkillTianFuItemThreeSetDataType.Two:
                    UIManager.Instance.OpenMessageBoxOne(GameRunTimeData.Instance.GetLanguageData(30021), null);
                    break;
                case CurSkillTianFuItemThreeSetDataType.Three:
                    UIManager.Instance.OpenMessageBoxOne(GameRunTimeData.Instance.GetLanguageData(30022), null);
                    break;
            }
        }

        public void SetData(string sCaoPath,string sBaoShiPath,string sName,int nSN, int nSkillSN)
        {
            this.nSN = nSN;
            this.nSkillSN = nSkillSN;
            eThreeSetDataType = CurSkillTianFuItemThreeSetDataType.One;
            m_aTianFuItem_BaoShi.gameObject.SetActive(true);
            m_aTianFuItem_Name.gameObject.SetActive(true);
            m_aTianFuItem_Suo.gameObject.SetActive(false);
            m_aTianFuItem_Cao.sprite = UIManager.Instance.SetSpriteFromSpriteAtlas(sCaoPath);
            m_aTianFuItem_BaoShi.sprite = UIManager.Instance.SetSpriteFromSpriteAtlas(sBaoShiPath);
            m_aTianFuItem_Name.text = sName;
        }

        /// <summary>
        /// Leaves nSN, nSkillSN, the m_aTianFuItem_BaoShi sprite and the name text as they were,
        /// only hiding them.
        /// </summary>
        public void SetData(string sCaoPath)
        {
            eThreeSetDataType = CurSkillTianFuItemThreeSetDataType.Two;
            m_aTianFuItem_Cao.sprite = UIManager.Instance.SetSpriteFromSpriteAtlas(sCaoPath);
            m_aTianFuItem_BaoShi.gameObject.SetActive(false);
            m_aTianFuItem_Suo.gameObject.SetActive(false);
            m_aTianFuItem_Name.gameObject.SetActive(false);
        }

        /// <summary>
        /// Does not change the m_aTianFuItem_Cao sprite, so the item keeps the background from its
        /// previous SetData call.
        /// </summary>
        public void SetData()
        {
            eThreeSetDataType = CurSkillTianFuItemThreeSetDataType.Three;
            m_aTianFuItem_BaoShi.gameObject.SetActive(false);
            m_aTianFuItem_Name.gameObject.SetActive(false);
            m_aTianFuItem_Suo.gameObject.SetActive(true);
        }

        public HotFixCurSkillTianFuItem(Transform aTrans) : base(aTrans) { }
    }
}
