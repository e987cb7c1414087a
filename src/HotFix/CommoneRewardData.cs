/*
 * Holds one reward entry: an item SN, a related SN and a count.
 */
using UnityEngine.UI;
using UnityEngine;

namespace HotFix
{
    public class CommoneItemData
    {
        public int nSN;
        public int nRelationSN;
        public int nNum;
    }
}
