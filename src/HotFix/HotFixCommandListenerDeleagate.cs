/*
 * Callback signature for listeners that receive an engine command data object.
 */
namespace HotFix
{
    public delegate void HotFixCommandListenerDeleagate(HotFixIEngineCommandData cmd);
}
