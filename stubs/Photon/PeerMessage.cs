// Stand-in for the Photon client library (ExitGames.Client.Photon): the wire format shared by the
// peer and the stand-in game server.
using System;
using System.Collections.Generic;
using System.IO;

namespace ExitGames.Client.Photon
{
    /// <summary>
    /// One message on the socket: a 4-byte length, then kind, code, return code, debug message and
    /// the parameter dictionary. Values are tagged: null, byte, short, int, long, bool, string,
    /// registered custom types (through their RegisterType delegates) and arrays of these; enums go
    /// as their underlying type.
    /// </summary>
    public class PeerMessage
    {
        public const byte Request = 1;
        public const byte Response = 2;
        public const byte Event = 3;
        public const byte EncryptionRequest = 4;
        public const byte EncryptionResponse = 5;

        private const byte NullTag = 0, ByteTag = 1, ShortTag = 2, IntTag = 3, LongTag = 4, BoolTag = 5,
            StringTag = 6, CustomTag = 7, ArrayTag = 8;

        private static readonly Dictionary<Type, byte> customCodes = new Dictionary<Type, byte>();
        private static readonly Dictionary<byte, Type> customTypes = new Dictionary<byte, Type>();
        private static readonly Dictionary<byte, Func<object, byte[]>> serializers = new Dictionary<byte, Func<object, byte[]>>();
        private static readonly Dictionary<byte, Func<byte[], object>> deserializers = new Dictionary<byte, Func<byte[], object>>();

        public byte Kind { get; set; }

        public byte Code { get; set; }

        public short ReturnCode { get; set; }

        public string DebugMessage { get; set; }

        public Dictionary<byte, object> Parameters { get; set; }

        /// <summary>
        /// Registers a custom type; false when the type or the code is already taken.
        /// </summary>
        public static bool Register(Type type, byte code, Func<object, byte[]> serialize, Func<byte[], object> deserialize)
        {
            lock (customTypes)
            {
                if (customCodes.ContainsKey(type) || customTypes.ContainsKey(code))
                {
                    return false;
                }
                customCodes[type] = code;
                customTypes[code] = type;
                serializers[code] = serialize;
                deserializers[code] = deserialize;
                return true;
            }
        }

        /// <summary>
        /// Encodes the message and writes it as one frame.
        /// </summary>
        public void Write(Stream stream)
        {
            var body = new MemoryStream();
            var writer = new BinaryWriter(body);
            writer.Write(0);
            writer.Write(Kind);
            writer.Write(Code);
            writer.Write(ReturnCode);
            WriteValue(writer, DebugMessage);
            var parameters = Parameters ?? new Dictionary<byte, object>();
            writer.Write((short)parameters.Count);
            foreach (var parameter in parameters)
            {
                writer.Write(parameter.Key);
                WriteValue(writer, parameter.Value);
            }
            writer.Seek(0, SeekOrigin.Begin);
            writer.Write((int)body.Length - 4);
            lock (stream)
            {
                stream.Write(body.GetBuffer(), 0, (int)body.Length);
            }
        }

        /// <summary>
        /// Reads one frame; null when the stream has ended.
        /// </summary>
        public static PeerMessage Read(Stream stream)
        {
            var head = new byte[4];
            if (stream.ReadAtLeast(head, 4, false) < 4)
            {
                return null;
            }
            var frame = new byte[BitConverter.ToInt32(head, 0)];
            stream.ReadExactly(frame);
            var reader = new BinaryReader(new MemoryStream(frame));
            var message = new PeerMessage
            {
                Kind = reader.ReadByte(),
                Code = reader.ReadByte(),
                ReturnCode = reader.ReadInt16(),
                DebugMessage = (string)ReadValue(reader),
                Parameters = new Dictionary<byte, object>()
            };
            int count = reader.ReadInt16();
            for (int i = 0; i < count; i++)
            {
                byte key = reader.ReadByte();
                message.Parameters[key] = ReadValue(reader);
            }
            return message;
        }

