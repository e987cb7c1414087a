namespace HotFix
{
    /// <summary>
    /// 神龛界面ScrollView 的数据
    /// </summary>
    public class TempleData
    {
        /// <summary>
        /// The only value this type holds; it is 0 until assigned.
        /// </summary>
        public int nSN;
    }
}
