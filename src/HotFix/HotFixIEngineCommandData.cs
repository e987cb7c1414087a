/*
 * Command data objects report their HotFixCommandType so listeners can dispatch on it.
 */
namespace HotFix
{
    /// <summary>
    /// 引擎层命令数据对象接口
    /// </summary>
    public interface HotFixIEngineCommandData
    {        
        HotFixCommandType VGetCommandType();
    }
}
