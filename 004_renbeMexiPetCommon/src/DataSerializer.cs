/*
 * Encodes a family of entity DTOs as protocol buffers using protobuf-net's ProtoWriter and
 * ProtoReader. Inheritance is encoded as nesting. The GenericEntityDTO<string> writer first emits
 * the concrete subtype as a length-prefixed sub-message under a field number from 100 to 106, then
 * writes its own Id as field 1. ChestItemDTO repeats this pattern for RecipeItemDTO under its own
 * field 100. Reading mirrors it: each subtype case casts the value built so far to that subtype,
 * passes it to the subtype's Read, and lets the result replace it. PetDTO sends every collection
 * element back through the base writer, so each item carries its own subtype envelope, and fields
 * holding default values are left out of the stream.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using ProtoBuf.Meta;
using renbeMex.iPet.Common.DataContracts;

namespace renbeMex.iPet.Common
{
    public sealed partial class DataSerializer : TypeModel
    {
        private readonly Type[] knownTypes;


        /// <summary>
        /// Writes at most one subtype envelope, picked by the first as-cast that succeeds, in the
        /// order User, Pet, RigItem, ChestItem, HouseItem, Skill, Product. A RecipeItemDTO, being a
        /// ChestItemDTO, takes branch 103, and the chest writer then adds its own field 100. The
        /// envelope goes before field 1 so that, on reading, the subtype's Read can supply the
        /// instance before Id is assigned. Example: a PetDTO with Id "p1" becomes field 101 holding
        /// the pet's fields, followed by field 1 holding "p1".
        /// </summary>
        private static void Write(GenericEntityDTO<string> value, ProtoWriter writer)
        {
            UserDTO user;
            PetDTO pet;
            RigItemDTO rigItem;
            ChestItemDTO chestItem;
            HouseItemDTO houseItem;
            SkillDTO skill;
            ProductDTO product;
            if ((user = (value as UserDTO)) != null)
            {
                ProtoWriter.WriteFieldHeader(100, WireType.String, writer);
                // The subtype's fields go into a nested length-delimited message; EndSubItem must
                // receive this same token to close it before field 1 is written at the outer
                // level.
                SubItemToken key = ProtoWriter.StartSubItem(null, writer);
                DataSerializer.Write(user, writer);
                ProtoWriter.EndSubItem(key, writer);
            }
            else if ((pet = (value as PetDTO)) != null)
            {
                ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
                SubItemToken key = ProtoWriter.StartSubItem(null, writer);
                DataSerializer.Write(pet, writer);
                ProtoWriter.EndSubItem(key, writer);
            }
            else if ((rigItem = (value as RigItemDTO)) != null)
            {
                ProtoWriter.WriteFieldHeader(102, WireType.String, writer);
                SubItemToken key = ProtoWriter.StartSubItem(null, writer);
                DataSerializer.Write(rigItem, writer);
                ProtoWriter.EndSubItem(key, writer);
            }
            else if ((chestItem = (value as ChestItemDTO)) != null)
            {
                ProtoWriter.WriteFieldHeader(103, WireType.String, writer);
                SubItemToken key = ProtoWriter.StartSubItem(null, writer);
                DataSerializer.Write(chestItem, writer);
                ProtoWriter.EndSubItem(key, writer);
            }
            else if ((houseItem = (value as HouseItemDTO)) != null)
            {
                ProtoWriter.WriteFieldHeader(104, WireType.String, writer);
                SubItemToken key = ProtoWriter.StartSubItem(null, writer);
                DataSerializer.Write(houseItem, writer);
                ProtoWriter.EndSubItem(key, writer);
            }
            else if ((skill = (value as SkillDTO)) != null)
            {
                ProtoWriter.WriteFieldHeader(105, WireType.String, writer);
                SubItemToken key = ProtoWriter.StartSubItem(null, writer);
                DataSerializer.Write(skill, writer);
                ProtoWriter.EndSubItem(key, writer);
            }
            else if ((product = (value as ProductDTO)) != null)
            {
                ProtoWriter.WriteFieldHeader(106, WireType.String, writer);
                SubItemToken key = ProtoWriter.StartSubItem(null, writer);
                DataSerializer.Write(product, writer);
                ProtoWriter.EndSubItem(key, writer);
            }
            else if (value.GetType() != typeof(GenericEntityDTO<string>))
            {
                // Reached only for a type outside the seven branches; an object of exactly
                // GenericEntityDTO<string> passes this check and writes just its Id.
                TypeModel.ThrowUnexpectedSubtype(typeof(GenericEntityDTO<string>), value.GetType());
            }
            // A null Id is omitted, so after reading, the instance keeps whatever Id it was
            // created with.
            string id = value.Id;
            if (id != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(id, writer);
            }
        }
        /// <summary>
        /// Reads field headers until ReadFieldHeader returns 0 at the end of the current message.
        /// value may arrive null, and this method never constructs a GenericEntityDTO&lt;string&gt;
        /// itself, so an instance has to come from a subtype case. If field 1 arrives first, if an
        /// unknown field arrives first, or if the message ends before any instance exists,
        /// ThrowCannotCreateInstance is raised. A non-null value of a different subtype than the
        /// field number names makes the cast throw InvalidCastException.
        /// </summary>
        private static GenericEntityDTO<string> Read(GenericEntityDTO<string> value, ProtoReader reader)
        {

            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        // Field 1 needs an instance to hold the Id, so a stream that sends the Id
                        // before any subtype envelope stops here.
                        if (value == null) { TypeModel.ThrowCannotCreateInstance(typeof(GenericEntityDTO<string>)); value = null; }
                        {
                            string text = reader.ReadString();
                            // A null string leaves the current Id unchanged.
                            if (text != null)
                            {
                                value.Id = text;
                            }
                        }
                        continue;
                    case 100:
                        {
                            // Casting null yields null, so on a fresh read the subtype reader
                            // receives null. Whatever it returns becomes the instance for all
                            // later fields, including the trailing field 1.
                            UserDTO user = (UserDTO)value;
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            value = DataSerializer.Read(user, reader);
                            ProtoReader.EndSubItem(token, reader);
                        }
                        continue;
                    case 101:
                        {
                            PetDTO pet = (PetDTO)value;
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            value = DataSerializer.Read(pet, reader);
                            ProtoReader.EndSubItem(token, reader);
                        }
                        continue;
                    case 102:
                        {
                            RigItemDTO rigItem = (RigItemDTO)value;
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            value = DataSerializer.Read(rigItem, reader);
                            ProtoReader.EndSubItem(token, reader);
                        }
                        continue;
                    case 103:
                        {
                            ChestItemDTO chestItem = (ChestItemDTO)value;
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            value = DataSerializer.Read(chestItem, reader);
                            ProtoReader.EndSubItem(token, reader);
                        }
                        continue;
                    case 104:
                        {
                            HouseItemDTO houseItem = (HouseItemDTO)value;
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            value = DataSerializer.Read(houseItem, reader);
                            ProtoReader.EndSubItem(token, reader);
                        }
                        continue;
                    case 105:
                        {
                            SkillDTO skill = (SkillDTO)value;
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            value = DataSerializer.Read(skill, reader);
                            ProtoReader.EndSubItem(token, reader);
                        }
                        continue;
                    case 106:
                        {
                            ProductDTO product = (ProductDTO)value;
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            value = DataSerializer.Read(product, reader);
                            ProtoReader.EndSubItem(token, reader);
                        }
                        continue;
                }
                // Unknown field numbers are skipped only once an instance exists; before that they
                // raise the same error as an early field 1.
                if (value == null) { TypeModel.ThrowCannotCreateInstance(typeof(GenericEntityDTO<string>)); value = null; }
                reader.SkipField();
            }
            // Reached with null only when no instance was passed in and the message contained no
            // fields, so an empty payload cannot be read as a base entity.
            if (value == null) { TypeModel.ThrowCannotCreateInstance(typeof(GenericEntityDTO<string>)); value = null; }
            return value;

        }
        /// <summary>
        /// Runs inside field 103 of the base writer. It writes a RecipeItemDTO envelope as field
        /// 100 first, matching the base layout, then writes ItemsCount as a field 2 varint. A zero
        /// count is omitted, so it is never assigned on reading.
        /// </summary>
        private static void Write(ChestItemDTO value, ProtoWriter writer)
        {
            RecipeItemDTO recipeItem;
            if ((recipeItem = (value as RecipeItemDTO)) != null)
            {
                ProtoWriter.WriteFieldHeader(100, WireType.String, writer);
                SubItemToken key = ProtoWriter.StartSubItem(null, writer);
                DataSerializer.Write(recipeItem, writer);
                ProtoWriter.EndSubItem(key, writer);
            }
            else if (value.GetType() != typeof(ChestItemDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(ChestItemDTO), value.GetType());
            }
            short itemsCount = value.ItemsCount;
            if (itemsCount != 0)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt16(itemsCount, writer);
            }
        }
        /// <summary>
        /// Unlike the base reader, this one builds a ChestItemDTO itself. Whichever comes first
        /// with value still null, field 2, an unknown field or the end of the message, creates one
        /// and registers it with the reader through NoteObject before use. If field 100 comes
        /// first, the null value is cast and passed down, and the returned RecipeItemDTO becomes
        /// value. A following field 2 then sets ItemsCount on that recipe item.
        /// </summary>
        private static ChestItemDTO Read(ChestItemDTO value, ProtoReader reader)
        {

            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 2:
                        if (value == null)
                        {
                            ChestItemDTO created = new ChestItemDTO();
                            ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        // ReadInt16 pairs with the WriteInt16 in the writer; the count is a short,
                        // so it stays within -32768 to 32767.
                        value.ItemsCount = reader.ReadInt16();
                        continue;
                    case 100:
                        {
                            // The result of Read(RecipeItemDTO) is assignable to value because
                            // RecipeItemDTO derives from ChestItemDTO.
                            RecipeItemDTO recipeItem = (RecipeItemDTO)value;
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            value = DataSerializer.Read(recipeItem, reader);
                            ProtoReader.EndSubItem(token, reader);
                        }
                        continue;
                }
                if (value == null)
                {
                    ChestItemDTO created = new ChestItemDTO();
                    ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                reader.SkipField();
            }
            if (value == null)
            {
                ChestItemDTO created = new ChestItemDTO();
                ProtoReader.NoteObject(created, reader);
                value = created;
            }
            return value;

        }
        /// <summary>
        /// Writes the innermost layer of the chest-item chain: an exact type check, then Recipe as
        /// nested field 3, which is omitted when null. Unlike the subtype envelopes, StartSubItem
        /// here receives the recipe object itself.
        /// </summary>
        private static void Write(RecipeItemDTO value, ProtoWriter writer)
        {
            if (value.GetType() != typeof(RecipeItemDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(RecipeItemDTO), value.GetType());
            }
            CraftingRecipeDTO recipe;
            if ((recipe = value.Recipe) != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                SubItemToken key = ProtoWriter.StartSubItem(recipe, writer);
                DataSerializer.Write(recipe, writer);
                ProtoWriter.EndSubItem(key, writer);
            }
        }
        /// <summary>
        /// Field 3 is read into the existing Recipe when there is one, so Read(CraftingRecipeDTO)
        /// receives that object rather than null. The result is assigned only when non-null, so a
        /// null return keeps the previous Recipe. Instances are created on demand the same way as
        /// in the ChestItemDTO reader.
        /// </summary>
        private static RecipeItemDTO Read(RecipeItemDTO value, ProtoReader reader)
        {

            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 3:
                        if (value == null)
                        {
                            RecipeItemDTO created = new RecipeItemDTO();
                            ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        {
                            CraftingRecipeDTO existing = value.Recipe;
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            CraftingRecipeDTO craftingRecipeDTO = DataSerializer.Read(existing, reader);
                            ProtoReader.EndSubItem(token, reader);
                            if (craftingRecipeDTO != null)
                            {
                                value.Recipe = craftingRecipeDTO;
                            }
                        }
                        continue;
                }
                if (value == null)
                {
                    RecipeItemDTO created = new RecipeItemDTO();
                    ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                reader.SkipField();
            }
            if (value == null)
            {
                RecipeItemDTO created = new RecipeItemDTO();
                ProtoReader.NoteObject(created, reader);
                value = created;
            }
            return value;

        }
        /// <summary>
        /// Writes a pet's fields in ascending number from 2 to 14. Null collections, null strings
        /// and zero integers are left out. An empty collection also writes nothing, so after a
        /// round trip null and empty cannot be told apart. Experience and both money values are
        /// Int32 varints, so a negative value takes the full ten-byte encoding.
        /// </summary>
        private static void Write(PetDTO value, ProtoWriter writer)
        {
            if (value.GetType() != typeof(PetDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PetDTO), value.GetType());
            }
            ICollection<RigItemDTO> bag = value.Bag;
            if (bag != null)
            {
                foreach (RigItemDTO bagItem in bag)
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                    SubItemToken key = ProtoWriter.StartSubItem(bagItem, writer);
                    // Bag items go through the base writer, so the field 2 message holds field 102
                    // with the rig data, followed by field 1 with the item's Id.
                    DataSerializer.Write((GenericEntityDTO<string>)bagItem, writer);
                    ProtoWriter.EndSubItem(key, writer);
                }
            }
            ICollection<ChestItemDTO> chest = value.Chest;
            if (chest != null)
            {
                foreach (ChestItemDTO chestItem in chest)
                {
                    ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                    SubItemToken key = ProtoWriter.StartSubItem(chestItem, writer);
                    // A chest element that is a RecipeItemDTO ends up two levels deep: base branch
                    // 103, then chest field 100, then its Recipe in field 3.
                    DataSerializer.Write((GenericEntityDTO<string>)chestItem, writer);
                    ProtoWriter.EndSubItem(key, writer);
                }
            }
            int experience = value.Experience;
            if (experience != 0)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt32(experience, writer);
            }
            string genome = value.Genome;
            if (genome != null)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                ProtoWriter.WriteString(genome, writer);
            }
            ICollection<HouseItemDTO> house = value.House;
            if (house != null)
            {
                foreach (HouseItemDTO houseItem in house)
                {
                    ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                    SubItemToken key = ProtoWriter.StartSubItem(houseItem, writer);
                    // House items follow the same layout under field 6, and their envelope inside
                    // is field 104.
                    DataSerializer.Write((GenericEntityDTO<string>)houseItem, writer);
                    ProtoWriter.EndSubItem(key, writer);
                }
            }
            ICollection<string> medals = value.Medals;
            if (medals != null)
            {
                // Each medal is its own field 7 entry, written in the collection's enumeration
                // order.
                foreach (string medal in medals)
                {
                    ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
                    ProtoWriter.WriteString(medal, writer);
                }
            }
            string nickname = value.Nickname;
            if (nickname != null)
            {
                ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
                ProtoWriter.WriteString(nickname, writer);
            }
            int realMoney = value.RealMoney;
            if (realMoney != 0)
            {
                ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
                ProtoWriter.WriteInt32(realMoney, writer);
            }
            ICollection<CraftingRecipeDTO> recipes = value.Recipes;
            if (recipes != null)
            {
                foreach (CraftingRecipeDTO recipe in recipes)
                {
                    ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
                    SubItemToken key = ProtoWriter.StartSubItem(recipe, writer);
                    // Recipes go straight to the CraftingRecipeDTO writer, with no base-writer
                    // envelope around them.
                    DataSerializer.Write(recipe, writer);
                    ProtoWriter.EndSubItem(key, writer);
                }
            }
            ICollection<RigItemDTO> rigging = value.Rigging;
            if (rigging != null)
            {
                foreach (RigItemDTO riggingItem in rigging)
                {
                    ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
                    SubItemToken key = ProtoWriter.StartSubItem(riggingItem, writer);
                    // Rigging uses the same item layout as the bag; only the outer field number,
                    // 11 rather than 2, separates the two lists on the wire.
                    DataSerializer.Write((GenericEntityDTO<string>)riggingItem, writer);
                    ProtoWriter.EndSubItem(key, writer);
                }
            }
            ICollection<SkillDTO> skills = value.Skills;
            if (skills != null)
            {
                foreach (SkillDTO skill in skills)
                {
                    ProtoWriter.WriteFieldHeader(12, WireType.String, writer);
                    SubItemToken key = ProtoWriter.StartSubItem(skill, writer);
                    // Skills are also dispatched through the base writer, so each field 12 message
                    // holds a field 105 envelope and then the skill's Id.
                    DataSerializer.Write((GenericEntityDTO<string>)skill, writer);
                    ProtoWriter.EndSubItem(key, writer);
                }
            }
            // UserId is written as a plain string, not as a nested UserDTO.
            string userId = value.UserId;
            if (userId != null)
            {
                ProtoWriter.WriteFieldHeader(13, WireType.String, writer);
                ProtoWriter.WriteString(userId, writer);
            }
            int virtualMoney = value.VirtualMoney;
            if (virtualMoney != 0)
            {
                ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
                ProtoWriter.WriteInt32(virtualMoney, writer);
            }
        }

    }
}
