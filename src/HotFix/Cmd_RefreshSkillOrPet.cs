/*
 * Field-less command that reports CmdType_RefreshSkillOrPet, so dispatch reaches only that type's
 * listeners.
 */
namespace HotFix
{
    public class Cmd_RefreshSkillOrPet : HotFixBaseCommandData
    {
        public override HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_RefreshSkillOrPet;
        }
    }
}
