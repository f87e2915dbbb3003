namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using ProtoBuf;

    [ProtoContract]
    [Serializable]
    /// <summary>
    /// DTO for a single value sent where an AbstractTypeDTO is expected
    /// </summary>
    public class GenericTypeDTO<T> : AbstractTypeDTO {
        public GenericTypeDTO() { }

        public GenericTypeDTO(T value) {
            Value = value;
        }

        [ProtoMember(1)]
        public T Value { get; set; }

        public static implicit operator GenericTypeDTO<T>(T value) {
            return new GenericTypeDTO<T>(value);
        }
    }
}
