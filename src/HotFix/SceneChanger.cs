/*
 * Command carrying one SN value, routed to listeners registered for CmdType_ChangerSelectHero.
 */
using UnityEngine.UI;

namespace HotFix
{
    public class Cmd_ChangerSelectHero : HotFixBaseCommandData
    {
        public override HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_ChangerSelectHero;
        }
        public int nSN;
    }
}
