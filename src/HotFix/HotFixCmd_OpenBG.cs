/*
 * Command with an on/off flag and a second flag, bchangeSave, that defaults to true, routed under
 * CmdType_OpenBG.
 */
namespace HotFix
{
    public class HotFixCmd_OpenBG : HotFixBaseCommandData
    {
        public override HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_OpenBG;
        }
        public bool bOpen;
        public bool bchangeSave = true;

    }

}
