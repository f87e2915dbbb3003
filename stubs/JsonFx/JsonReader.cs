// Stand-in for JsonFx.Json's JsonReader: the members the client calls, handing the work to Newtonsoft.Json.
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System.Reflection;

namespace JsonFx.Json
{
    public class JsonReader
    {
        private static readonly JsonSerializer serializer =
            JsonSerializer.Create(new JsonSerializerSettings { Converters = { new PlainValueConverter() }, ContractResolver = new PrivateSetterResolver() });

        private readonly Stream input;

        public JsonReader(Stream input)
        {
            this.input = input;
        }

        public object Deserialize(Type type)
        {
            return Read(new StreamReader(input), type);
        }

        public T Deserialize<T>()
        {
            return (T)Deserialize(typeof(T));
        }

        public static T Deserialize<T>(string value)
        {
            return (T)Read(new StringReader(value), typeof(T));
        }

        private static object Read(TextReader text, Type type)
        {
            using (var reader = new JsonTextReader(text))
            {
                return serializer.Deserialize(reader, type);
            }
        }

        /// <summary>
        /// Properties with a non-public setter (such as Money's) are filled too.
        /// </summary>
        private class PrivateSetterResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                var info = member as PropertyInfo;
                if (!property.Writable && info != null && info.GetSetMethod(true) != null)
                {
                    property.Writable = true;
                }
                return property;
            }
        }

        /// <summary>
        /// Values declared as object: whole numbers as int, arrays of them as int[], objects as dictionaries.
        /// </summary>
        private class PlainValueConverter : JsonConverter
        {
            public override bool CanWrite { get { return false; } }

            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(object);
            }

            public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                return Plain(JToken.ReadFrom(reader));
            }

            public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }

            private static object Plain(JToken token)
            {
                switch (token.Type)
                {
                    case JTokenType.Integer:
                        long number = (long)token;
                        return number >= int.MinValue && number <= int.MaxValue ? (object)(int)number : number;
                    case JTokenType.Array:
                        var items = token.Select(Plain).ToArray();
                        return items.Length > 0 && items.All(item => item is int) ? items.Cast<int>().ToArray() : (object)items;
                    case JTokenType.Object:
                        return ((JObject)token).Properties().ToDictionary(property => property.Name, property => Plain(property.Value));
                    default:
                        return ((JValue)token).Value;
                }
            }
        }
    }
}
