/*
 * Pairs an integer id with a float time value.
 */
namespace HotFix
{
    public class HotFixDieTime
    {
        public int nId;
        public float fTime;
    }
}
