namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using ProtoBuf;

    [ProtoContract]
    [Serializable]
    /// <summary>
    /// Shows the source of item, grab from updated operation.
    /// </summary>
    public enum InventoryItemSource : byte {
        [ProtoEnum]
        Bag = 0,

        [ProtoEnum]
        Rigging = 1,

        [ProtoEnum]
        Chest = 2,

        [ProtoEnum]
        Room = 3
    }
}
