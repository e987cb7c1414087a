/*
 * One zone group entry: its id, display name and status.
 */
namespace HotFix
{
    public class SubRecivezoneGroup
    {
        public int zoneGroupId { get; set; }
        public string zoneName { get; set; }
        public int status { get; set; }
    }
}
