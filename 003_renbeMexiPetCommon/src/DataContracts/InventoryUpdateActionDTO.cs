/*
 * One inventory change: the action type, where the item comes from, the item as any string-keyed
 * entity, and extra context values.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using ProtoBuf;
    using System;
    using System.Collections.Generic;

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, ImplicitFirstTag = 1)]
    [Serializable]
    public class InventoryUpdateActionDTO {
        public UpdateActionType ActionType { get; set; }

        public InventoryItemSource Source { get; set; }

        /// <summary>
        /// Declared as the abstract base, so the concrete entity type travels through the
        /// ProtoInclude tags of GenericEntityDTO.
        /// </summary>
        public GenericEntityDTO<string> ItemDTO { get; set; }

        public IList<AbstractTypeDTO> Context { get; set; }
    }
}
