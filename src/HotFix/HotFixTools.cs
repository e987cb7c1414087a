/*
 * Static helpers shared by the hot-fix code: protobuf serialization and sending over the TCP
 * socket, rebinding Unity button and toggle callbacks so only the given runtime callback remains,
 * and comparisons that order reward items by item sort level and skill quality.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Proto.HotFix;
using System.IO;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HotFix
{
    public static class HotFixTools
    {
        /// <summary>
        /// WriteTo serializes the message into the stream, and ToArray copies out every written
        /// byte.
        /// </summary>
        public static byte[] NetMessageToBytes(IMessage aMessage)
        {
            MemoryStream aStream = new MemoryStream();
            aStream.Position = 0;
            aMessage.WriteTo(aStream);
            return aStream.ToArray();
        }

        // 2018-7-10 button add listener
        public static void ButtonAddListener(this Button aButton, UnityEngine.Events.UnityAction CallFun)
        {
            // RemoveAllListeners drops earlier runtime listeners (not ones set in the inspector),
            // so repeated calls leave one code-added callback instead of stacking them.
            aButton.onClick.RemoveAllListeners();
            aButton.onClick.AddListener(CallFun);
        }

        /// <summary>
        /// Same replace-not-add behaviour as ButtonAddListener, but declared as an ordinary static
        /// method, not an extension.
        /// </summary>
        public static void ToggleAddlistener(Toggle aToggle, UnityEngine.Events.UnityAction<bool> CallFun)
        {
            aToggle.onValueChanged.RemoveAllListeners();
            aToggle.onValueChanged.AddListener(CallFun);
        }


        /// <summary>
        /// Serializes a SkillSetUse_C2S and sends the bytes under the message id nC2S.
        /// </summary>
        internal static void SentMSG(SkillSetUse_C2S msg, int nC2S)
        {
            byte[] bypes = HotFixTools.NetMessageToBytes(msg);
            NetEngine.TcpSocket.Instance.SendMessage(nC2S, bypes);
        }



        // 2018-7-19 common item sort
        public static int GetItemSNByCommonItemClass(CommonItemClass a)
        {
            // Types that carry their own item SN return a.sn; the other listed types map to one
            // fixed SN or to ConstDefine.jinbi, and any unlisted type gives 0.
            switch (a.type)
            {
                case T_ItemType.BossItemScrap: return 7020002;
                case T_ItemType.Gold: return ConstDefine.jinbi;
                case T_ItemType.ItemTypeCommon: return a.sn;
                case T_ItemType.Magic: return 7020001;
                case T_ItemType.Skill: return a.sn;
                case T_ItemType.EquipMent: return a.sn;
                case T_ItemType.GodSkill: return a.sn;
                case T_ItemType.RandomTower: return 7020005;
            }
            return 0;
        }

        /// <summary>
        /// Comparison for List.Sort. Non-skill items order ascending by ItemData.nSortLv, every
        /// non-skill item sorts before every skill, and skills order by descending quality.
        /// Example: a non-skill with nSortLv 3 against one with 5 returns -1, so it comes first; a
        /// skill of higher quality also returns -1 against a lower one.
        /// </summary>
        public static int SortCommonItem(CommonItemClass a, CommonItemClass b)
        {
            if (a.type != T_ItemType.Skill && b.type != T_ItemType.Skill)
            {
                ItemData aaSkillData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<ItemData>(T_DesignData.DesignData_ItemData, GetItemSNByCommonItemClass(a));
                ItemData bbSkillData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<ItemData>(T_DesignData.DesignData_ItemData, GetItemSNByCommonItemClass(b));


                if (aaSkillData.nSortLv > bbSkillData.nSortLv) return 1;
                else if (aaSkillData.nSortLv < bbSkillData.nSortLv) return -1;
                else return 0;
            }
            else if (a.type != T_ItemType.Skill && b.type == T_ItemType.Skill) return -1;
            else if (a.type == T_ItemType.Skill && b.type != T_ItemType.Skill) return 1;

            SkillData aSkillData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.DesignData_SkillData, a.sn);
            SkillData bSkillData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.DesignData_SkillData, b.sn);
            if (aSkillData.m_eQuality > bSkillData.m_eQuality) return -1;
            else if (aSkillData.m_eQuality < bSkillData.m_eQuality) return 1;
            else return 0;
        }

        /// <summary>
        /// Unwraps the item of each reward and defers to SortCommonItem.
        /// </summary>
        public static int SortRewardVO(RewardVO_Client aR, RewardVO_Client bR)
        {
            CommonItemClass a = aR.aCommonItemClass;
            CommonItemClass b = bR.aCommonItemClass;
            return SortCommonItem(a, b);
        }
    }
}
