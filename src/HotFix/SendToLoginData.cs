/*
 * Request bodies for the login web service; RequestLoginData serializes SendToLoginData to JSON,
 * so property names become the JSON keys.
 */
namespace HotFix
{
    public class SendToLoginData
    {
        public string appkey { get; set; }
        public string accessToken { get; set; }
        public string deviceType { get; set; }
    }

    public class SendToLoginData1
    {
        public string appkey { get; set; }
    }

    public class SendToLoginData2
    {
        public string appkey { get; set; }
        public int zoneGroupId { get; set; }
    }
}
