/*
 * Command with uniqueID and nRe fields, reported as CmdType_RequestDriftingBottle for listener
 * lookup.
 */
namespace HotFix
{
    public class Cmd_RequestDriftingBottleRewardTest : HotFixBaseCommandData
    {
        public override HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_RequestDriftingBottle;
        }

        public int uniqueID;
        public int nRe;
    }
}
