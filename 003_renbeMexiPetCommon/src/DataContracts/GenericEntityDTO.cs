/*
 * Abstract base for entities keyed by an id of type TId, listing the concrete entity subtypes
 * under their protobuf include tags.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using ProtoBuf;

    /// <summary>
    /// Every listed subtype derives from GenericEntityDTO&lt;string&gt;, so the include tags 100 to
    /// 106 apply to that closed type.
    /// </summary>
    [ProtoContract]
    /// <summary>
    /// Generic entity.ProtoIncludes are for derived classes
    /// </summary>
    [Serializable]
    [ProtoInclude(100, typeof(UserDTO))]
    [ProtoInclude(101, typeof(PetDTO))]
    [ProtoInclude(102, typeof(RigItemDTO))]
    [ProtoInclude(103, typeof(ChestItemDTO))]
    [ProtoInclude(104, typeof(HouseItemDTO))]
    [ProtoInclude(105, typeof(SkillDTO))]
    [ProtoInclude(106, typeof(ProductDTO))]
    public abstract class GenericEntityDTO<TId> {
        /// <summary>
        /// IsRequired makes protobuf-net write the id even when it holds the default value.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public TId Id { get; set; }
    }
}
