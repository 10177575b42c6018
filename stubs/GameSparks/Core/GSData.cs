// Stand-in for the GameSparks SDK (GameSparks.Core): JSON data objects, typed enumerations and the HMAC function.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameSparks.Core
{
    public class GSData
    {
        protected Dictionary<string, object> data;

        public GSData() { data = new Dictionary<string, object>(); }
        public GSData(IDictionary<string, object> values) { data = new Dictionary<string, object>(values); }
        public GSData(GSData other) : this(other.data) { }

        public IDictionary<string, object> BaseData { get { return data; } }
        public string JSON { get { return ToJToken(this).ToString(Formatting.None); } }
        public override string ToString() { return JSON; }

        public bool ContainsKey(string name) { return data.ContainsKey(name); }
        object Get(string name) { object v; return data.TryGetValue(name, out v) ? v : null; }

        public string GetString(string name) { return Get(name) as string; }
        public GSData GetGSData(string name) { return Get(name) as GSData; }
        public long? GetNumber(string name) { return GetLong(name); }
        public long? GetLong(string name) { var v = Get(name); return IsNumber(v) ? Convert.ToInt64(v, CultureInfo.InvariantCulture) : (long?)null; }
        public int? GetInt(string name) { var v = Get(name); return IsNumber(v) ? Convert.ToInt32(v, CultureInfo.InvariantCulture) : (int?)null; }
        public bool? GetBoolean(string name) { return Get(name) as bool?; }
        public List<GSData> GetGSDataList(string name)
        {
            var list = Get(name) as IList;
            if (list == null) return null;
            var result = new List<GSData>();
            foreach (var item in list) if (item is GSData) result.Add((GSData)item);
            return result;
        }
        public List<GSData> GetObjectList(string name) { return GetGSDataList(name); }

        static bool IsNumber(object v) { return v is long || v is int || v is double || v is float || v is decimal; }

        internal static GSData FromJSON(string json)
        {
            using (var reader = new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.None })
                return (GSData)FromJToken(JToken.ReadFrom(reader));
        }

        internal static object FromJToken(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var d = new GSObject();
                    foreach (var p in (JObject)token) d.data[p.Key] = FromJToken(p.Value);
                    return d;
                case JTokenType.Array:
                    var list = new List<object>();
                    foreach (var item in (JArray)token) list.Add(FromJToken(item));
                    return list;
                case JTokenType.Integer: return token.Value<long>();
                case JTokenType.Float: return token.Value<double>();
                case JTokenType.Boolean: return token.Value<bool>();
                case JTokenType.Null: case JTokenType.Undefined: return null;
                default: return token.ToString();
            }
        }

        internal static JToken ToJToken(object value)
        {
            if (value is GSData)
            {
                var o = new JObject();
                foreach (var p in ((GSData)value).data) o[p.Key] = ToJToken(p.Value);
                return o;
            }
            if (value is IList)
            {
                var a = new JArray();
                foreach (var item in (IList)value) a.Add(ToJToken(item));
                return a;
            }
            return value == null ? JValue.CreateNull() : new JValue(value);
        }
    }

    public class GSObject : GSData
    {
        public GSObject() { }
        public GSObject(string type) { data["@class"] = type; }
        public string Type { get { return GetString("@class"); } }
    }

    public class GSRequestData : GSData
    {
        public GSRequestData() { }
        public GSRequestData(string json) : base(FromJSON(json)) { }
        public GSRequestData(GSData other) : base(other) { }

        public GSRequestData AddString(string name, string value) { data[name] = value; return this; }
        public GSRequestData AddNumber(string name, long value) { data[name] = value; return this; }
        public GSRequestData AddBoolean(string name, bool value) { data[name] = value; return this; }
        public GSRequestData AddObject(string name, GSData value) { data[name] = value; return this; }
        public GSRequestData AddStringList(string name, List<string> value) { data[name] = value == null ? null : new List<object>(value); return this; }
        public GSRequestData AddJSONStringAsObject(string name, string json)
        {
            using (var reader = new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.None })
                data[name] = FromJToken(JToken.ReadFrom(reader));
            return this;
        }
    }

    public class GSEnumerable<T> : IEnumerable<T>
    {
        readonly List<GSData> items;
        readonly Func<GSData, T> create;
        public GSEnumerable(IList<GSData> items, Func<GSData, T> create)
        {
            this.items = items == null ? new List<GSData>() : new List<GSData>(items);
            this.create = create;
        }
        public IEnumerator<T> GetEnumerator() { foreach (var d in items) yield return create(d); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public static class GameSparksUtil
    {
        public static string MakeHmac(string stringToHmac, string secret)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret ?? "")))
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(stringToHmac)));
        }
    }
}
