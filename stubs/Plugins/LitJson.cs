// Stand-in for the LitJson library: JsonMapper and JsonReader handing on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace LitJson
{
    public class JsonReader
    {
        internal readonly string json;
        public JsonReader(string json) { this.json = json; }
    }

    public static class JsonMapper
    {
        public static T ToObject<T>(string json) => JsonConvert.DeserializeObject<T>(json);
        public static T ToObject<T>(JsonReader reader) => ToObject<T>(reader.json);
    }
}
