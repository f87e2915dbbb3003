/*
 * Hand-coded protobuf-net serialization for the AbstractTypeDTO family, split into a Write/Read
 * pair per concrete type and resolved by overload on the static parameter type. Writing an
 * AbstractTypeDTO picks the first matching subtype, wraps its fields in a length-delimited
 * sub-item under a field number from 100 to 107, and hands the same ProtoWriter to that subtype's
 * Write. Reading mirrors this: the field number chooses the subtype, the sub-item is opened, the
 * subtype's Read builds or fills the instance, and the result replaces the object so far.
 * GenericTypeDTO<DateTime> adds one more layer, with DateTimeDTO nested under its own field 100.
 * Each writer follows the same rule: StartSubItem and EndSubItem must pair up around exactly one
 * nested Write or Read.
 */
#pragma warning disable 1591

namespace renbeMex.iPet.Common
{
    using System;
    using ProtoBuf;
    using ProtoBuf.Meta;

    public sealed partial class DataSerializer : TypeModel
    {

        /// <summary>
        /// Emits exactly one subtype sub-item for a recognised runtime type and nothing else, so
        /// the AbstractTypeDTO layer has no fields of its own on the wire.
        /// </summary>
        private static void Write(renbeMex.iPet.Common.DataContracts.AbstractTypeDTO obj, ProtoWriter dest)
        {
            // The `as` chain checks byte, short, int, long, string, bool, DateTime and then
            // PointDTO, mapping them to fields 100 through 107. Those numbers are the contract
            // Read switches on, so changing one side means changing the other.
            renbeMex.iPet.Common.DataContracts.GenericTypeDTO<byte> byteValue = obj as renbeMex.iPet.Common.DataContracts.GenericTypeDTO<byte>;
            if (byteValue != null)
            {
                // WireType.String marks a length-delimited field. StartSubItem returns a token
                // that EndSubItem needs in order to fill in the length once the nested Write has
                // finished.
                ProtoWriter.WriteFieldHeader(100, WireType.String, dest);
                var token = ProtoWriter.StartSubItem(null, dest);
                // Overload resolution uses the static type of byteValue, so this calls the
                // GenericTypeDTO<byte> writer and not this method again.
                Write(byteValue, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            else
            {
                renbeMex.iPet.Common.DataContracts.GenericTypeDTO<short> shortValue = obj as renbeMex.iPet.Common.DataContracts.GenericTypeDTO<short>;
                if (shortValue != null)
                {
                    ProtoWriter.WriteFieldHeader(101, WireType.String, dest);
                    var token = ProtoWriter.StartSubItem(null, dest);
                    Write(shortValue, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
                else
                {
                    renbeMex.iPet.Common.DataContracts.GenericTypeDTO<int> intValue = obj as renbeMex.iPet.Common.DataContracts.GenericTypeDTO<int>;
                    if (intValue != null)
                    {
                        ProtoWriter.WriteFieldHeader(102, WireType.String, dest);
                        var token = ProtoWriter.StartSubItem(null, dest);
                        Write(intValue, dest);
                        ProtoWriter.EndSubItem(token, dest);
                    }
                    else
                    {
                        renbeMex.iPet.Common.DataContracts.GenericTypeDTO<long> longValue = obj as renbeMex.iPet.Common.DataContracts.GenericTypeDTO<long>;
                        if (longValue != null)
                        {
                            ProtoWriter.WriteFieldHeader(103, WireType.String, dest);
                            var token = ProtoWriter.StartSubItem(null, dest);
                            Write(longValue, dest);
                            ProtoWriter.EndSubItem(token, dest);
                        }
                        else
                        {
                            renbeMex.iPet.Common.DataContracts.GenericTypeDTO<string> stringValue = obj as renbeMex.iPet.Common.DataContracts.GenericTypeDTO<string>;
                            if (stringValue != null)
                            {
                                ProtoWriter.WriteFieldHeader(104, WireType.String, dest);
                                var token = ProtoWriter.StartSubItem(null, dest);
                                Write(stringValue, dest);
                                ProtoWriter.EndSubItem(token, dest);
                            }
                            else
                            {
                                renbeMex.iPet.Common.DataContracts.GenericTypeDTO<bool> boolValue = obj as renbeMex.iPet.Common.DataContracts.GenericTypeDTO<bool>;
                                if (boolValue != null)
                                {
                                    ProtoWriter.WriteFieldHeader(105, WireType.String, dest);
                                    var token = ProtoWriter.StartSubItem(null, dest);
                                    Write(boolValue, dest);
                                    ProtoWriter.EndSubItem(token, dest);
                                }
                                else
                                {
                                    // A DateTimeDTO also matches here, because its writer casts a
                                    // GenericTypeDTO<DateTime> to DateTimeDTO. It is written under
                                    // 106, and its own marker is nested one level deeper.
                                    renbeMex.iPet.Common.DataContracts.GenericTypeDTO<DateTime> dateTimeValue = obj as renbeMex.iPet.Common.DataContracts.GenericTypeDTO<DateTime>;
                                    if (dateTimeValue != null)
                                    {
                                        ProtoWriter.WriteFieldHeader(106, WireType.String, dest);
                                        var token = ProtoWriter.StartSubItem(null, dest);
                                        Write(dateTimeValue, dest);
                                        ProtoWriter.EndSubItem(token, dest);
                                    }
                                    else
                                    {
                                        renbeMex.iPet.Common.DataContracts.PointDTO point = obj as renbeMex.iPet.Common.DataContracts.PointDTO;
                                        if (point != null)
                                        {
                                            ProtoWriter.WriteFieldHeader(107, WireType.String, dest);
                                            var token = ProtoWriter.StartSubItem(null, dest);
                                            Write(point, dest);
                                            ProtoWriter.EndSubItem(token, dest);
                                        }
                                        else
                                        {
                                            // An instance whose runtime type is exactly
                                            // AbstractTypeDTO falls through and writes no bytes.
                                            // Any other unlisted subtype makes
                                            // ThrowUnexpectedSubtype raise an exception.
                                            if (obj.GetType() != typeof(renbeMex.iPet.Common.DataContracts.AbstractTypeDTO))
                                            {
                                                TypeModel.ThrowUnexpectedSubtype(typeof(renbeMex.iPet.Common.DataContracts.AbstractTypeDTO), obj.GetType());
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }




        /// <summary>
        /// Rebuilds the concrete subtype from the field number, passing the incoming obj down so
        /// that an existing instance can be filled in place. When obj is null, the subtype reader
        /// creates the object.
        /// </summary>
        private static renbeMex.iPet.Common.DataContracts.AbstractTypeDTO Read(renbeMex.iPet.Common.DataContracts.AbstractTypeDTO obj, ProtoReader source)
        {
            int fieldNumber;

            // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends
            // the loop.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 100:
                        SubItemToken byteToken = ProtoReader.StartSubItem(source);
                        // Casting a null obj succeeds and lets the subtype reader create the
                        // instance. If obj already holds a different subtype, this explicit cast
                        // throws InvalidCastException before anything is read.
                        object byteResult = Read((renbeMex.iPet.Common.DataContracts.GenericTypeDTO<byte>)obj, source);
                        ProtoReader.EndSubItem(byteToken, source);
                        // The result replaces obj, so a later field in the loop sees the instance
                        // this case created.
                        obj = (renbeMex.iPet.Common.DataContracts.GenericTypeDTO<byte>)byteResult;
                        break;
                    case 101:
                        SubItemToken shortToken = ProtoReader.StartSubItem(source);
                        object shortResult = Read((renbeMex.iPet.Common.DataContracts.GenericTypeDTO<short>)obj, source);
                        ProtoReader.EndSubItem(shortToken, source);
                        obj = (renbeMex.iPet.Common.DataContracts.GenericTypeDTO<short>)shortResult;
                        break;
                    case 102:
                        SubItemToken intToken = ProtoReader.StartSubItem(source);
                        object intResult = Read((renbeMex.iPet.Common.DataContracts.GenericTypeDTO<int>)obj, source);
                        ProtoReader.EndSubItem(intToken, source);
                        obj = (renbeMex.iPet.Common.DataContracts.GenericTypeDTO<int>)intResult;
                        break;
                    case 103:
                        SubItemToken longToken = ProtoReader.StartSubItem(source);
                        object longResult = Read((renbeMex.iPet.Common.DataContracts.GenericTypeDTO<long>)obj, source);
                        ProtoReader.EndSubItem(longToken, source);
                        obj = (renbeMex.iPet.Common.DataContracts.GenericTypeDTO<long>)longResult;
                        break;
                    case 104:
                        SubItemToken stringToken = ProtoReader.StartSubItem(source);
                        object stringResult = Read((renbeMex.iPet.Common.DataContracts.GenericTypeDTO<string>)obj, source);
                        ProtoReader.EndSubItem(stringToken, source);
                        obj = (renbeMex.iPet.Common.DataContracts.GenericTypeDTO<string>)stringResult;
                        break;
                    case 105:
                        SubItemToken boolToken = ProtoReader.StartSubItem(source);
                        object boolResult = Read((renbeMex.iPet.Common.DataContracts.GenericTypeDTO<bool>)obj, source);
                        ProtoReader.EndSubItem(boolToken, source);
                        obj = (renbeMex.iPet.Common.DataContracts.GenericTypeDTO<bool>)boolResult;
                        break;
                    case 106:
                        SubItemToken dateTimeToken = ProtoReader.StartSubItem(source);
                        object dateTimeResult = Read((renbeMex.iPet.Common.DataContracts.GenericTypeDTO<DateTime>)obj, source);
                        ProtoReader.EndSubItem(dateTimeToken, source);
                        obj = (renbeMex.iPet.Common.DataContracts.GenericTypeDTO<DateTime>)dateTimeResult;
                        break;
                    case 107:
                        SubItemToken pointToken = ProtoReader.StartSubItem(source);
                        object pointResult = Read((renbeMex.iPet.Common.DataContracts.PointDTO)obj, source);
                        ProtoReader.EndSubItem(pointToken, source);
                        obj = (renbeMex.iPet.Common.DataContracts.PointDTO)pointResult;
                        break;

                    default:
                        // Unknown field numbers are skipped. They are accepted only after a
                        // subtype has already set obj, because the abstract base cannot be
                        // instantiated.
                        if (obj == null)
                        {
                            TypeModel.ThrowCannotCreateInstance(typeof(renbeMex.iPet.Common.DataContracts.AbstractTypeDTO));
                            obj = null;
                        }
                        source.SkipField();
                        break;
                }
            }
            // A message with no subtype field, for example the empty output produced when writing
            // an exact AbstractTypeDTO, ends here with no instance and throws.
            if (obj == null)
            {
                TypeModel.ThrowCannotCreateInstance(typeof(renbeMex.iPet.Common.DataContracts.AbstractTypeDTO));
                obj = null;
            }
            return obj;
        }




        /// <summary>
        /// Writes the int payload as field 1. Only the exact type GenericTypeDTO&lt;int&gt; is
        /// accepted.
        /// </summary>
        private static void Write(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<int> obj, ProtoWriter dest)
        {
            // The comparison is on the exact type, so even a subclass of GenericTypeDTO<int> is
            // rejected here and not written under the wrong contract.
            if (obj.GetType() != typeof(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<int>))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<int>), obj.GetType());
            }

            int value = obj.Value;
            // Zero is omitted, as proto3-style default omission does. Value 0 gives an empty
            // sub-item, and Read then returns a fresh instance whose Value is 0. Value 7 writes a
            // field 1 header followed by varint 7.
            if(value != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(value, dest);
            }
        }




        /// <summary>
        /// Lazily creates the instance the first time any field appears, or at the end if none do.
        /// A caller-supplied obj is filled in place.
        /// </summary>
        private static renbeMex.iPet.Common.DataContracts.GenericTypeDTO<int> Read(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<int> obj, ProtoReader source)
        {
            int fieldNumber;

            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        // NoteObject registers the new instance with the reader before its fields
                        // are set, presumably for protobuf-net reference tracking. Every creation
                        // point in this file follows the same pattern.
                        if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.GenericTypeDTO<int>(), source); }
                        // If field 1 appears more than once, the last value read wins.
                        obj.Value = source.ReadInt32();
                        break;

                    default:
                        if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.GenericTypeDTO<int>(), source); }
                        source.SkipField();
                        break;
                }
            }
            // An empty sub-item still yields a non-null instance, which keeps Write's zero
            // omission lossless.
            if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.GenericTypeDTO<int>(), source); }
            return obj;
        }




