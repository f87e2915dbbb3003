/*
 * Base type for loosely typed values, used where a field or dictionary entry must hold any of the
 * listed value kinds, such as context data entries or product content.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using ProtoBuf;

    /// <summary>
    /// protobuf-net writes the concrete subtype under its ProtoInclude tag, so tags 100 to 107 must
    /// keep their numbers or peers will decode the wrong subtype.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(100, typeof(GenericTypeDTO<byte>))]
    [ProtoInclude(101, typeof(GenericTypeDTO<short>))]
    [ProtoInclude(102, typeof(GenericTypeDTO<int>))]
    [ProtoInclude(103, typeof(GenericTypeDTO<long>))]
    [ProtoInclude(104, typeof(GenericTypeDTO<string>))]
    [ProtoInclude(105, typeof(GenericTypeDTO<bool>))]
    [ProtoInclude(106, typeof(GenericTypeDTO<DateTime>))]
    [ProtoInclude(107, typeof(PointDTO))]
    public abstract class AbstractTypeDTO { }
}
