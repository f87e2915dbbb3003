/*
 * Reads and writes purchase records, six enums and pairs of a string key with an AbstractTypeDTO
 * value in the protobuf format, using protobuf-net's ProtoWriter and ProtoReader inside a
 * TypeModel subclass. Each type has a Write and Read pair: Write emits numbered fields, and Read
 * loops over field headers until none remain, skipping numbers it does not know. Enums are not
 * stored as their declared values but through explicit tables that map each member to a wire
 * integer, and each reader reverses the same table. GetKeyImpl turns a runtime type into a key
 * from its position in knownTypes, and Serialize uses that key to pick the cast and the Write
 * overload, so both must agree on the key numbering.
 */
namespace renbeMex.iPet.Common
{
    using renbeMex.iPet.Common.DataContracts;
    using ProtoBuf;
    using ProtoBuf.Meta;
    using System;
    using System.Collections.Generic;

    public sealed partial class DataSerializer : TypeModel
    {
        /// <summary>
        /// Writes a PurchaseDTO's fields 1 to 5 in ascending order and leaves out each field that
        /// holds its default (null string, zero price, RealMoney type), so a purchase with all
        /// defaults produces no bytes at all.
        /// </summary>
        private static void Write(PurchaseDTO instance, ProtoWriter dest)
        {
            // Exact type check: an instance of any class derived from PurchaseDTO is refused here,
            // not written with only the base fields, because this writer knows nothing about a
            // subtype's extra members.
            if (instance.GetType() != typeof(PurchaseDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PurchaseDTO), instance.GetType());
            }
            // Field 1. A null Description is left out entirely, and the reader then leaves the
            // property untouched instead of setting it to null.
            string description = instance.Description;
            if (description != null)
            {
                // WireType.String is the length-delimited wire type, used for text and for nested
                // messages alike.
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(description, dest);
            }
            float price = instance.Price;
            // Zero is skipped. Since -0f == 0f in C#, negative zero is skipped too and does not
            // arrive at the reader. NaN compares unequal to 0, so it is written.
            if (price != 0f)
            {
                // Fixed32 is the four-byte wire type that matches WriteSingle, and the reader's
                // ReadSingle on field 2 depends on this pairing.
                ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(price, dest);
            }
            string productId = instance.ProductId;
            if (productId != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(productId, dest);
            }
            ProductType productType = instance.ProductType;
            // RealMoney is treated as the default and never written. The reader keeps the enum's
            // default when field 4 is absent, so RealMoney must stay the default value of
            // ProductType for this to round-trip.
            if (productType != ProductType.RealMoney)
            {
                // Variant is the varint wire type, so the enum's wire number takes one byte here.
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                // Maps the member to its wire number with the same table as the standalone
                // ProductType writer, so VirtualMoney is stored as 1. A value outside the table
                // throws instead of being written as its raw number.
                switch (productType)
                {
                    case ProductType.RealMoney:
                        ProtoWriter.WriteInt32(0, dest);
                        break;

                    case ProductType.VirtualMoney:
                        ProtoWriter.WriteInt32(1, dest);
                        break;

                    default:
                        ProtoWriter.ThrowEnumException(dest, productType);
                        break;
                }
            }
            // Field 5 comes last in ascending order. Like the other strings, it is left out when
            // null.
            string title = instance.Title;
            if (title != null)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                ProtoWriter.WriteString(title, dest);
            }
        }

        /// <summary>
        /// Builds or fills a PurchaseDTO from a message. When instance is null, the object is
        /// created when the first field header arrives, or after the loop if the message is empty.
        /// A passed-in object is updated in place, and only the fields present overwrite its
        /// properties.
        /// </summary>
        private static PurchaseDTO Read(PurchaseDTO instance, ProtoReader source)
        {
            // Declared outside the loop, so if field 4 appears more than once, each occurrence
            // overwrites it and the last one wins.
            ProductType type = default(ProductType);
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends
            // the loop.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                    {
                        string str;
                        if (instance == null)
                        {
                            PurchaseDTO newItemInstance = new PurchaseDTO();
                            // NoteObject registers the new object with the reader before its
                            // fields are read. The same create-and-register step repeats in every
                            // case, so whichever field comes first creates the object.
                            ProtoReader.NoteObject(newItemInstance, source);
                            instance = newItemInstance;
                        }
                        // A null from ReadString leaves the earlier Description in place.
                        if ((str = source.ReadString()) != null)
                        {
                            instance.Description = str;
                        }
                        break;
                    }
                    case 2:
                    {
                        if (instance == null)
                        {
                            PurchaseDTO newItemInstance = new PurchaseDTO();
                            ProtoReader.NoteObject(newItemInstance, source);
                            instance = newItemInstance;
                        }
                        // Read as four bytes, matching the Fixed32 header the writer uses for
                        // field 2.
                        float price = source.ReadSingle();
                        instance.Price = price;
                        break;
                    }
                    case 3:
                    {
                        string str;
                        if (instance == null)
                        {
                            PurchaseDTO newItemInstance = new PurchaseDTO();
                            ProtoReader.NoteObject(newItemInstance, source);
                            instance = newItemInstance;
                        }
                        if ((str = source.ReadString()) != null)
                        {
                            instance.ProductId = str;
                        }
                        break;
                    }
                    case 4:
                    {
                        if (instance == null)
                        {
                            PurchaseDTO newItemInstance = new PurchaseDTO();
                            ProtoReader.NoteObject(newItemInstance, source);
                            instance = newItemInstance;
                        }
                        int value = source.ReadInt32();
                        // Reverses the writer's table: 0 becomes RealMoney and 1 becomes
                        // VirtualMoney. For example, a stored 1 sets ProductType to VirtualMoney,
                        // while a stored 7 throws.
                        switch (value)
                        {
                            case 0:
                                type = ProductType.RealMoney;
                                break;

                            case 1:
                                type = ProductType.VirtualMoney;
                                break;

                            default:
                                source.ThrowEnumException(typeof(ProductType), value);
                                break;
                        }
                        instance.ProductType = type;
                        break;
                    }
                    case 5:
                    {
                        string str;
                        if (instance == null)
                        {
                            PurchaseDTO newItemInstance = new PurchaseDTO();
                            ProtoReader.NoteObject(newItemInstance, source);
                            instance = newItemInstance;
                        }
                        if ((str = source.ReadString()) != null)
                        {
                            instance.Title = str;
                        }
                        break;
                    }
                    default:
                    {
                        // An unknown field number still forces the object to be created, then its
                        // payload is skipped, so a message that carries extra fields can still be
                        // read.
                        if (instance == null)
                        {
                            PurchaseDTO newItemInstance = new PurchaseDTO();
                            ProtoReader.NoteObject(newItemInstance, source);
                            instance = newItemInstance;
                        }
                        source.SkipField();
                        break;
                    }
                }
            }
            // An empty message never enters the loop, and this step makes sure a non-null
            // PurchaseDTO is returned even then.
            if (instance == null)
            {
                PurchaseDTO newItemInstance = new PurchaseDTO();
                ProtoReader.NoteObject(newItemInstance, source);
                instance = newItemInstance;
            }
            return instance;
        }

        /// <summary>
        /// Writes a bare ProductType as a one-field message: field 1 as a varint holding 0 or 1.
        /// The matched cases return, so any other value falls through the switch to
        /// ThrowEnumException.
        /// </summary>
        private static void Write(ProductType instance, ProtoWriter dest)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch (instance)
            {
                case ProductType.RealMoney:
                    ProtoWriter.WriteInt32(0, dest);
                    return;

                case ProductType.VirtualMoney:
                    ProtoWriter.WriteInt32(1, dest);
                    return;
            }
            ProtoWriter.ThrowEnumException(dest, instance);
        }

        /// <summary>
        /// Reads the one-field enum message. If field 1 never appears, the incoming instance is
        /// returned unchanged. If it appears more than once, the last value wins.
        /// </summary>
        private static ProductType Read(ProductType instance, ProtoReader source)
        {
            ProductType type = default(ProductType);
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    // Field 1 holds the wire number. Values other than 0 and 1 throw through
                    // ThrowEnumException instead of being cast to the enum.
                    case 1:
                        int value = source.ReadInt32();
                        switch (value)
                        {
                            case 0:
                                type = ProductType.RealMoney;
                                break;

                            case 1:
                                type = ProductType.VirtualMoney;
                                break;

                            default:
                                source.ThrowEnumException(typeof(ProductType), value);
                                break;
                        }
                        instance = type;
                        break;

                    // Other field numbers are skipped, so extra fields do not break reading.
                    default:
                        source.SkipField();
                        break;
                }
            }
            return instance;
        }

        /// <summary>
        /// Application is written as 0 and Facebook as 1. The reader below must keep the same numbers.
        /// </summary>
        private static void Write(RegistrationMode instance, ProtoWriter dest)
        {
            // Field 1, varint, same layout as the other bare enum writers.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch (instance)
            {
                case RegistrationMode.Application:
                    ProtoWriter.WriteInt32(0, dest);
                    return;

                case RegistrationMode.Facebook:
                    ProtoWriter.WriteInt32(1, dest);
                    return;
            }
            ProtoWriter.ThrowEnumException(dest, instance);
        }

        /// <summary>
        /// Follows the ProductType reader: 0 reads back as Application, 1 as Facebook, and anything
        /// else throws. A message without field 1 returns the incoming value.
        /// </summary>
        private static RegistrationMode Read(RegistrationMode instance, ProtoReader source)
        {
            RegistrationMode mode = default(RegistrationMode);
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        int value = source.ReadInt32();
                        switch (value)
                        {
                            case 0:
                                mode = RegistrationMode.Application;
                                break;

                            case 1:
                                mode = RegistrationMode.Facebook;
                                break;

                            default:
                                source.ThrowEnumException(typeof(RegistrationMode), value);
                                break;
                        }
                        instance = mode;
                        break;

                    default:
                        source.SkipField();
                        break;
                }
            }
            return instance;
        }

        /// <summary>
        /// LoginMode uses the same numbers as RegistrationMode: Application is 0 and Facebook is 1.
        /// The two tables are separate, so each writer must stay matched with its own reader.
        /// </summary>
        private static void Write(LoginMode instance, ProtoWriter dest)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch (instance)
            {
                case LoginMode.Application:
                    ProtoWriter.WriteInt32(0, dest);
                    return;

                case LoginMode.Facebook:
                    ProtoWriter.WriteInt32(1, dest);
                    return;
            }
            ProtoWriter.ThrowEnumException(dest, instance);
        }

        /// <summary>
        /// Mirrors the LoginMode writer. A missing field 1 returns the incoming instance, and a
        /// repeated one keeps the last value.
        /// </summary>
        private static LoginMode Read(LoginMode instance, ProtoReader source)
        {
            LoginMode mode = default(LoginMode);
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        int value = source.ReadInt32();
                        switch (value)
                        {
                            case 0:
                                mode = LoginMode.Application;
                                break;

                            case 1:
                                mode = LoginMode.Facebook;
                                break;

                            default:
                                source.ThrowEnumException(typeof(LoginMode), value);
                                break;
                        }
                        instance = mode;
                        break;

                    default:
                        source.SkipField();
                        break;
                }
            }
            return instance;
        }

        /// <summary>
        /// The wire numbers run from 0 to 3 in the order Add, Delete, MoveFrom, Move. Adding a member
        /// needs a new number here and in the reader.
        /// </summary>
        private static void Write(UpdateActionType instance, ProtoWriter dest)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch (instance)
            {
                case UpdateActionType.Add:
                    ProtoWriter.WriteInt32(0, dest);
                    return;

                case UpdateActionType.Delete:
                    ProtoWriter.WriteInt32(1, dest);
                    return;

                case UpdateActionType.MoveFrom:
                    ProtoWriter.WriteInt32(2, dest);
                    return;

                case UpdateActionType.Move:
                    ProtoWriter.WriteInt32(3, dest);
                    return;
            }
            // Reached only when none of the four cases returned, so a value outside the table
            // throws instead of being written.
            ProtoWriter.ThrowEnumException(dest, instance);
        }

        /// <summary>
        /// Reverses the UpdateActionType table. For example, a stored 2 becomes MoveFrom and a
        /// stored 3 becomes Move, while 4 or a negative number throws.
        /// </summary>
        private static UpdateActionType Read(UpdateActionType instance, ProtoReader source)
        {
            UpdateActionType type = default(UpdateActionType);
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        int value = source.ReadInt32();
                        switch (value)
                        {
                            case 0:
                                type = UpdateActionType.Add;
                                break;

                            case 1:
                                type = UpdateActionType.Delete;
                                break;

                            case 2:
                                type = UpdateActionType.MoveFrom;
                                break;

                            case 3:
                                type = UpdateActionType.Move;
                                break;

                            default:
                                source.ThrowEnumException(typeof(UpdateActionType), value);
                                break;
                        }
                        instance = type;
                        break;

                    default:
                        source.SkipField();
                        break;
                }
            }
            return instance;
        }

        /// <summary>
        /// Chest is 0, Bag 1, Room 2 and Rigging 3. The stored numbers depend on this table, not on
        /// the enum's declared values.
        /// </summary>
        private static void Write(InventoryItemSource instance, ProtoWriter dest)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch (instance)
            {
                case InventoryItemSource.Chest:
                    ProtoWriter.WriteInt32(0, dest);
                    return;

                case InventoryItemSource.Bag:
                    ProtoWriter.WriteInt32(1, dest);
                    return;

                case InventoryItemSource.Room:
                    ProtoWriter.WriteInt32(2, dest);
                    return;

                case InventoryItemSource.Rigging:
                    ProtoWriter.WriteInt32(3, dest);
                    return;
            }
            // Reached only for a value with no entry in the table above.
            ProtoWriter.ThrowEnumException(dest, instance);
        }

        /// <summary>
        /// Reverses the InventoryItemSource table, so a stored 2 reads back as Room. Unknown fields
        /// are skipped, and a missing field 1 returns the incoming value.
        /// </summary>
        private static InventoryItemSource Read(InventoryItemSource instance, ProtoReader source)
        {
            InventoryItemSource itemSource = default(InventoryItemSource);
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        int value = source.ReadInt32();
                        switch (value)
                        {
                            case 0:
                                itemSource = InventoryItemSource.Chest;
                                break;

                            case 1:
                                itemSource = InventoryItemSource.Bag;
                                break;

                            case 2:
                                itemSource = InventoryItemSource.Room;
                                break;

                            case 3:
                                itemSource = InventoryItemSource.Rigging;
                                break;

                            default:
                                source.ThrowEnumException(typeof(InventoryItemSource), value);
                                break;
                        }
                        instance = itemSource;
                        break;

                    default:
                        source.SkipField();
                        break;
                }
            }
            return instance;
        }

        /// <summary>
        /// BattleObjectKind is numbered from 1, with RedStone as 1 through Skull as 4. No member is
        /// written as 0, and a value not listed here throws.
        /// </summary>
        private static void Write(BattleObjectKind instance, ProtoWriter dest)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch (instance)
            {
                case BattleObjectKind.RedStone:
                    ProtoWriter.WriteInt32(1, dest);
                    return;

                case BattleObjectKind.GreenStone:
                    ProtoWriter.WriteInt32(2, dest);
                    return;

                case BattleObjectKind.BlueStone:
                    ProtoWriter.WriteInt32(3, dest);
                    return;

                case BattleObjectKind.Skull:
                    ProtoWriter.WriteInt32(4, dest);
                    return;
            }
            ProtoWriter.ThrowEnumException(dest, instance);
        }

        /// <summary>
        /// Accepts only 1 to 4, so a stored 0 throws. A message without field 1 returns the
        /// incoming instance, not the enum's default, because kind is copied to instance only
        /// inside case 1.
        /// </summary>
        private static BattleObjectKind Read(BattleObjectKind instance, ProtoReader source)
        {
            BattleObjectKind kind = default(BattleObjectKind);
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        int value = source.ReadInt32();
                        switch (value)
                        {
                            case 1:
                                kind = BattleObjectKind.RedStone;
                                break;

                            case 2:
                                kind = BattleObjectKind.GreenStone;
                                break;

                            case 3:
                                kind = BattleObjectKind.BlueStone;
                                break;

                            case 4:
                                kind = BattleObjectKind.Skull;
                                break;

                            default:
                                source.ThrowEnumException(typeof(BattleObjectKind), value);
                                break;
                        }
                        instance = kind;
                        break;

                    default:
                        source.SkipField();
                        break;
                }
            }
            return instance;
        }

        /// <summary>
        /// Writes one string-keyed entry as a two-field message: field 1 holds the key and field 2
        /// holds the value as a nested, length-prefixed sub-item. Either part is left out when
        /// null.
        /// </summary>
        private static void Write(KeyValuePair<string, AbstractTypeDTO> instance, ProtoWriter dest)
        {
            string key = instance.Key;
            if (key != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(key, dest);
            }
            AbstractTypeDTO value = instance.Value;
            if (value != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                // StartSubItem and EndSubItem must bracket the nested write, because the token
                // lets the writer record the sub-item's length once its content is written. The
                // call resolves to the AbstractTypeDTO overload, so that writer decides how the
                // value is encoded.
                SubItemToken token = ProtoWriter.StartSubItem(value, dest);
                Write(value, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }

        /// <summary>
        /// KeyValuePair cannot be changed in place, so the reader copies the incoming key and value
        /// into locals, updates them as fields arrive and returns a new pair. Any part whose field
        /// is absent keeps its incoming value.
        /// </summary>
        private static KeyValuePair<string, AbstractTypeDTO> Read(KeyValuePair<string, AbstractTypeDTO> instance, ProtoReader source)
        {
            string str;
            string key = instance.Key;
            AbstractTypeDTO valueDTO = instance.Value;
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if ((str = source.ReadString()) != null)
                        {
                            key = str;
                        }
                        break;

                    case 2:
                    {
                        AbstractTypeDTO currentDTO = valueDTO;
                        // StartSubItem bounds the nested reader, so its field loop stops at the
                        // end of field 2's payload instead of consuming the rest of the pair.
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        // The existing value is passed in so the nested reader can fill it. A null
                        // result keeps the earlier value.
                        AbstractTypeDTO readDTO = Read(currentDTO, source);
                        ProtoReader.EndSubItem(token, source);
                        if (readDTO != null)
                        {
                            valueDTO = readDTO;
                        }
                        break;
                    }

                    default:
                        source.SkipField();
                        break;
                }
            }
            // A default incoming pair read from an empty message comes back with a null key and a
            // null value.
            return new KeyValuePair<string, AbstractTypeDTO>(key, valueDTO);
        }

        /// <summary>
        /// Index positions in knownTypes decide the key. Positions 0 to 7 share key 21
        /// (GenericEntityDTO&lt;string&gt;), 8 to 16 share 22 (AbstractTypeDTO), and 17 to 20
        /// share 27 (BattleStatsDTO). Types at those positions are therefore dispatched to the
        /// writer of that shared key. For example, index 12 maps to key 22.
        /// </summary>
        protected override int GetKeyImpl(Type type)
        {
            // Array.IndexOf gives -1 when the type is not in knownTypes. That -1 matches no case
            // and is returned as the key.
            int index = Array.IndexOf(this.knownTypes, type);
            switch (index)
            {
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                    return 22;

                case 17:
                case 18:
                case 19:
                case 20:
                    return 27;

                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                    return 21;
            }
            // Positions 21 and above are returned as their own key. For example, a type at
            // position 37 gets key 37, which Serialize writes as a PurchaseDTO.
            return index;
        }

        /// <summary>
        /// The key picks both the cast and the writer. A value whose runtime type does not match
        /// the key's cast throws InvalidCastException. A key outside 0 to 44 matches no case and
        /// writes nothing.
        /// </summary>
        protected override void Serialize(int key, object value, ProtoWriter dest)
        {
            // Each case casts and returns at once, so exactly one writer runs per call.
            switch (key)
            {
                case 0:
                    Write((ChestItemDTO) value, dest);
                    return;

                case 1:
                    Write((RecipeItemDTO) value, dest);
                    return;

                case 2:
                    Write((PetDTO) value, dest);
                    return;

                case 3:
                    Write((UserDTO) value, dest);
                    return;

                case 4:
                    Write((HouseItemDTO) value, dest);
                    return;

                case 5:
                    Write((RigItemDTO) value, dest);
                    return;

                case 6:
                    Write((SkillDTO) value, dest);
                    return;

                case 7:
                    Write((ProductDTO) value, dest);
                    return;

                case 8:
                    Write((GenericTypeDTO<int>) value, dest);
                    return;

                case 9:
                    Write((GenericTypeDTO<short>) value, dest);
                    return;

                case 10:
                    Write((GenericTypeDTO<long>) value, dest);
                    return;

                case 11:
                    Write((GenericTypeDTO<string>) value, dest);
                    return;

                case 12:
                    Write((GenericTypeDTO<bool>) value, dest);
                    return;

                case 13:
                    Write((GenericTypeDTO<DateTime>) value, dest);
                    return;

                case 14:
                    Write((PointDTO) value, dest);
                    return;

                case 15:
                    Write((GenericTypeDTO<byte>) value, dest);
                    return;

                case 16:
                    Write((DateTimeDTO) value, dest);
                    return;

                case 17:
                    Write((BattleStateDTO) value, dest);
                    return;

                case 18:
                    Write((UseBattleSkillDTO) value, dest);
                    return;

                case 19:
                    Write((UseBattleItemDTO) value, dest);
                    return;

                case 20:
                    Write((CollectBattleObjectsDTO) value, dest);
                    return;

                // Key 21 also serves positions 0 to 7, because GetKeyImpl folds them into
                // GenericEntityDTO<string>.
                case 21:
                    Write((GenericEntityDTO<string>) value, dest);
                    return;

                // Key 22 also serves the types at positions 8 to 16, because GetKeyImpl maps
                // them here. The AbstractTypeDTO writer must handle each of those subtypes.
                case 22:
                    Write((AbstractTypeDTO) value, dest);
                    return;

                // Keys 23 to 37 each map to a single DTO type with no folding from GetKeyImpl.
                case 23:
                    Write((RegistrationRequestDTO) value, dest);
                    return;

                case 24:
                    Write((LoginRequestDTO) value, dest);
                    return;

                case 25:
                    Write((InventoryUpdateActionDTO) value, dest);
                    return;

                case 26:
                    Write((FighterStatsDTO) value, dest);
                    return;

                // Key 27 also serves positions 17 to 20, because GetKeyImpl folds them into
                // BattleStatsDTO.
                case 27:
                    Write((BattleStatsDTO) value, dest);
                    return;

                case 28:
                    Write((BattleObjectsSwapDTO) value, dest);
                    return;

                case 29:
                    Write((GeoLocationDTO) value, dest);
                    return;

                case 30:
                    Write((LabGameRatingDTO) value, dest);
                    return;

                case 31:
                    Write((LabGameStatisticsDTO) value, dest);
                    return;

                case 32:
                    Write((LabGameDayPointsDTO) value, dest);
                    return;

                case 33:
                    Write((ContextDataDTO) value, dest);
                    return;

                case 34:
                    Write((BattleRatingDTO) value, dest);
                    return;

                case 35:
                    Write((BattleStatisticsDTO) value, dest);
                    return;

                case 36:
                    Write((CraftingRecipeDTO) value, dest);
                    return;

                case 37:
                    Write((PurchaseDTO) value, dest);
                    return;

                // The bare enum keys 38 to 43 unbox the value directly. The boxed value must
                // be of that exact enum type, not an int.
                case 38:
                    Write((ProductType) value, dest);
                    return;

                case 39:
                    Write((RegistrationMode) value, dest);
                    return;

                case 40:
                    Write((LoginMode) value, dest);
                    return;

                case 41:
                    Write((UpdateActionType) value, dest);
                    return;

                case 42:
                    Write((InventoryItemSource) value, dest);
                    return;

                case 43:
                    Write((BattleObjectKind) value, dest);
                    return;

                // Key 44 writes a single pair of a string and an AbstractTypeDTO, and its value
                // goes through the same AbstractTypeDTO writer as key 22, nested as a sub-item.
                case 44:
                    Write((KeyValuePair<string, AbstractTypeDTO>) value, dest);
                    return;
            }
        }
    }
}
