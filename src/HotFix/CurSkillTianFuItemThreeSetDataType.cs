/*
 * Four-valued selector whose members, Zero to Three, take the values 0 to 3 by order.
 */
using Proto.HotFix;
using UnityEngine;
namespace HotFix
{
    public enum CurSkillTianFuItemThreeSetDataType
    {
        Zero,
        One,
        Two,
        Three
    }

}
