// Stand-in for JsonFx.Json's JsonWriter: the members the client calls, handing the work to Newtonsoft.Json.
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public class JsonWriter : IDisposable
    {
        private readonly JsonTextWriter writer;

        public JsonWriter(StringBuilder output)
        {
            writer = new JsonTextWriter(new StringWriter(output));
            Settings = new JsonWriterSettings();
        }

        public JsonWriterSettings Settings { get; private set; }

        /// <summary>
        /// Writes the value as JSON; each DateTime goes through Settings.DateTimeSerializer.
        /// </summary>
        public void Write(object value)
        {
            var serializer = new JsonSerializer();
            serializer.Converters.Add(new DateTimeConverter(this));
            serializer.Serialize(writer, value);
        }

        /// <summary>
        /// Writes a JSON string.
        /// </summary>
        public void Write(string value)
        {
            writer.WriteValue(value);
        }

        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public void Dispose()
        {
            writer.Close();
        }

        private class DateTimeConverter : JsonConverter<DateTime>
        {
            private readonly JsonWriter owner;

            public DateTimeConverter(JsonWriter owner)
            {
                this.owner = owner;
            }

            public override bool CanRead { get { return false; } }

            public override void WriteJson(Newtonsoft.Json.JsonWriter writer, DateTime value, JsonSerializer serializer)
            {
                // With Settings.DateTimeSerializer left unset, this throws a
                // NullReferenceException in this stub, unlike JsonFx, which then writes the
                // DateTime itself as an ISO 8601 string.
                owner.Settings.DateTimeSerializer(owner, value);
            }

            public override DateTime ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, DateTime existingValue, bool hasExistingValue, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }
    }
}
