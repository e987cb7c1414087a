/*
 * Base class for the commands; HotFixCommandManager looks up listeners by the type this virtual
 * getter returns, which is CmdType_Unknow unless overridden.
 */
namespace HotFix
{
    public class HotFixBaseCommandData : HotFixIEngineCommandData
    {
        public virtual HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_Unknow;
        }
    }
}
