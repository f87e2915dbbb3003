/*
 * Crafting recipe listing the source item ids and the resulting item id, with a readable text
 * form.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using System.Collections.Generic;
    using System.Text;
    using ProtoBuf;

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, ImplicitFirstTag = 1)]
    [Serializable]
    public class CraftingRecipeDTO {
        public IList<string> SourceItemIds { get; set; }

        public string ResultItemId { get; set; }

        /// <summary>
        /// Appends each source id followed by a space; with a null list the source part stays
        /// empty. Example: sources a and b with result c give Source items "a b ", Result item "c".
        /// </summary>
        public override string ToString() {
            var srcIds = string.Empty;
            if (null != this.SourceItemIds) {
                // The item count is only the builder's starting capacity; it grows as the ids are
                // appended.
                var builder = new StringBuilder(this.SourceItemIds.Count);
                foreach (var item in this.SourceItemIds) {
                    builder.AppendFormat("{0} ", item);
                }
                srcIds = builder.ToString();
            }
            return string.Format("Source items \"{0}\", Result item \"{1}\"", srcIds, this.ResultItemId);
        }
    }
}
