// Plain stand-in for the MiniJSON reader: Json.Deserialize hands the parsing to Newtonsoft.Json and
// returns plain objects (Dictionary<string, object>, List<object>, string, long, double, bool, null).
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
    public static class Json
    {
        /// <summary>The value the JSON text holds, or null when the text is null or not JSON.</summary>
        public static object Deserialize(string json)
        {
            if (null == json)
            {
                return null;
            }
            try
            {
                using (JsonTextReader reader = new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.None })
                {
                    return ToPlain(JToken.ReadFrom(reader));
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        private static object ToPlain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JProperty property in ((JObject)token).Properties())
                    {
                        dict[property.Name] = ToPlain(property.Value);
                    }
                    return dict;
                case JTokenType.Array:
                    List<object> list = new List<object>();
                    foreach (JToken item in (JArray)token)
                    {
                        list.Add(ToPlain(item));
                    }
                    return list;
                case JTokenType.Integer:
                    object number = ((JValue)token).Value;
                    // An integer too large for long becomes a double here, whereas MiniJSON's own
                    // reader parses integers with Int64.TryParse and gives 0 for such a number.
                    return number is System.Numerics.BigInteger ? (object)(double)(System.Numerics.BigInteger)number : System.Convert.ToInt64(number);
                case JTokenType.Float:
                    return System.Convert.ToDouble(((JValue)token).Value);
                case JTokenType.String:
                    return (string)token;
                case JTokenType.Boolean:
                    return (bool)token;
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    return token.ToString();
            }
        }
    }
}
