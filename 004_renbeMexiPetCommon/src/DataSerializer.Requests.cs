/*
 * Serializes and deserializes several request and battle-stat DTOs to and from the protocol
 * buffers wire format, as static Write/Read pairs on the DataSerializer type model. Each Write
 * first rejects unexpected runtime subtypes, then emits only the fields that are set, each under a
 * fixed field number. Each Read loops over field headers, creates its instance on the first header
 * it sees, and merges values into it. Nested messages go through StartSubItem and EndSubItem,
 * which bracket a length-prefixed sub-message around the matching overload for the nested type.
 * BattleStatsDTO also writes a known subtype's own fields in a separate sub-message ahead of its
 * base fields.
 */
namespace renbeMex.iPet.Common
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Reflection;
    using global::ProtoBuf;
    using global::ProtoBuf.Meta;
    using global::renbeMex.iPet.Common.DataContracts;
    
    public sealed partial class DataSerializer : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Writes a RegistrationRequestDTO as fields 1 to 5. Field numbers here are the wire
        /// contract, so the matching Read overload must use the same number for each property.
        /// </summary>
        static void Write(RegistrationRequestDTO obj, global::ProtoBuf.ProtoWriter dest)
        {
            // Only the exact type is accepted. A derived instance would lose its extra members, so
            // it throws instead of being written silently.
            if ((obj.GetType() != typeof(RegistrationRequestDTO))){ThrowUnexpectedSubtype(typeof(RegistrationRequestDTO), obj.GetType());}
            {
                // A null string is omitted entirely, but an empty string is still written, so the
                // reader can tell the two apart.
                string tmp = obj.Email;
                if (tmp != null)
                {
                    // The header combines field number and wire type as (number << 3) | type.
                    // Field 1 with the length-delimited String type gives (1 << 3) | 2 = 10.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(tmp, dest);
                }
            }
            {
                string tmp = obj.FacebookAccessToken;
                if (tmp != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(tmp, dest);
                }
            }
            {
                string tmp = obj.Password;
                if (tmp != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(tmp, dest);
                }
            }
            {
                RegistrationMode val = obj.RegistrationMode;
                // The zero-valued RegistrationMode is never written. Only Application and
                // Facebook are listed, and any other nonzero value throws rather than sending
                // an undefined number.
                if (val != default(RegistrationMode))
                {
                    // Enums go out as varints. Field 4 with the Variant type gives the header (4
                    // << 3) | 0 = 32.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
                    switch (val)
                    {
                        case RegistrationMode.Application: ProtoBuf.ProtoWriter.WriteInt32((int)RegistrationMode.Application, dest); break;
                        case RegistrationMode.Facebook: ProtoBuf.ProtoWriter.WriteInt32((int)RegistrationMode.Facebook, dest); break;
                        // An enum value outside the listed members makes ThrowEnumException raise
                        // an error, and nothing is written for it.
                        default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, val); break;
                    }
                }
            }
            {
                // Username is field 5 even though it comes after RegistrationMode in this method.
                string tmp = obj.Username;
                if (tmp != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(tmp, dest);
                }
            }
        }
        /// <summary>
        /// Reads a RegistrationRequestDTO, merging into obj when one is passed. Fields absent from
        /// the stream keep their current values, and a later occurrence of the same field
        /// overwrites an earlier one.
        /// </summary>
        static RegistrationRequestDTO Read(RegistrationRequestDTO obj, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            // ReadFieldHeader returns zero or less at the end of the current message or
            // sub-message, which ends the loop.
            while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1:
                    // The instance is created on the first field read. NoteObject registers it
                    // with the reader so it is known there before its members are filled in.
                    if(obj==null) {obj=new RegistrationRequestDTO();ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    { var val = source.ReadString(); if(val!=null)obj.Email = val; }
                    break;
                case 2:
                    if(obj==null) {obj=new RegistrationRequestDTO();ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    { var val = source.ReadString(); if(val!=null)obj.FacebookAccessToken = val; }
                    break;
                case 3:
                    if(obj==null) {obj=new RegistrationRequestDTO();ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    { var val = source.ReadString(); if(val!=null)obj.Password = val; }
                    break;
                case 4:
                    if(obj==null) {obj=new RegistrationRequestDTO();ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    { RegistrationMode tmp = default(RegistrationMode); switch (fieldNumber = source.ReadInt32()) {
                        case (int)RegistrationMode.Application: tmp = RegistrationMode.Application; break;
                        case (int)RegistrationMode.Facebook: tmp = RegistrationMode.Facebook; break;
                        // An integer that matches no listed member makes ThrowEnumException raise
                        // an error, so an unknown mode is never stored in the property.
                        default: source.ThrowEnumException(typeof(RegistrationMode), fieldNumber); break; } 
                        (obj).RegistrationMode = tmp;
                    }
                    break;
                case 5:
                    if(obj==null) {obj=new RegistrationRequestDTO();ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    { var val = source.ReadString(); if(val!=null)obj.Username = val; }
                    break;
                // Unknown field numbers are skipped rather than rejected. This lets a newer sender
                // add fields without breaking this reader.
                default:
                    if(obj==null) {obj=new RegistrationRequestDTO();ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
            // A message with no fields at all still yields a new, registered instance rather than
            // null.
            if(obj==null) {obj=new RegistrationRequestDTO();ProtoBuf.ProtoReader.NoteObject(obj, source); }
            return obj;
        }
        /// <summary>
        /// Writes a LoginRequestDTO. Its field numbering differs from the registration request:
        /// LoginMode is field 3 and Password is field 4.
        /// </summary>
        static void Write(LoginRequestDTO obj, global::ProtoBuf.ProtoWriter dest)
        {
            if ((obj.GetType() != typeof(LoginRequestDTO))){ThrowUnexpectedSubtype(typeof(LoginRequestDTO), obj.GetType());}
            {
                string tmp = obj.Email;
                if (tmp != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(tmp, dest);
                }
            }
            {
                string tmp = obj.FacebookAccessToken;
                if (tmp != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(tmp, dest);
                }
            }
            {
                LoginMode val = obj.LoginMode;
                // A LoginMode equal to the enum's default is not written, so a reader that does
                // not set the field leaves its own default in place.
                if (val != default(LoginMode))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
                    switch (val)
                    {
                        case LoginMode.Application: ProtoBuf.ProtoWriter.WriteInt32((int)LoginMode.Application, dest); break;
                        case LoginMode.Facebook: ProtoBuf.ProtoWriter.WriteInt32((int)LoginMode.Facebook, dest); break;
                        default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, val); break;
                    }
                }
            }
            {
                string tmp = obj.Password;
                if (tmp != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(tmp, dest);
                }
            }
        }
        /// <summary>
        /// Reads a LoginRequestDTO using the same lazy-creation and skip-unknown pattern as the
        /// registration reader, with the field numbers of the login writer.
        /// </summary>
        static LoginRequestDTO Read(LoginRequestDTO obj, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1:
                    if(obj==null) {obj=new LoginRequestDTO();ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    { var val = source.ReadString(); if(val!=null)obj.Email = val; }
                    break;
                case 2:
                    if(obj==null) {obj=new LoginRequestDTO();ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    { var val = source.ReadString(); if(val!=null)obj.FacebookAccessToken = val; }
                    break;
                case 3:
                    if(obj==null) {obj=new LoginRequestDTO();ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    { LoginMode tmp = default(LoginMode); switch (fieldNumber = source.ReadInt32()) {
                        case (int)LoginMode.Application: tmp = LoginMode.Application; break;
                        case (int)LoginMode.Facebook: tmp = LoginMode.Facebook; break;
                        default: source.ThrowEnumException(typeof(LoginMode), fieldNumber); break; } 
                        (obj).LoginMode = tmp;
                    }
                    break;
                case 4:
                    if(obj==null) {obj=new LoginRequestDTO();ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    { var val = source.ReadString(); if(val!=null)obj.Password = val; }
                    break;
                default:
                    if(obj==null) {obj=new LoginRequestDTO();ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
            if(obj==null) {obj=new LoginRequestDTO();ProtoBuf.ProtoReader.NoteObject(obj, source); }
            return obj;
        }
        /// <summary>
        /// Writes an InventoryUpdateActionDTO: the action type, a list of context items, the item
        /// entity as a nested message, and the item source.
        /// </summary>
        static void Write(InventoryUpdateActionDTO obj, global::ProtoBuf.ProtoWriter dest)
        {
            if ((obj.GetType() != typeof(InventoryUpdateActionDTO))){ThrowUnexpectedSubtype(typeof(InventoryUpdateActionDTO), obj.GetType());}
            {
                UpdateActionType val = obj.ActionType;
                // Only the nonzero members Add, Move and Delete are written. The zero value,
                // MoveFrom, is left out and reads back as the default.
                if (val != default(UpdateActionType))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
                    switch (val)
                    {
                        case UpdateActionType.Add: ProtoBuf.ProtoWriter.WriteInt32((int)UpdateActionType.Add, dest); break;
                        case UpdateActionType.Move: ProtoBuf.ProtoWriter.WriteInt32((int)UpdateActionType.Move, dest); break;
                        case UpdateActionType.Delete: ProtoBuf.ProtoWriter.WriteInt32((int)UpdateActionType.Delete, dest); break;
                        case UpdateActionType.MoveFrom: ProtoBuf.ProtoWriter.WriteInt32((int)UpdateActionType.MoveFrom, dest); break;
                        default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, val); break;
                    }
                }
            }
            {
                // Each list element is written as its own field-2 entry, the standard packing for
                // a repeated message field. A null or empty list writes nothing.
                IList<AbstractTypeDTO> tmp = obj.Context;
                if (tmp != null) { foreach (AbstractTypeDTO obj0 in tmp) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                    // StartSubItem opens a length-prefixed sub-message that EndSubItem closes. The
                    // element's fields are written in between by the AbstractTypeDTO overload.
                    var tok = ProtoBuf.ProtoWriter.StartSubItem(obj0, dest);
                    Write(obj0, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
                }}
            }
            {
                // The generic entity is written as field 3 through its own Write overload, inside
                // a nested sub-message.
                GenericEntityDTO<string> tmp = obj.ItemDTO;
                if (tmp != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                    var tok = ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
                    Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
                }
            }
            {
                InventoryItemSource val = obj.Source;
                // As with the other enums, the default InventoryItemSource is omitted. Only
                // Rigging, Chest, Room and Bag are accepted otherwise.
                if (val != default(InventoryItemSource))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
                    switch (val)
                    {
                        case InventoryItemSource.Rigging: ProtoBuf.ProtoWriter.WriteInt32((int)InventoryItemSource.Rigging, dest); break;
                        case InventoryItemSource.Chest: ProtoBuf.ProtoWriter.WriteInt32((int)InventoryItemSource.Chest, dest); break;
                        case InventoryItemSource.Room: ProtoBuf.ProtoWriter.WriteInt32((int)InventoryItemSource.Room, dest); break;
                        case InventoryItemSource.Bag: ProtoBuf.ProtoWriter.WriteInt32((int)InventoryItemSource.Bag, dest); break;
                        default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, val); break;
                    }
                }
            }
        }
        /// <summary>
        /// Reads an InventoryUpdateActionDTO. The list and the nested entity are merged into what
        /// obj already holds rather than replaced.
        /// </summary>
        static InventoryUpdateActionDTO Read(InventoryUpdateActionDTO obj, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1:
                    if(obj==null) {obj=new InventoryUpdateActionDTO();ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    { UpdateActionType tmp = default(UpdateActionType); switch (fieldNumber = source.ReadInt32()) {
                        case (int)UpdateActionType.Add: tmp = UpdateActionType.Add; break;
                        case (int)UpdateActionType.Move: tmp = UpdateActionType.Move; break;
                        case (int)UpdateActionType.Delete: tmp = UpdateActionType.Delete; break;
                        case (int)UpdateActionType.MoveFrom: tmp = UpdateActionType.MoveFrom; break;
                        default: source.ThrowEnumException(typeof(UpdateActionType), fieldNumber); break; } 
                        (obj).ActionType = tmp;
                    }
                    break;
                case 2:
                    if(obj==null) {obj=new InventoryUpdateActionDTO();ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    { var oldVal = obj.Context;
                        // An existing Context list is reused and appended to, so reading into a
                        // populated object adds items after the ones it already has. A new List is
                        // made only when the property is null.
                        IList<AbstractTypeDTO> tmpVal = oldVal; if (tmpVal == null) { tmpVal = new List<AbstractTypeDTO>(); }
                        // The current field number is saved so the loop below can check whether
                        // the following header repeats it.
                        fieldNumber = source.FieldNumber;
                        // The loop consumes every consecutive field-2 entry at once. Each element
                        // is read as an AbstractTypeDTO starting from null. TryReadFieldHeader
                        // moves forward only when the next header carries the same number, for
                        // example three back-to-back field-2 entries give three appended items.
                        do { var token = ProtoBuf.ProtoReader.StartSubItem(source); var val = Read((AbstractTypeDTO)null, source); ProtoBuf.ProtoReader.EndSubItem(token, source); tmpVal.Add(val); } while (source.TryReadFieldHeader(fieldNumber));
                        // The property is assigned only when a new list was made. An existing list
                        // was already changed in place.
                        if(!ReferenceEquals(oldVal, tmpVal))obj.Context = tmpVal;
                    }
                    break;
                case 3:
                    if(obj==null) {obj=new InventoryUpdateActionDTO();ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    { var tmpVal = obj.ItemDTO; var token = ProtoBuf.ProtoReader.StartSubItem(source); var val = Read(tmpVal, source); ProtoBuf.ProtoReader.EndSubItem(token, source);
                    if(val!=null)obj.ItemDTO = val;
                    }
                    break;
                case 4:
                    if(obj==null) {obj=new InventoryUpdateActionDTO();ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    { InventoryItemSource tmp = default(InventoryItemSource); switch (fieldNumber = source.ReadInt32()) {
                        case (int)InventoryItemSource.Rigging: tmp = InventoryItemSource.Rigging; break;
                        case (int)InventoryItemSource.Chest: tmp = InventoryItemSource.Chest; break;
                        case (int)InventoryItemSource.Room: tmp = InventoryItemSource.Room; break;
                        case (int)InventoryItemSource.Bag: tmp = InventoryItemSource.Bag; break;
                        default: source.ThrowEnumException(typeof(InventoryItemSource), fieldNumber); break; } 
                        (obj).Source = tmp;
                    }
                    break;
                default:
                    if(obj==null) {obj=new InventoryUpdateActionDTO();ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
            if(obj==null) {obj=new InventoryUpdateActionDTO();ProtoBuf.ProtoReader.NoteObject(obj, source); }
            return obj;
        }
        /// <summary>
        /// Writes FighterStatsDTO as four short values, fields 1 to 4, each encoded as a varint.
        /// </summary>
        static void Write(FighterStatsDTO obj, global::ProtoBuf.ProtoWriter dest)
        {
            if ((obj.GetType() != typeof(FighterStatsDTO))){ThrowUnexpectedSubtype(typeof(FighterStatsDTO), obj.GetType());}
            {
                short val = obj.BlueStones;
                // Zero values are omitted. For example, HitPoints = 0 produces no field 3, and the
                // reader leaves the property at whatever the instance already holds.
                if (val != default(short))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt16(val, dest);
                }
            }
            {
                short val = obj.GreenStones;
                if (val != default(short))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt16(val, dest);
                }
            }
            {
                short val = obj.HitPoints;
                if (val != default(short))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt16(val, dest);
                }
            }
            {
                short val = obj.RedStones;
                if (val != default(short))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt16(val, dest);
                }
            }
        }
        /// <summary>
        /// Reads FighterStatsDTO. Each short read is assigned without a null check, since value
        /// types have no null case.
        /// </summary>
        static FighterStatsDTO Read(FighterStatsDTO obj, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1:
                    if(obj==null) {obj=new FighterStatsDTO();ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    { var val = source.ReadInt16(); (obj).BlueStones = val; }
                    break;
                case 2:
                    if(obj==null) {obj=new FighterStatsDTO();ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    { var val = source.ReadInt16(); (obj).GreenStones = val; }
                    break;
                case 3:
                    if(obj==null) {obj=new FighterStatsDTO();ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    { var val = source.ReadInt16(); (obj).HitPoints = val; }
                    break;
                case 4:
                    if(obj==null) {obj=new FighterStatsDTO();ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    { var val = source.ReadInt16(); (obj).RedStones = val; }
                    break;
                default:
                    if(obj==null) {obj=new FighterStatsDTO();ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
            if(obj==null) {obj=new FighterStatsDTO();ProtoBuf.ProtoReader.NoteObject(obj, source); }
            return obj;
        }
        /// <summary>
        /// Writes a BattleStatsDTO. If the object is one of the four known subtypes, that subtype's
        /// own fields go first in a sub-message under field 100 to 103. The shared ClientStats and
        /// EnemyStats fields follow for every case.
        /// </summary>
        static void Write(BattleStatsDTO obj, global::ProtoBuf.ProtoWriter dest)
        {
            // The is-checks run in order and the first match wins. If one listed subtype derived
            // from another, its position in this chain would decide which field number it gets.
            if(obj is global::renbeMex.iPet.Common.DataContracts.BattleStateDTO)
            {
                // Field 100 with the String type gives the header (100 << 3) | 2 = 802, which
                // takes two bytes as a varint.
                ProtoBuf.ProtoWriter.WriteFieldHeader(100, ProtoBuf.WireType.String, dest);
                // StartSubItem is given null here, unlike the base-field writes that pass the item
                // being written.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write((global::renbeMex.iPet.Common.DataContracts.BattleStateDTO)obj, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
            else if(obj is global::renbeMex.iPet.Common.DataContracts.CollectBattleObjectsDTO)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write((global::renbeMex.iPet.Common.DataContracts.CollectBattleObjectsDTO)obj, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
            else if(obj is global::renbeMex.iPet.Common.DataContracts.UseBattleSkillDTO)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(102, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write((global::renbeMex.iPet.Common.DataContracts.UseBattleSkillDTO)obj, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
            else if(obj is global::renbeMex.iPet.Common.DataContracts.UseBattleItemDTO)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(103, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write((global::renbeMex.iPet.Common.DataContracts.UseBattleItemDTO)obj, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
            else
            {
            // An instance that is not one of the listed subtypes must be exactly BattleStatsDTO.
            // Any other subclass throws before any base field is written.
            if ((obj.GetType() != typeof(BattleStatsDTO))){ThrowUnexpectedSubtype(typeof(BattleStatsDTO), obj.GetType());}
            }
            {
                // The base fields come after the subtype block, so on the wire the subtype
                // sub-message comes before fields 1 and 2.
                FighterStatsDTO tmp = obj.ClientStats;
                if (tmp != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                    var tok = ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
                    Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
                }
            }
            {
                // EnemyStats is written as field 2 in the same nested form as ClientStats, and is
                // omitted when null.
                FighterStatsDTO tmp = obj.EnemyStats;
                if (tmp != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                    var tok = ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
                    Write(tmp, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
                }
            }
        }
    }
}
