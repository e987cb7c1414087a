/*
 * Command carrying a single on/off flag, dispatched only to listeners registered for
 * CmdType_OpenSound.
 */
namespace HotFix
{
    public class HotFixCmd_OpenSound : HotFixBaseCommandData
    {
        public override HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_OpenSound;
        }
        public bool bOpen;
    }
}
