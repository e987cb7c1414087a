/*
 * Field-less command whose type, CmdType_StartGame, is its entire message to listeners.
 */
namespace HotFix
{
    public class Cmd_StartGame : HotFixBaseCommandData
    {
        public override HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_StartGame;
        }
    }
}
