/*
 * Fills one reward cell with an icon, a quality frame and a count for a given SN. SetData searches
 * the item table first, then the pawn table only if no item matched, then the skill table only if
 * neither matched. Quality picks the frame sprite by appending a suffix to a fixed atlas prefix.
 * The task rows create these cells and toggle aItem_Receive themselves.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixTaskRewardItem : HotFixUICom
    {
        ////BE_Generated_element_start
        ////HotFixTaskRewardItem
        ///IconSmall
        private Image aIconSmall;
        ///Item_Kuang
        public Image aItem_Kuang;
        ///Item_Num
        private Text aItem_Num;
        /// <summary>
        /// Shown or hidden by the owning task row based on whether the task state is IsFinish.
        /// </summary>
        public GameObject aItem_Receive;


        ////BE_Generated_element_end

        public void SetData(int sn, int num)
        {
            // Both paths keep their starting values when none of the three tables has the SN.
            string sIcon = "";
            string sKuang = "Assets/Art/pgbundle/Altas/package_enduinew/HotFix_endui.spriteatlas:Kuang_";
            ItemData curItemData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<ItemData>(T_DesignData.E_ItemData, sn);
            if (curItemData != null)
            {
                sIcon = curItemData.IconPath;
                sKuang += GetQua(curItemData.m_eQuality);
            }
            else
            {
                DesignPlayerPawnData curPawnData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignPlayerPawnData>(T_DesignData.E_Pawn, sn);
                if (curPawnData != null)
                {
                    sIcon = curPawnData.m_aStrIcon;
                    sKuang += GetQua(curPawnData.m_eQuality);
                }
                else
                {
                    SkillData curSkillData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.E_Skill, sn);
                    if (null != curSkillData)
                    {
                        sIcon = curSkillData.SkillIconPath;
                        sKuang += GetQua(curSkillData.m_eQuality);
                    }

                }
            }
            aIconSmall.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(sIcon);
            aItem_Kuang.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(sKuang);
            aItem_Num.text = num.ToString();
        }

        /// <summary>
        /// Qualities 1 to 4 map to "1" to "4"; E_Quality_Max and any other value give "". For
        /// example, E_Quality_3 yields a frame path ending in "Kuang_3".
        /// </summary>
        private string GetQua(T_Quality eQua)
        {
            switch (eQua)
            {
                case T_Quality.E_Quality_1:
                    return 1.ToString();
                case T_Quality.E_Quality_2:
                    return 2.ToString();
                case T_Quality.E_Quality_3:
                    return 3.ToString();
                case T_Quality.E_Quality_4:
                    return 4.ToString();
                case T_Quality.E_Quality_Max:
                    break;
                default:
                    return "";
            }
            return "";
        }
        /// <summary>
        /// Finds each child by name; SetData and the task rows rely on these fields being set.
        /// </summary>
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            ////BE_Generated_Button_AddListener_start
            ///IconSmall
            aIconSmall = Find("IconSmall").GetComponent<Image>();

            ///Item_Kuang
            aItem_Kuang = Find("Item_Kuang").GetComponent<Image>();

            ///Item_Num
            aItem_Num = Find("Item_Num").GetComponent<Text>();
            aItem_Receive = Find("Item_Receive").gameObject;
            ////BE_Generated_Button_AddListener_end
        }

        public HotFixTaskRewardItem(Transform transform) : base(transform)
        {
        }
    }
}
