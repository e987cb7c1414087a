/*
 * Fills one reward cell with an item icon, a count and a quality frame sprite, each sprite fetched
 * through UIManager's atlas lookup; Item_Receive is looked up and exposed as a public field.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixReward_Item : HotFixUICom
    {
        Image			m_aReward_Icon;
        Text			m_aReward_Num;
        Image           aFangKuang;


        /// <summary>
        /// Atlas path prefix for frame sprites; SetData appends a number derived from the quality
        /// to choose the sprite.
        /// </summary>
        public string path = "Assets/Art/pgbundle/Altas/package_enduinew/HotFix_endui.spriteatlas:Kuang_";
        public GameObject aItem_Receive;

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aReward_Icon = Find("Reward_Icon").GetComponent<Image>();
            m_aReward_Num  = Find("Reward_Num").GetComponent<Text>();
            aFangKuang = Find("FangKuang").GetComponent<Image>();
            aItem_Receive = Find("Item_Receive").gameObject;
        }
        /// <summary>
        /// Needs InitLoadSucceeObj to have run so the image and text fields are set.
        /// </summary>
        public void SetData(string sIconPath, int nNum, T_Quality qua)
        {
            m_aReward_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(sIconPath);
            m_aReward_Num.text = nNum.ToString();
            string sFramePath = path;
            // Each handled quality appends its integer value plus one, e.g. a quality whose value
            // is 2 yields the suffix "3"; any other value leaves the bare prefix, which is then
            // loaded as it is.
            switch (qua)
            {
                case T_Quality.T_Quality_0:
                    sFramePath = sFramePath + ((int)T_Quality.T_Quality_0 + 1).ToString();
                    break;
                case T_Quality.T_Quality_1:
                    sFramePath = sFramePath + ((int)T_Quality.T_Quality_1 + 1).ToString();
                    break;
                case T_Quality.T_Quality_2:
                    sFramePath = sFramePath + ((int)T_Quality.T_Quality_2 + 1).ToString();
                    break;
                case T_Quality.T_Quality_3:
                    sFramePath = sFramePath + ((int)T_Quality.T_Quality_3 + 1).ToString();
                    break;
                default:
                    break;
            }
            aFangKuang.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(sFramePath);
        }

        public HotFixReward_Item(Transform aTrans) : base(aTrans)
        {
        }
    }
}
