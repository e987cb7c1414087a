/*
 * Shape of a reply holding a status code, message and zone group list.
 */
using System.Collections.Generic;

namespace HotFix
{
    public class RecivezoneGroup
    {
        public int code { get; set; }
        public List<SubRecivezoneGroup> data { get; set; }
        public string message { get; set; }
    }
}
