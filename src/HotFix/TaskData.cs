/*
 * Holds one task's SN, current progress count and state for HotFixTaskMainItem.ScrollCellContent.
 */
namespace HotFix
{
    public class TaskData
    {
        public int sn;
        public int m_nCurCount;
        public T_State eState;

    }
}
