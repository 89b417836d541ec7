using Newtonsoft.Json;

namespace Calnotia.Common.Helpers
{
    /// <summary>
    /// Reads and writes objects as JSON text, with the property names their attributes give.
    /// </summary>
    public static class JsonHelper
    {
        public static T ReadString<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string WriteString(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
