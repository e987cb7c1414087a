/*
 * Formats analytics events as one Debug.Log line each. A line holds a "[Statistics]" prefix, the
 * user from the last Login (empty before any), the event name and any key=value pairs.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>Game analytics: the events go to the log, as no analytics service is linked in.</summary>
public class StatisticsManager
{
    public static StatisticsManager Instance { get { return Singleton<StatisticsManager>.Instance; } }

    private string m_strUser;

    public void Login(string strUser)
    {
        m_strUser = strUser;
        Debug.Log("[Statistics] login " + strUser);
    }

    public void TrackEvent(string strEvent, Dictionary<string, object> mapData = null)
    {
        StringBuilder sb = new StringBuilder("[Statistics] ").Append(m_strUser).Append(' ').Append(strEvent);
        if (mapData != null)
        {
            // Values print through their ToString; null values print nothing.
            foreach (KeyValuePair<string, object> a in mapData) sb.Append(' ').Append(a.Key).Append('=').Append(a.Value);
        }
        Debug.Log(sb.ToString());
    }
}
