// Stand-in for UnityEngine's JsonUtility, handed on to System.Text.Json with public fields
// included; keys that match no field are skipped and missing ones keep the field initializers.
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions compact = new JsonSerializerOptions { IncludeFields = true };
        private static readonly JsonSerializerOptions pretty = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, compact);
        }

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            return JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : compact);
        }
    }
}
