/*
 * Stand-in for JsonTool, a small JSON library that no package registry serves. It is written over
 * Newtonsoft.Json.Linq: a JsonObject enumerates its members in document order; a member's Value is
 * a JsonObject or JsonArray for containers, else the raw scalar (strings unquoted, integers as
 * long, other numbers as double, booleans as bool, null as null). EnumJsonValueKind carries every
 * spelling the programs use, as aliases of six kinds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JsonTool
{
    public enum EnumJsonValueKind
    {
        Null, Object, Array, String, Number, Boolean,
        JsonNull = Null, JsonObject = Object, JsonArray = Array, JsonString = String, JsonNumber = Number, JsonBoolean = Boolean,
        IsNull = Null, IsJsonObject = Object, IsJsonArray = Array, IsString = String, IsInt = Number, IsBoolean = Boolean,
        Integer = Number, True = Boolean, False = Null
    }

    public static class JsonHelper
    {
        public static EnumJsonValueKind GetValueKind(object value)
        {
            if (value is JsonObject) return EnumJsonValueKind.Object;
            if (value is JsonArray) return EnumJsonValueKind.Array;
            if (value is string) return EnumJsonValueKind.String;
            if (value is bool) return EnumJsonValueKind.Boolean;
            if (value is long || value is double) return EnumJsonValueKind.Number;
            return EnumJsonValueKind.Null;
        }

        /// <summary>The JsonObject, JsonArray or raw scalar that stands for a token.</summary>
        internal static object Wrap(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object: return new JsonObject((JObject)token);
                case JTokenType.Array: return new JsonArray((JArray)token);
                case JTokenType.Integer: return ((JValue)token).Value is long number ? number : double.Parse(token.ToString(), CultureInfo.InvariantCulture);
                case JTokenType.Float: return token.Value<double>();
                case JTokenType.Boolean: return token.Value<bool>();
                case JTokenType.Null:
                case JTokenType.Undefined: return null;
                default: return token.ToString();
            }
        }
    }

    public class JsonObjectMember
    {
        public JsonObjectMember(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public object Value { get; }
        public EnumJsonValueKind ValueKind => JsonHelper.GetValueKind(Value);
    }

    public class JsonObject : IEnumerable<JsonObjectMember>, IDisposable
    {
        private JObject source;

        /// <summary>Parses JSON text whose root is an object; bad text throws.</summary>
        public JsonObject(string json)
            : this(JsonConvert.DeserializeObject<JObject>(json, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }) ?? throw new FormatException("no JSON object")) { }

        internal JsonObject(JObject source)
        {
            this.source = source;
        }

        public IEnumerator<JsonObjectMember> GetEnumerator()
        {
            foreach (JProperty property in source.Properties())
                yield return new JsonObjectMember(property.Name, JsonHelper.Wrap(property.Value));
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void Dispose()
        {
            source = new JObject();
        }
    }

    public class JsonArray
    {
        private readonly JArray source;

        internal JsonArray(JArray source)
        {
            this.source = source;
        }

        public int Count => source.Count;

        public object this[int index] => JsonHelper.Wrap(source[index]);
    }
}
