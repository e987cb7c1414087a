/*
 * Command whose payload is a list of CommoneItemData, created empty so senders can append without
 * a null check, routed under CmdType_OpenCommoneReward.
 */
using System.Collections.Generic;
using Proto.HotFix;

namespace HotFix
{
    public class Cmd_OpenCommoneReward : HotFixBaseCommandData
    {
        public override HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_OpenCommoneReward;
        }
        public List<CommoneItemData> lt = new List<CommoneItemData>();
    }
}
