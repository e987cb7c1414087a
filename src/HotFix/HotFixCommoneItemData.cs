/*
 * Declares an empty UI class deriving from HotFixUIBase.
 */
using UnityEngine.UI;
using UnityEngine;

namespace HotFix
{
    public class HotFixCommoneItemData : HotFixUIBase
    {
    }
}
