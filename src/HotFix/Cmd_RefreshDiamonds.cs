/*
 * Field-less command whose only content is its type, CmdType_RefreshDiamonds, so receiving it is
 * the whole message.
 */
namespace HotFix
{
    public class Cmd_RefreshDiamonds : HotFixBaseCommandData
    {
        public override HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_RefreshDiamonds;
        }

    }
}
