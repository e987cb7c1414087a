// A reward as the client shows it: the item a reward message names, with its flags.
public class RewardVO_Client
{
    public CommonItemClass aCommonItemClass;
    public bool is_high;
    public bool is_New;

    public int sn { get { return aCommonItemClass.sn; } }
    public int num { get { return (int)aCommonItemClass.num; } }
    public T_ItemType type { get { return aCommonItemClass.type; } }
}
