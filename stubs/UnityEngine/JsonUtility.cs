// Stand-in for UnityEngine's JsonUtility, handed on to System.Text.Json with public fields
// included; keys that match no field are skipped and missing ones keep the field initializers.
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions compact = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, compact);
        }

    }
}
