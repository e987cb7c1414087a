/*
 * Command data holding a uniqueID, reported as CmdType_DriftingBottle so listeners registered for
 * that type receive it.
 */
namespace HotFix
{
    public class Cmd_GetDriftingBottleRewardTest : HotFixBaseCommandData
    {
        public override HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_DriftingBottle;
        }

        public int uniqueID;
    }
}
