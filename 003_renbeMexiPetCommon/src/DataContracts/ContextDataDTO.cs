/*
 * String-keyed bag of loosely typed values, read and written through an indexer over a dictionary
 * that protobuf-net serializes as the only member.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, ImplicitFirstTag = 1)]
    [Serializable]
    public class ContextDataDTO {
        /// <summary>
        /// The dictionary is created here because its setter is private, so the indexer works on a
        /// new instance at once.
        /// </summary>
        public ContextDataDTO() {
            InternalData = new Dictionary<string, AbstractTypeDTO>();
        }

        public IDictionary<string, AbstractTypeDTO> InternalData { get; private set; }

        /// <summary>
        /// Ignored by protobuf-net so that only InternalData goes on the wire.
        /// </summary>
        [ProtoIgnore]
        public AbstractTypeDTO this[string key] {
            get {
                AbstractTypeDTO result;
                // A missing key leaves result at its default, so the getter returns null instead
                // of throwing.
                this.InternalData.TryGetValue(key, out result);
                return result;
            }
            // Setting adds the key or replaces an existing entry for it.
            set { this.InternalData[key] = value; }
        }
    }
}