        private static void WriteValue(BinaryWriter writer, object value)
        {
            if (value == null)
            {
                writer.Write(NullTag);
                return;
            }
            var type = value.GetType();
            if (type.IsArray)
            {
                var array = (Array)value;
                writer.Write(ArrayTag);
                WriteType(writer, type.GetElementType());
                writer.Write(array.Length);
                foreach (var item in array)
                {
                    WriteValue(writer, item);
                }
                return;
            }
            if (type.IsEnum)
            {
                value = Convert.ChangeType(value, Enum.GetUnderlyingType(type));
            }
            byte tag = WriteType(writer, value.GetType());
            switch (tag)
            {
                case ByteTag: writer.Write((byte)value); break;
                case ShortTag: writer.Write((short)value); break;
                case IntTag: writer.Write((int)value); break;
                case LongTag: writer.Write((long)value); break;
                case BoolTag: writer.Write((bool)value); break;
                case StringTag: writer.Write((string)value); break;
                default:
                    byte code = CustomCode(value.GetType());
                    Func<object, byte[]> serialize;
                    lock (customTypes)
                    {
                        serialize = serializers[code];
                    }
                    byte[] bytes = serialize(value);
                    writer.Write(bytes == null ? -1 : bytes.Length);
                    if (bytes != null)
                    {
                        writer.Write(bytes);
                    }
                    break;
            }
        }

        /// <summary>
        /// Writes the tag of a non-array type (and a custom type's code) and returns the tag.
        /// </summary>
        private static byte WriteType(BinaryWriter writer, Type type)
        {
            if (type.IsEnum)
            {
                type = Enum.GetUnderlyingType(type);
            }
            // Every type not listed here falls to CustomTag, including float, double, object and
            // dictionaries, and can only be sent once registered; otherwise CustomCode throws, so
            // an object[] parameter also fails. The Photon protocol carries floats, doubles,
            // object arrays, hashtables and dictionaries without any registration.
            byte tag = type == typeof(byte) ? ByteTag
                : type == typeof(short) ? ShortTag
                : type == typeof(int) ? IntTag
                : type == typeof(long) ? LongTag
                : type == typeof(bool) ? BoolTag
                : type == typeof(string) ? StringTag
                : CustomTag;
            writer.Write(tag);
            if (tag == CustomTag)
            {
                writer.Write(CustomCode(type));
            }
            return tag;
        }

        private static byte CustomCode(Type type)
        {
            lock (customTypes)
            {
                for (var t = type; t != null; t = t.BaseType)
                {
                    byte code;
                    if (customCodes.TryGetValue(t, out code))
                    {
                        return code;
                    }
                }
            }
            throw new NotSupportedException("Type " + type + " can not be sent: it is not registered.");
        }

        private static Type ReadType(BinaryReader reader, byte tag)
        {
            switch (tag)
            {
                case ByteTag: return typeof(byte);
                case ShortTag: return typeof(short);
                case IntTag: return typeof(int);
                case LongTag: return typeof(long);
                case BoolTag: return typeof(bool);
                case StringTag: return typeof(string);
                default:
                    lock (customTypes)
                    {
                        return customTypes[reader.ReadByte()];
                    }
            }
        }

        private static object ReadValue(BinaryReader reader)
        {
            byte tag = reader.ReadByte();
            switch (tag)
            {
                case NullTag: return null;
                case ByteTag: return reader.ReadByte();
                case ShortTag: return reader.ReadInt16();
                case IntTag: return reader.ReadInt32();
                case LongTag: return reader.ReadInt64();
                case BoolTag: return reader.ReadBoolean();
                case StringTag: return reader.ReadString();
                case ArrayTag:
                    var elementType = ReadType(reader, reader.ReadByte());
                    var array = Array.CreateInstance(elementType, reader.ReadInt32());
                    for (int i = 0; i < array.Length; i++)
                    {
                        array.SetValue(ReadValue(reader), i);
                    }
                    return array;
                default:
                    byte code = reader.ReadByte();
                    int length = reader.ReadInt32();
                    byte[] bytes = length < 0 ? null : reader.ReadBytes(length);
                    Func<byte[], object> deserialize;
                    lock (customTypes)
                    {
                        deserialize = deserializers[code];
                    }
                    return deserialize(bytes);
            }
        }
    }
}
