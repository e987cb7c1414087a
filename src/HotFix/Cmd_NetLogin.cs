/*
 * Command data carrying an integer state, defaulting to 0, routed to CmdType_NetLogin listeners.
 */
namespace HotFix
{
    public class Cmd_NetLogin : HotFixBaseCommandData
    {
        public override HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_NetLogin;
        }
        public int nState = 0;
    }
}
