/*
 * Turns JSON text into plain .NET values by letting LitJson parse it and then walking the
 * resulting JsonData tree recursively, arrays becoming lists and objects becoming dictionaries
 * keyed by name.
 */
using System.Collections.Generic;
using LitJson;

namespace TJMiniJSON
{
    public static class Json
    {
        /// <summary>
        /// JSON text into List&lt;object&gt;, Dictionary&lt;string, object&gt;, string, number, bool or
        /// null; LitJson does the parsing. Null when the text is not JSON.
        /// </summary>
        public static object Deserialize(string json)
        {
            try
            {
                return ToObject(JsonMapper.ToObject(json));
            }
            catch (JsonException)
            {
                return null;
            }
        }

        private static object ToObject(JsonData data)
        {
            // Covers null entries met while walking the tree.
            if (data == null)
                return null;
            if (data.IsArray)
            {
                var list = new List<object>();
                for (int i = 0; i < data.Count; i++)
                    list.Add(ToObject(data[i]));
                return list;
            }
            if (data.IsObject)
            {
                var dictionary = new Dictionary<string, object>();
                foreach (string key in data.Keys)
                    dictionary[key] = ToObject(data[key]);
                return dictionary;
            }
            if (data.IsString)
                return (string)data;
            // Integers come back as int or long and decimals as double, as LitJson typed them; int
            // is tested first.
            if (data.IsInt)
                return (int)data;
            if (data.IsLong)
                return (long)data;
            if (data.IsDouble)
                return (double)data;
            // Whatever remains is read as a boolean.
            return (bool)data;
        }
    }
}
