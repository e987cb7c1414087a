/*
 * Command with an integer defaulting to 0, dispatched to listeners registered under
 * CmdType_DebugLog.
 */
namespace HotFix
{
    public class Test_1 : HotFixBaseCommandData
    {
        public override HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_DebugLog;
        }
        public int test_1 = 0;
    }

}
