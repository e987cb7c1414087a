/*
 * Plain data holder: a serial number, two integer fields and two flags that default to false.
 */
namespace HotFix
{
    public class ChuangGuanLvData
    {
        public int nSN = 0; //sn

        public int nFirstlv;

        public bool bMaxCeng = false;//是否最高层

        public bool bReceive = false;//奖励是否已经领取

        public int nSecondlv;

    }
}
