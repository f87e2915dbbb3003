/*
 * Product with a money type and content of any AbstractTypeDTO subtype; implicit tags start at 2
 * after the inherited id.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using ProtoBuf;

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, ImplicitFirstTag = 2)]
    [Serializable]
    public class ProductDTO : GenericEntityDTO<string> {
        public ProductType Type { get; set; }

        public AbstractTypeDTO Content { get; set; }
    }
}