        private static void Write(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<short> obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<short>))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<short>), obj.GetType());
            }

            short value = obj.Value;
            // Same zero omission as the int writer: Value 0 is not written, and reading it back
            // leaves the default 0.
            if(value != default(short))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt16(value, dest);
            }
        }




        /// <summary>
        /// Same lazy create-and-fill loop as the int reader, with the value read through ReadInt16.
        /// </summary>
        private static renbeMex.iPet.Common.DataContracts.GenericTypeDTO<short> Read(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<short> obj, ProtoReader source)
        {
            int fieldNumber;

            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.GenericTypeDTO<short>(), source); }
                        obj.Value = source.ReadInt16();
                        break;

                    default:
                        if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.GenericTypeDTO<short>(), source); }
                        source.SkipField();
                        break;
                }
            }
            if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.GenericTypeDTO<short>(), source); }
            return obj;
        }




        private static void Write(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<long> obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<long>))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<long>), obj.GetType());
            }

            long value = obj.Value;
            // A long of 0 is omitted. Any other value goes out as a varint in field 1 through
            // WriteInt64.
            if(value != default(long))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt64(value, dest);
            }
        }




        /// <summary>
        /// Same shape as the other scalar readers. A repeated field 1 overwrites the earlier value.
        /// </summary>
        private static renbeMex.iPet.Common.DataContracts.GenericTypeDTO<long> Read(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<long> obj, ProtoReader source)
        {
            int fieldNumber;

            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.GenericTypeDTO<long>(), source); }
                        obj.Value = source.ReadInt64();
                        break;

                    default:
                        if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.GenericTypeDTO<long>(), source); }
                        source.SkipField();
                        break;
                }
            }
            if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.GenericTypeDTO<long>(), source); }
            return obj;
        }




        private static void Write(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<string> obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<string>))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<string>), obj.GetType());
            }

            string value = obj.Value;
            // Only null is omitted here. An empty string "" is not null, so it is still written as
            // a zero-length field 1 and survives the round trip as "".
            if(value != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(value, dest);
            }
        }




        /// <summary>
        /// Builds or fills a GenericTypeDTO&lt;string&gt;. When field 1 is absent, Value keeps
        /// whatever the constructor or the caller's instance held.
        /// </summary>
        private static renbeMex.iPet.Common.DataContracts.GenericTypeDTO<string> Read(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<string> obj, ProtoReader source)
        {
            int fieldNumber;

            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.GenericTypeDTO<string>(), source); }
                        string value = source.ReadString();
                        // A null result leaves the existing Value untouched instead of overwriting
                        // it.
                        if(value != null)
                        {
                            obj.Value = value;
                        }
                        break;

                    default:
                        if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.GenericTypeDTO<string>(), source); }
                        source.SkipField();
                        break;
                }
            }
            if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.GenericTypeDTO<string>(), source); }
            return obj;
        }




        private static void Write(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<bool> obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<bool>))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<bool>), obj.GetType());
            }

            bool value = obj.Value;
            // false is the default, so only true is written. A false value produces an empty
            // sub-item and reads back as false.
            if(value != default(bool))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(value, dest);
            }
        }




        /// <summary>
        /// Same pattern as the other scalar readers, reading field 1 as a boolean varint.
        /// </summary>
        private static renbeMex.iPet.Common.DataContracts.GenericTypeDTO<bool> Read(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<bool> obj, ProtoReader source)
        {
            int fieldNumber;

            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.GenericTypeDTO<bool>(), source); }
                        obj.Value = source.ReadBoolean();
                        break;

                    default:
                        if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.GenericTypeDTO<bool>(), source); }
                        source.SkipField();
                        break;
                }
            }
            if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.GenericTypeDTO<bool>(), source); }
            return obj;
        }




        /// <summary>
        /// Two steps: it first emits the DateTimeDTO marker sub-item when the runtime type is
        /// DateTimeDTO, then always writes Value as field 1. A DateTimeDTO therefore encodes as
        /// field 100 (empty) followed by field 1.
        /// </summary>
        private static void Write(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<DateTime> obj, ProtoWriter dest)
        {

            renbeMex.iPet.Common.DataContracts.DateTimeDTO dateTime = obj as renbeMex.iPet.Common.DataContracts.DateTimeDTO;
            if (dateTime != null)
            {
                // Field 100 goes out before field 1 on purpose. Read must see it first so that it
                // creates a DateTimeDTO before the value is assigned.
                ProtoWriter.WriteFieldHeader(100, WireType.String, dest);
                var token = ProtoWriter.StartSubItem(null, dest);
                Write(dateTime, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            else
            {
                // Any runtime type other than DateTimeDTO or exact GenericTypeDTO<DateTime> throws
                // before the value is written.
                if (obj.GetType() != typeof(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<DateTime>))
                {
                    TypeModel.ThrowUnexpectedSubtype(typeof(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<DateTime>), obj.GetType());
                }
            }
            // Unlike the other scalars, there is no default check here: even default(DateTime) is
            // written, so field 1 is present for every instance that passes the type checks.
            DateTime value = obj.Value;
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            // BclHelpers.WriteDateTime uses protobuf-net's own nested encoding, which is why the
            // header uses WireType.String and the reader must use BclHelpers.ReadDateTime.
            BclHelpers.WriteDateTime(value, dest);
        }




        private static renbeMex.iPet.Common.DataContracts.GenericTypeDTO<DateTime> Read(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<DateTime> obj, ProtoReader source)
        {
            int fieldNumber;

            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.GenericTypeDTO<DateTime>(), source); }
                        obj.Value = BclHelpers.ReadDateTime(source);
                        break;

                    // This case relies on field 100 arriving before field 1. If field 1 came
                    // first, obj would already be a plain GenericTypeDTO<DateTime>, and the cast
                    // to DateTimeDTO below would throw.
                    case 100:
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        // With obj still null, the DateTimeDTO reader creates the instance. The
                        // following field 1 then sets Value on that DateTimeDTO rather than on a
                        // new base object.
                        object result = Read((renbeMex.iPet.Common.DataContracts.DateTimeDTO)obj, source);
                        ProtoReader.EndSubItem(token, source);
                        obj = (renbeMex.iPet.Common.DataContracts.DateTimeDTO)result;
                        break;

                    default:
                        if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.GenericTypeDTO<DateTime>(), source); }
                        source.SkipField();
                        break;
                }
            }
            if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.GenericTypeDTO<DateTime>(), source); }
            return obj;
        }




        /// <summary>
        /// Writes X as field 1 and Y as field 2, each as a byte varint, omitting zeros.
        /// </summary>
        private static void Write(renbeMex.iPet.Common.DataContracts.PointDTO obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof(renbeMex.iPet.Common.DataContracts.PointDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(renbeMex.iPet.Common.DataContracts.PointDTO), obj.GetType());
            }

            byte x = obj.X;
            // Example: X=3 and Y=0 writes only field 1 with value 3. Reading that back leaves Y at
            // its default of 0.
            if(x != default(byte))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteByte(x, dest);
            }

            byte y = obj.Y;
            if(y != default(byte))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteByte(y, dest);
            }
        }




        /// <summary>
        /// Either coordinate field can create the instance, so fields may arrive in any order or be
        /// missing entirely.
        /// </summary>
        private static renbeMex.iPet.Common.DataContracts.PointDTO Read(renbeMex.iPet.Common.DataContracts.PointDTO obj, ProtoReader source)
        {
            int fieldNumber;

            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        // The instance is created on whichever of field 1, field 2 or an unknown
                        // field comes first, and later cases reuse it.
                        if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.PointDTO(), source); }
                        obj.X = source.ReadByte();
                        break;

                    case 2:
                        if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.PointDTO(), source); }
                        obj.Y = source.ReadByte();
                        break;

                    default:
                        if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.PointDTO(), source); }
                        source.SkipField();
                        break;
                }
            }
            if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.PointDTO(), source); }
            return obj;
        }




        private static void Write(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<byte> obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<byte>))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<byte>), obj.GetType());
            }

            byte value = obj.Value;
            // Byte zero is omitted. Values 1 to 255 go out as a varint through WriteByte.
            if(value != default(byte))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteByte(value, dest);
            }
        }




        /// <summary>
        /// Same lazy creation as the other readers, reading field 1 with ReadByte.
        /// </summary>
        private static renbeMex.iPet.Common.DataContracts.GenericTypeDTO<byte> Read(renbeMex.iPet.Common.DataContracts.GenericTypeDTO<byte> obj, ProtoReader source)
        {
            int fieldNumber;

            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.GenericTypeDTO<byte>(), source); }
                        obj.Value = source.ReadByte();
                        break;

                    default:
                        if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.GenericTypeDTO<byte>(), source); }
                        source.SkipField();
                        break;
                }
            }
            if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.GenericTypeDTO<byte>(), source); }
            return obj;
        }




        /// <summary>
        /// DateTimeDTO carries no fields of its own at this level. Its writer only enforces the
        /// exact runtime type, so its sub-item is always empty.
        /// </summary>
        private static void Write(renbeMex.iPet.Common.DataContracts.DateTimeDTO obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof(renbeMex.iPet.Common.DataContracts.DateTimeDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(renbeMex.iPet.Common.DataContracts.DateTimeDTO), obj.GetType());
            }
        }




        /// <summary>
        /// Accepts an empty sub-item and returns either the caller's instance or a new DateTimeDTO.
        /// Its Value is set afterwards by the enclosing GenericTypeDTO&lt;DateTime&gt; reader.
        /// </summary>
        private static renbeMex.iPet.Common.DataContracts.DateTimeDTO Read(renbeMex.iPet.Common.DataContracts.DateTimeDTO obj, ProtoReader source)
        {
            int fieldNumber;

            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {

                    // Every field is unknown at this level and is skipped, but the first one still
                    // triggers creation of the instance.
                    default:
                        if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.DateTimeDTO(), source); }
                        source.SkipField();
                        break;
                }
            }
            if (obj == null) { ProtoReader.NoteObject(obj = new renbeMex.iPet.Common.DataContracts.DateTimeDTO(), source); }
            return obj;
        }
    }




}

#pragma warning restore 1591
