/*
 * Sub-scene manager kinds; it holds one member, E_Default, with value 0.
 */
namespace HotFix
{
    public enum SubSceneManagerType
    {
        E_Default,
    }
}
