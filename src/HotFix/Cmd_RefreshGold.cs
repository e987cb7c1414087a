/*
 * Field-less command routed to CmdType_RefreshGold listeners; receiving it is the whole message.
 */
namespace HotFix
{
    public class Cmd_RefreshGold : HotFixBaseCommandData
    {
        public override HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_RefreshGold;
        }

    }
}
