/*
 * Shows one reward row: an icon, a label and a frame coloured by quality. InitLoadSucceeObj binds
 * the three child components by name. SetData then sets the icon and text and builds the frame's
 * atlas path by adding a number for the quality.
 */
namespace HotFix
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// 奖励栏
    /// </summary>
    public class HotFixRewardItem : HotFixUICom
    {
        public Image m_aItem_Icon;
        public Text m_aItem_Name;
        #region 方法
        public Image aFangKuang;
        /// <summary>
        /// Atlas path prefix ending in "Kuang_"; SetData adds a quality number to it.
        /// </summary>
        public string path = "Assets/Art/pgbundle/Altas/package_enduinew/Commone1.spriteatlas:Kuang_";
        public void SetData(string sPath,string sName,T_Quality qua)
        {
            m_aItem_Icon.sprite = UIManager.Instance.SetSpriteFromSpriteAtlas(sPath);
            m_aItem_Name.text = sName;
            // A local copy is extended, so the field keeps its prefix for the next call.
            string path = this.path;

            // Green adds 1, Blue 2, Purple 3 and Orange 4, so Purple gives "...Kuang_3". Any other
            // quality leaves the path ending in "Kuang_" with no number.
            switch (qua)
            {
                case T_Quality.Green:
                   path+= 1.ToString();
                    break;
                case T_Quality.Blue:
                    path += 2.ToString();
                    break;
                case T_Quality.Purple:
                    path += 3.ToString();
                    break;
                case T_Quality.Orange:
                    path += 4.ToString();
                    break;
                default:
                    break;
            }
            aFangKuang.sprite= UIManager.Instance.SetSpriteFromSpriteAtlas(path);
        }

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aItem_Icon = Find("Item_Icon", null).GetComponent<Image>();
            m_aItem_Name = Find("Item_Name", null).GetComponent<Text>();
            aFangKuang = Find("Item_Kuang", null).GetComponent<Image>();
        }
        #endregion
        public HotFixRewardItem(Transform aTrans) : base(aTrans)
        {
        }
    }
}
