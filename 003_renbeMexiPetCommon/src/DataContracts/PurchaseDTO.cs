/*
 * Purchase offer with product id, title, description, money type and a float price, using implicit
 * tags from 1.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using ProtoBuf;

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, ImplicitFirstTag = 1)]
    [Serializable]
    public class PurchaseDTO {
        public string ProductId { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public ProductType ProductType { get; set; }

        public float Price { get; set; }
    }
}
