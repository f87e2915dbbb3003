/*
 * Converts battle-related data objects to and from the protobuf wire format through protobuf-net's
 * ProtoWriter and ProtoReader. Each Write method first refuses any object whose runtime type is
 * not exactly the type it handles, then emits only non-null and non-zero members as numbered
 * fields. Each Read method pulls field headers until the reader returns 0, creates its target on
 * the first ordinary field and registers it with NoteObject, skips unknown field numbers, and
 * returns a new default object even for an empty message. Nested objects are framed by a
 * StartSubItem token that is handed back to EndSubItem around the nested Read or Write, and
 * BattleStatsDTO subtypes travel inside sub-items numbered 100 to 103.
 */
namespace renbeMex.iPet.Common
{
  using System;
  using System.Collections.Generic;
  using ProtoBuf;
  using ProtoBuf.Meta;
  sealed public partial class DataSerializer : TypeModel
  {
    /// <summary>
    /// Reads a BattleStatsDTO or one of its subtypes. Fields 1 and 2 pass the current ClientStats
    /// or EnemyStats to the matching Read overload so it can fill that object in place, and the old
    /// value is kept when that Read returns null. Fields 100 to 103 hold a subtype's own fields in
    /// a nested sub-item; the subtype Read's result replaces instance, so any base fields 1 and 2
    /// that follow are stored on that subtype object.
    /// </summary>
    private static renbeMex.iPet.Common.DataContracts.BattleStatsDTO Read(renbeMex.iPet.Common.DataContracts.BattleStatsDTO instance, ProtoReader reader)
    {
      int fieldNumber;
      // ReadFieldHeader returns 0 at the end of the current message or sub-item, which is what
      // ends this loop.
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 1:
          {
            if (instance == null)
            {
              instance = new renbeMex.iPet.Common.DataContracts.BattleStatsDTO();
              ProtoReader.NoteObject(instance, reader);
            }
            var tmp = instance.ClientStats;
            SubItemToken subItemToken = ProtoReader.StartSubItem(reader);
            var tmp2 = Read(tmp, reader);
            ProtoReader.EndSubItem(subItemToken, reader);
            if (tmp2 != null)
              instance.ClientStats = tmp2;
            continue;
          }
          case 2:
          {
            if (instance == null)
            {
              instance = new renbeMex.iPet.Common.DataContracts.BattleStatsDTO();
              ProtoReader.NoteObject(instance, reader);
            }
            var tmp = instance.EnemyStats;
            SubItemToken subItemToken = ProtoReader.StartSubItem(reader);
            var tmp2 = Read(tmp, reader);
            ProtoReader.EndSubItem(subItemToken, reader);
            if (tmp2 != null)
              instance.EnemyStats = tmp2;
            continue;
          }
          case 100:
          {
            // This cast succeeds only while instance is still null or already a BattleStateDTO;
            // with null, the subtype Read builds a new object. If field 1, field 2 or an unknown
            // field came first, instance is already a plain BattleStatsDTO and the cast throws
            // InvalidCastException, so the subtype field has to precede the base fields. Cases 101
            // to 103 below follow the same rule for their own subtypes.
            renbeMex.iPet.Common.DataContracts.BattleStateDTO subItem = (renbeMex.iPet.Common.DataContracts.BattleStateDTO)instance;
            SubItemToken token = ProtoReader.StartSubItem(reader);
            
            instance = Read(subItem, reader);
            
            ProtoReader.EndSubItem(token, reader);
            continue;
          }
          case 101:
          {
            renbeMex.iPet.Common.DataContracts.CollectBattleObjectsDTO subItem = (renbeMex.iPet.Common.DataContracts.CollectBattleObjectsDTO)instance;
            SubItemToken token = ProtoReader.StartSubItem(reader);
            
            instance = Read(subItem, reader);
            
            ProtoReader.EndSubItem(token, reader);
            continue;
          }
          case 102:
          {
            renbeMex.iPet.Common.DataContracts.UseBattleSkillDTO subItem = (renbeMex.iPet.Common.DataContracts.UseBattleSkillDTO)instance;
            SubItemToken token = ProtoReader.StartSubItem(reader);
            
            instance = Read(subItem, reader);
            
            ProtoReader.EndSubItem(token, reader);
            continue;
          }
          case 103:
          {
            renbeMex.iPet.Common.DataContracts.UseBattleItemDTO subItem = (renbeMex.iPet.Common.DataContracts.UseBattleItemDTO)instance;
            SubItemToken token = ProtoReader.StartSubItem(reader);
            
            instance = Read(subItem, reader);
            
            ProtoReader.EndSubItem(token, reader);
            continue;
          }
          default:
          {
            // Creating the instance before skipping means a message holding only unknown fields
            // still yields a BattleStatsDTO rather than null.
            if (instance == null)
            {
              instance = new renbeMex.iPet.Common.DataContracts.BattleStatsDTO();
              ProtoReader.NoteObject(instance, reader);
            }
            reader.SkipField();
            continue;
          }
        }
      if (instance == null)
      {
        instance = new renbeMex.iPet.Common.DataContracts.BattleStatsDTO();
        ProtoReader.NoteObject(instance, reader);
      }
      return instance;
    }
    /// <summary>
    /// Writes only BattleStateDTO's own fields 101 and 102, each left out when null. EnemyPet goes
    /// through the GenericEntityDTO&lt;string&gt; writer, so only the members that writer emits
    /// reach the wire.
    /// </summary>
    private static void Write(renbeMex.iPet.Common.DataContracts.BattleStateDTO instance, ProtoWriter dest)
    {
      if (instance.GetType() != typeof(renbeMex.iPet.Common.DataContracts.BattleStateDTO))
        TypeModel.ThrowUnexpectedSubtype(typeof(renbeMex.iPet.Common.DataContracts.BattleStateDTO), instance.GetType());
      var tmp1 = instance.EnemyPet;
      if (tmp1 != null)
      {
        // Wire type String marks a length-prefixed nested message; the StartSubItem/EndSubItem
        // pair produces that prefix around the pet's fields.
        ProtoWriter.WriteFieldHeader(101, WireType.String, dest);
        SubItemToken token = ProtoWriter.StartSubItem(tmp1, dest);
        Write((renbeMex.iPet.Common.DataContracts.GenericEntityDTO<string>)tmp1, dest);
        ProtoWriter.EndSubItem(token, dest);
      }
      if (instance.Match3Grid != null)
      {
        renbeMex.iPet.Common.DataContracts.BattleObjectKind[] arr = instance.Match3Grid;
        ProtoWriter.WriteFieldHeader(102, WireType.String, dest);
        SubItemToken token = ProtoWriter.StartSubItem(arr, dest);
        // SetPackedField makes the writer treat the per-element Variant headers for field 102
        // below as part of one packed block, so they are not emitted one by one. A 3-tile grid
        // becomes one header, one length and three varints.
        ProtoWriter.SetPackedField(102, dest);
        for (int i = 0; i < arr.Length; i++)
        {
          var tmp = arr[i];
          ProtoWriter.WriteFieldHeader(102, WireType.Variant, dest);
          // Each tile kind is checked before it is written. Any value other than RedStone, GreenStone,
          // BlueStone or Skull throws, so no unknown kind is ever sent. An empty array still writes an
          // empty packed block.
          switch (tmp)
          {
            case renbeMex.iPet.Common.DataContracts.BattleObjectKind.RedStone:
              ProtoWriter.WriteInt32((int)renbeMex.iPet.Common.DataContracts.BattleObjectKind.RedStone, dest);
              break;
            case renbeMex.iPet.Common.DataContracts.BattleObjectKind.GreenStone:
              ProtoWriter.WriteInt32((int)renbeMex.iPet.Common.DataContracts.BattleObjectKind.GreenStone, dest);
              break;
            case renbeMex.iPet.Common.DataContracts.BattleObjectKind.BlueStone:
              ProtoWriter.WriteInt32((int)renbeMex.iPet.Common.DataContracts.BattleObjectKind.BlueStone, dest);
              break;
            case renbeMex.iPet.Common.DataContracts.BattleObjectKind.Skull:
              ProtoWriter.WriteInt32((int)renbeMex.iPet.Common.DataContracts.BattleObjectKind.Skull, dest);
              break;
            default:
              ProtoWriter.ThrowEnumException(dest, tmp);
              break;
          }
        }
        ProtoWriter.EndSubItem(token, dest);
      }
    }
    /// <summary>
    /// Reads the BattleStateDTO fields found inside the subtype sub-item. Field 101 starts from the
    /// current EnemyPet and is read through the GenericEntityDTO&lt;string&gt; reader. Its result
    /// must be a PetDTO, or the cast throws.
    /// </summary>
    private static renbeMex.iPet.Common.DataContracts.BattleStateDTO Read(renbeMex.iPet.Common.DataContracts.BattleStateDTO instance, ProtoReader reader)
    {
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 101:
          {
            if (instance == null)
            {
              instance = new renbeMex.iPet.Common.DataContracts.BattleStateDTO();
              ProtoReader.NoteObject(instance, reader);
            }
            var tmp = instance.EnemyPet;
            SubItemToken subItemToken = ProtoReader.StartSubItem(reader);
            var tmp2 = (renbeMex.iPet.Common.DataContracts.PetDTO)Read((renbeMex.iPet.Common.DataContracts.GenericEntityDTO<string>)tmp, reader);
            ProtoReader.EndSubItem(subItemToken, reader);
            if (tmp2 != null)
              instance.EnemyPet = tmp2;
            continue;
          }
          case 102:
          {
            if (instance == null)
            {
              instance = new renbeMex.iPet.Common.DataContracts.BattleStateDTO();
              ProtoReader.NoteObject(instance, reader);
            }
            var tmp = instance.Match3Grid;
            // Tiles are gathered in a temporary list first, because their count is only known once
            // the packed block or the run of repeated fields ends.
            List<renbeMex.iPet.Common.DataContracts.BattleObjectKind> list = new List<renbeMex.iPet.Common.DataContracts.BattleObjectKind>();
            int oldLen;
            // Both encodings of the repeated enum are accepted: a packed block (wire type String)
            // or one Variant field per tile. In the unpacked form, TryReadFieldHeader consumes the
            // following headers only while they carry the same field number, leaving the first
            // different header for the outer loop.
            if (reader.WireType != WireType.String)
            {
              fieldNumber = reader.FieldNumber;
              do
              {
                list.Add(ReadBattleObjectKind(reader));
              }
              while (reader.TryReadFieldHeader(fieldNumber));
            }
            else
            {
              SubItemToken token = ProtoReader.StartSubItem(reader);
              // HasSubValue stays true while bytes remain in the packed block, so an empty block
              // leaves the list empty.
              while (ProtoReader.HasSubValue(WireType.Variant, reader))
              {
                list.Add(ReadBattleObjectKind(reader));
              }
              ProtoReader.EndSubItem(token, reader);
            }
            renbeMex.iPet.Common.DataContracts.BattleObjectKind[] oldArr = tmp;
            // New tiles are appended to any grid already present rather than replacing it. With 3
            // old tiles and 2 read, Array.Resize grows the array to 5 and CopyTo fills indices 3
            // and 4. With no old grid and an empty block, Array.Resize creates a zero-length
            // array, so Match3Grid becomes empty rather than null.
            oldLen = oldArr?.Length ?? 0;
            Array.Resize(ref oldArr, oldLen + list.Count);
            list.CopyTo(oldArr, oldLen);
            renbeMex.iPet.Common.DataContracts.BattleObjectKind[] tmp2 = oldArr;
            if (oldArr != null)
              instance.Match3Grid = tmp2;
            continue;
          }
          default:
          {
            if (instance == null)
            {
              instance = new renbeMex.iPet.Common.DataContracts.BattleStateDTO();
              ProtoReader.NoteObject(instance, reader);
            }
            reader.SkipField();
            continue;
          }
        }
      if (instance == null)
      {
        instance = new renbeMex.iPet.Common.DataContracts.BattleStateDTO();
        ProtoReader.NoteObject(instance, reader);
      }
      return instance;
    }
    /// <summary>
    /// Reads one varint and returns it as a BattleObjectKind only when it equals RedStone,
    /// GreenStone, BlueStone or Skull. Any other number goes to ThrowEnumException, so no unlisted
    /// kind is ever stored in a grid. This matches the check the BattleStateDTO writer applies
    /// before sending.
    /// </summary>
    private static renbeMex.iPet.Common.DataContracts.BattleObjectKind ReadBattleObjectKind(ProtoReader reader)
    {
      int value = reader.ReadInt32();
      switch ((renbeMex.iPet.Common.DataContracts.BattleObjectKind)value)
      {
        case renbeMex.iPet.Common.DataContracts.BattleObjectKind.RedStone:
        case renbeMex.iPet.Common.DataContracts.BattleObjectKind.GreenStone:
        case renbeMex.iPet.Common.DataContracts.BattleObjectKind.BlueStone:
        case renbeMex.iPet.Common.DataContracts.BattleObjectKind.Skull:
          break;
        default:
          reader.ThrowEnumException(typeof(renbeMex.iPet.Common.DataContracts.BattleObjectKind), value);
          break;
      }
      return (renbeMex.iPet.Common.DataContracts.BattleObjectKind)value;
    }
    /// <summary>
    /// Writes Skill as field 101 through the GenericEntityDTO&lt;string&gt; writer and ContextData
    /// as field 102 through the Write overload for its own type. Each is left out when null, and
    /// both are framed as length-prefixed nested messages.
    /// </summary>
    private static void Write(renbeMex.iPet.Common.DataContracts.UseBattleSkillDTO instance, ProtoWriter dest)
    {
      if (instance.GetType() != typeof(renbeMex.iPet.Common.DataContracts.UseBattleSkillDTO))
        TypeModel.ThrowUnexpectedSubtype(typeof(renbeMex.iPet.Common.DataContracts.UseBattleSkillDTO), instance.GetType());
      var tmp1 = instance.Skill;
      if (tmp1 != null)
      {
        ProtoWriter.WriteFieldHeader(101, WireType.String, dest);
        SubItemToken token = ProtoWriter.StartSubItem(tmp1, dest);
        Write((renbeMex.iPet.Common.DataContracts.GenericEntityDTO<string>)tmp1, dest);
        ProtoWriter.EndSubItem(token, dest);
      }
      var tmp2 = instance.ContextData;
      if (tmp2 != null)
      {
        ProtoWriter.WriteFieldHeader(102, WireType.String, dest);
        SubItemToken token = ProtoWriter.StartSubItem(tmp2, dest);
        Write(tmp2, dest);
        ProtoWriter.EndSubItem(token, dest);
      }
    }
    /// <summary>
    /// Field 101 starts from the current Skill and is read through the
    /// GenericEntityDTO&lt;string&gt; reader. The result must come back as a SkillDTO for the cast
    /// to succeed. Field 102 passes the existing ContextData in, so that nested Read can update it
    /// in place.
    /// </summary>
    private static renbeMex.iPet.Common.DataContracts.UseBattleSkillDTO Read(renbeMex.iPet.Common.DataContracts.UseBattleSkillDTO instance, ProtoReader reader)
    {
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 101:
          {
            if (instance == null)
            {
              instance = new renbeMex.iPet.Common.DataContracts.UseBattleSkillDTO();
              ProtoReader.NoteObject(instance, reader);
            }
            var tmp = instance.Skill;
            SubItemToken subItemToken = ProtoReader.StartSubItem(reader);
            var tmp2 = (renbeMex.iPet.Common.DataContracts.SkillDTO)Read((renbeMex.iPet.Common.DataContracts.GenericEntityDTO<string>)tmp, reader);
            ProtoReader.EndSubItem(subItemToken, reader);
            if (tmp2 != null)
              instance.Skill = tmp2;
            continue;
          }
          case 102:
          {
            if (instance == null)
            {
              instance = new renbeMex.iPet.Common.DataContracts.UseBattleSkillDTO();
              ProtoReader.NoteObject(instance, reader);
            }
            var tmp = instance.ContextData;
            SubItemToken subItemToken = ProtoReader.StartSubItem(reader);
            var tmp2 = Read(tmp, reader);
            ProtoReader.EndSubItem(subItemToken, reader);
            if (tmp2 != null)
              instance.ContextData = tmp2;
            continue;
          }
          default:
          {
            if (instance == null)
            {
              instance = new renbeMex.iPet.Common.DataContracts.UseBattleSkillDTO();
              ProtoReader.NoteObject(instance, reader);
            }
            reader.SkipField();
            continue;
          }
        }
      if (instance == null)
      {
        instance = new renbeMex.iPet.Common.DataContracts.UseBattleSkillDTO();
        ProtoReader.NoteObject(instance, reader);
      }
      return instance;
    }
    /// <summary>
    /// ItemId is the only member written, as a length-prefixed UTF-8 string in field 101. A null
    /// ItemId writes nothing, while an empty string is still sent with length 0.
    /// </summary>
    private static void Write(renbeMex.iPet.Common.DataContracts.UseBattleItemDTO instance, ProtoWriter dest)
    {
      if (instance.GetType() != typeof(renbeMex.iPet.Common.DataContracts.UseBattleItemDTO))
        TypeModel.ThrowUnexpectedSubtype(typeof(renbeMex.iPet.Common.DataContracts.UseBattleItemDTO), instance.GetType());
      var tmp1 = instance.ItemId;
      if (tmp1 != null)
      {
        ProtoWriter.WriteFieldHeader(101, WireType.String, dest);
        ProtoWriter.WriteString(tmp1, dest);
      }
    }
    private static renbeMex.iPet.Common.DataContracts.UseBattleItemDTO Read(renbeMex.iPet.Common.DataContracts.UseBattleItemDTO instance, ProtoReader reader)
    {
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 101:
          {
            if (instance == null)
            {
              instance = new renbeMex.iPet.Common.DataContracts.UseBattleItemDTO();
              ProtoReader.NoteObject(instance, reader);
            }
            var tmp = reader.ReadString();
            // When field 101 is absent, ItemId keeps the value the object already had, which for a
            // new UseBattleItemDTO is whatever its constructor leaves.
            if (tmp != null)
              instance.ItemId = tmp;
            continue;
          }
          default:
          {
            if (instance == null)
            {
              instance = new renbeMex.iPet.Common.DataContracts.UseBattleItemDTO();
              ProtoReader.NoteObject(instance, reader);
            }
            reader.SkipField();
            continue;
          }
        }
      if (instance == null)
      {
        instance = new renbeMex.iPet.Common.DataContracts.UseBattleItemDTO();
        ProtoReader.NoteObject(instance, reader);
      }
      return instance;
    }
    /// <summary>
    /// Writes the single swap as a nested message in field 101, left out entirely when
    /// BattleObjectsSwap is null.
    /// </summary>
    private static void Write(renbeMex.iPet.Common.DataContracts.CollectBattleObjectsDTO instance, ProtoWriter dest)
    {
      if (instance.GetType() != typeof(renbeMex.iPet.Common.DataContracts.CollectBattleObjectsDTO))
        TypeModel.ThrowUnexpectedSubtype(typeof(renbeMex.iPet.Common.DataContracts.CollectBattleObjectsDTO), instance.GetType());
      var tmp1 = instance.BattleObjectsSwap;
      if (tmp1 != null)
      {
        ProtoWriter.WriteFieldHeader(101, WireType.String, dest);
        SubItemToken token = ProtoWriter.StartSubItem(tmp1, dest);
        Write(tmp1, dest);
        ProtoWriter.EndSubItem(token, dest);
      }
    }
    private static renbeMex.iPet.Common.DataContracts.CollectBattleObjectsDTO Read(renbeMex.iPet.Common.DataContracts.CollectBattleObjectsDTO instance, ProtoReader reader)
    {
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 101:
          {
            if (instance == null)
            {
              instance = new renbeMex.iPet.Common.DataContracts.CollectBattleObjectsDTO();
              ProtoReader.NoteObject(instance, reader);
            }
            var tmp = instance.BattleObjectsSwap;
            SubItemToken subItemToken = ProtoReader.StartSubItem(reader);
            // The current BattleObjectsSwap is passed in, so a repeated field 101 overwrites the
            // coordinates it carries on the same swap object. Coordinates it omits keep their
            // earlier values.
            var tmp2 = Read(tmp, reader);
            ProtoReader.EndSubItem(subItemToken, reader);
            if (tmp2 != null)
              instance.BattleObjectsSwap = tmp2;
            continue;
          }
          default:
          {
            if (instance == null)
            {
              instance = new renbeMex.iPet.Common.DataContracts.CollectBattleObjectsDTO();
              ProtoReader.NoteObject(instance, reader);
            }
            reader.SkipField();
            continue;
          }
        }
      if (instance == null)
      {
        instance = new renbeMex.iPet.Common.DataContracts.CollectBattleObjectsDTO();
        ProtoReader.NoteObject(instance, reader);
      }
      return instance;
    }
    /// <summary>
    /// Writes X1, X2, Y1 and Y2 as varint fields 1 to 4, leaving out any that are 0. For X1=0,
    /// X2=1, Y1=3, Y2=3 only fields 2, 3 and 4 are sent, and the reader relies on a new object's X1
    /// being 0 to restore it.
    /// </summary>
    private static void Write(renbeMex.iPet.Common.DataContracts.BattleObjectsSwapDTO instance, ProtoWriter dest)
    {
      if (instance.GetType() != typeof(renbeMex.iPet.Common.DataContracts.BattleObjectsSwapDTO))
        TypeModel.ThrowUnexpectedSubtype(typeof(renbeMex.iPet.Common.DataContracts.BattleObjectsSwapDTO), instance.GetType());
      var tmp1 = instance.X1;
      if (tmp1 != (byte)(default(byte)))
      {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteByte((byte)tmp1, dest);
      }
      var tmp2 = instance.X2;
      if (tmp2 != (byte)(default(byte)))
      {
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteByte((byte)tmp2, dest);
      }
      var tmp3 = instance.Y1;
      if (tmp3 != (byte)(default(byte)))
      {
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoWriter.WriteByte((byte)tmp3, dest);
      }
      var tmp4 = instance.Y2;
      if (tmp4 != (byte)(default(byte)))
      {
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
        ProtoWriter.WriteByte((byte)tmp4, dest);
      }
    }
    /// <summary>
    /// Each field overwrites its coordinate directly. A coordinate missing from the stream stays
    /// unchanged, so reading into an existing object keeps the old value for any coordinate the
    /// sender left out as 0.
    /// </summary>
    private static renbeMex.iPet.Common.DataContracts.BattleObjectsSwapDTO Read(renbeMex.iPet.Common.DataContracts.BattleObjectsSwapDTO instance, ProtoReader reader)
    {
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 1:
          {
            if (instance == null)
            {
              instance = new renbeMex.iPet.Common.DataContracts.BattleObjectsSwapDTO();
              ProtoReader.NoteObject(instance, reader);
            }
            instance.X1 = reader.ReadByte();
            continue;
          }
          case 2:
          {
            if (instance == null)
            {
              instance = new renbeMex.iPet.Common.DataContracts.BattleObjectsSwapDTO();
              ProtoReader.NoteObject(instance, reader);
            }
            instance.X2 = reader.ReadByte();
            continue;
          }
          case 3:
          {
            if (instance == null)
            {
              instance = new renbeMex.iPet.Common.DataContracts.BattleObjectsSwapDTO();
              ProtoReader.NoteObject(instance, reader);
            }
            instance.Y1 = reader.ReadByte();
            continue;
          }
          case 4:
          {
            if (instance == null)
            {
              instance = new renbeMex.iPet.Common.DataContracts.BattleObjectsSwapDTO();
              ProtoReader.NoteObject(instance, reader);
            }
            instance.Y2 = reader.ReadByte();
            continue;
          }
          default:
          {
            if (instance == null)
            {
              instance = new renbeMex.iPet.Common.DataContracts.BattleObjectsSwapDTO();
              ProtoReader.NoteObject(instance, reader);
            }
            reader.SkipField();
            continue;
          }
        }
      if (instance == null)
      {
        instance = new renbeMex.iPet.Common.DataContracts.BattleObjectsSwapDTO();
        ProtoReader.NoteObject(instance, reader);
      }
      return instance;
    }
    /// <summary>
    /// Protobuf has no native decimal type, so BclHelpers.WriteDecimal writes Latitude and
    /// Longitude each as a small nested message, hence wire type String. A coordinate of exactly 0,
    /// such as a point on the equator or the prime meridian, is not written at all.
    /// </summary>
    private static void Write(renbeMex.iPet.Common.DataContracts.GeoLocationDTO instance, ProtoWriter dest)
    {
      if (instance.GetType() != typeof(renbeMex.iPet.Common.DataContracts.GeoLocationDTO))
        TypeModel.ThrowUnexpectedSubtype(typeof(renbeMex.iPet.Common.DataContracts.GeoLocationDTO), instance.GetType());
      var tmp1 = instance.Latitude;
      if (tmp1 != (0))
      {
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        BclHelpers.WriteDecimal(tmp1, dest);
      }
      var tmp2 = instance.Longitude;
      if (tmp2 != (0))
      {
        ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
        BclHelpers.WriteDecimal(tmp2, dest);
      }
    }
    /// <summary>
    /// BclHelpers.ReadDecimal consumes the nested decimal message that WriteDecimal produced for
    /// field 1 or 2. An omitted coordinate keeps the value the instance already held.
    /// </summary>
    private static renbeMex.iPet.Common.DataContracts.GeoLocationDTO Read(renbeMex.iPet.Common.DataContracts.GeoLocationDTO instance, ProtoReader reader)
    {
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 1:
          {
            if (instance == null)
            {
              instance = new renbeMex.iPet.Common.DataContracts.GeoLocationDTO();
              ProtoReader.NoteObject(instance, reader);
            }
            instance.Latitude = BclHelpers.ReadDecimal(reader);
            continue;
          }
          case 2:
          {
            if (instance == null)
            {
              instance = new renbeMex.iPet.Common.DataContracts.GeoLocationDTO();
              ProtoReader.NoteObject(instance, reader);
            }
            instance.Longitude = BclHelpers.ReadDecimal(reader);
            continue;
          }
          default:
          {
            if (instance == null)
            {
              instance = new renbeMex.iPet.Common.DataContracts.GeoLocationDTO();
              ProtoReader.NoteObject(instance, reader);
            }
            reader.SkipField();
            continue;
          }
        }
      if (instance == null)
      {
        instance = new renbeMex.iPet.Common.DataContracts.GeoLocationDTO();
        ProtoReader.NoteObject(instance, reader);
      }
      return instance;
    }
    /// <summary>
    /// Writes Pet as nested field 1 through the GenericEntityDTO&lt;string&gt; writer, then Points
    /// and Position as varint fields 2 and 3. Each is left out when null or 0, so a rating of 0
    /// points at position 0 sends only the pet. A negative Points or Position is written by
    /// WriteInt32 as a ten-byte varint, as standard protobuf int32 encoding does.
    /// </summary>
    private static void Write(renbeMex.iPet.Common.DataContracts.LabGameRatingDTO instance, ProtoWriter dest)
    {
      if (instance.GetType() != typeof(renbeMex.iPet.Common.DataContracts.LabGameRatingDTO))
        TypeModel.ThrowUnexpectedSubtype(typeof(renbeMex.iPet.Common.DataContracts.LabGameRatingDTO), instance.GetType());
      var tmp1 = instance.Pet;
      if (tmp1 != null)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        SubItemToken token = ProtoWriter.StartSubItem(tmp1, dest);
        Write((renbeMex.iPet.Common.DataContracts.GenericEntityDTO<string>)tmp1, dest);
        ProtoWriter.EndSubItem(token, dest);
      }
      var tmp2 = instance.Points;
      if (tmp2 != (System.Int32)(default(System.Int32)))
      {
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(tmp2, dest);
      }
      var tmp3 = instance.Position;
      if (tmp3 != (System.Int32)(default(System.Int32)))
      {
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoWriter.WriteInt32(tmp3, dest);
      }
    }
  }
}
