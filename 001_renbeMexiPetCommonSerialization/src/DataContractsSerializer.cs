/*
 * Converts objects to byte arrays and back through one shared DataSerializer, using a fresh
 * in-memory stream per call, and returns null for null input.
 */
using System;
using System.IO;

namespace renbeMex.iPet.Common.Serialization
{
    public static class DataContractsSerializer
    {
        private static readonly DataSerializer serializer = new DataSerializer();

        public static byte[] SerializeDataContract<T>(Object instance)
        {
            if (instance == null)
            {
                return null;
            }

            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, instance);
                // ToArray copies the written bytes before the using block disposes the stream.
                return stream.ToArray();
            }
        }

        public static Object DeserializeDataContract<T>(Byte[] bytes) where T : class
        {
            if (bytes == null)
            {
                return null;
            }

            using (var stream = new MemoryStream(bytes))
            {
                // A non-null result of another type makes this cast throw InvalidCastException.
                return (T)serializer.Deserialize(stream, null, typeof(T));
            }
        }
    }
}
