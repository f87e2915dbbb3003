/*
 * Wraps a DateTime in the generic value DTO and converts to and from DateTime implicitly.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using ProtoBuf;

    [ProtoContract]
    [Serializable]
    /// <summary>
    /// DTO for datetime
    /// </summary>
    public class DateTimeDTO : GenericTypeDTO<DateTime> {
        public DateTimeDTO() { }

        public DateTimeDTO(DateTime value) : base(value) { }

        /// <summary>
        /// Reading Value means a null DTO throws NullReferenceException here instead of converting.
        /// </summary>
        public static implicit operator DateTime(DateTimeDTO dto) {
            return dto.Value;
        }

        public static implicit operator DateTimeDTO(DateTime value) {
            return new DateTimeDTO(value);
        }
    }
}
