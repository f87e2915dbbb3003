/*
 * Product currency kind as a byte: 0 for real money, 1 for virtual money.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using ProtoBuf;

    [ProtoContract]
    [Serializable]
    public enum ProductType : byte {
        [ProtoEnum]
        RealMoney = 0,

        [ProtoEnum]
        VirtualMoney = 1
    }
}
