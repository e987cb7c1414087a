/*
 * Field-less command routed by its type, CmdType_RefreshWorldExp, with no payload for listeners to
 * read.
 */
namespace HotFix
{
    public class Cmd_RefreshWorldExp : HotFixBaseCommandData
    {
        public override HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_RefreshWorldExp;
        }

    }
}
