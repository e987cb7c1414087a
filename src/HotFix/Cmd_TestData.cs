/*
 * Command with an int, a float and a string payload, dispatched to listeners registered under
 * CmdType_Test.
 */
namespace HotFix
{
    public class Cmd_TestData : HotFixBaseCommandData
    {
        public override HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_Test;
        }
        public int n;
        public float f;
        public string ss;

    }
}
