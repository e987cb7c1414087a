/*
 * Command carrying a list of item SNs, created empty so callers can add to it directly, routed
 * under CmdType_UpdateItem.
 */
using System.Collections.Generic;

namespace HotFix
{
    public class HotFixCmd_UpdateItem : HotFixBaseCommandData
    {
        public override HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_UpdateItem;
        }
        public List<int> ltItemSN = new List<int>();
    }
}
