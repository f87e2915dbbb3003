// Stand-in for JsonFx.Json's writer settings: the member the client sets.
using System;

namespace JsonFx.Json
{
    public class JsonWriterSettings
    {
        public Action<JsonWriter, DateTime> DateTimeSerializer { get; set; }
    }
}
