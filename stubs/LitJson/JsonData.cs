// Stand-in for LitJson (JsonMapper, JsonData): the JSON text the login code reads and writes, handed on to System.Text.Json.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace LitJson
{
    public static class JsonMapper
    {
        static readonly JsonSerializerOptions s_aOptions = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object aObj)
        {
            return JsonSerializer.Serialize(aObj, aObj.GetType(), s_aOptions);
        }

        public static JsonData ToObject(string strJson)
        {
            return new JsonData(JsonNode.Parse(strJson));
        }
    }

    /// <summary>
    /// A JSON value: object (by key), array (by index) or a plain value.
    /// </summary>
    public class JsonData
    {
        private readonly JsonNode m_aNode;

        public JsonData(JsonNode aNode)
        {
            m_aNode = aNode;
        }

        public JsonData this[string strKey]
        {
            get { return new JsonData(m_aNode.AsObject()[strKey]); }
        }

        public JsonData this[int nIndex]
        {
            get { return new JsonData(m_aNode.AsArray()[nIndex]); }
        }

        public int Count
        {
            get { return m_aNode.AsArray().Count; }
        }

        public static explicit operator int(JsonData aData)
        {
            return aData.m_aNode.GetValue<int>();
        }

        // A string gives its text; anything else gives its JSON.
        public override string ToString()
        {
            if (m_aNode == null)
            {
                return "";
            }
            if (m_aNode is JsonValue && m_aNode.GetValueKind() == JsonValueKind.String)
            {
                return m_aNode.GetValue<string>();
            }
            return m_aNode.ToJsonString();
        }
    }
}
