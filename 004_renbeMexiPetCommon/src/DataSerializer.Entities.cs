/*
 * Reads and writes pet, user, house-item, rig-item, skill and product data contracts in the
 * protocol-buffer wire format, using protobuf-net's ProtoReader and ProtoWriter. Each Read
 * overload loops over field headers and switches on the field number. It fills either the object
 * passed in or one it creates on the first field, so passing an existing instance merges new data
 * into it. Each Write overload first rejects subtypes, then emits only fields that are non-null or
 * non-default, in ascending field order. Nested items are framed with StartSubItem/EndSubItem
 * tokens and handed to other Read and Write overloads of this partial class.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using renbeMex.iPet.Common.DataContracts;

namespace renbeMex.iPet.Common{

/// <summary>Provides protocol-buffer serialization capability for concrete, attributed types.</summary>
public sealed partial class DataSerializer : TypeModel
{
/// <summary>
/// Decodes a PetDTO, merging into value when one is passed. Fields 2, 3, 6, 10, 11 and 12 are
/// repeated sub-messages appended to lists, 7 is a repeated string list, 4, 9 and 14 are 32-bit
/// integers, and 5, 8 and 13 are strings.
/// </summary>
private static renbeMex.iPet.Common.DataContracts.PetDTO Read(renbeMex.iPet.Common.DataContracts.PetDTO value, ProtoBuf.ProtoReader source)
{
int fieldNumber;
// ReadFieldHeader yields 0 at the end of the current message or sub-item, so the loop stops there;
// each positive number selects one case.
while ((fieldNumber = source.ReadFieldHeader()) > 0)
{
switch (fieldNumber)
{
case 2: {
// The instance is created lazily on the first field read and registered with the reader through
// NoteObject before any data goes into it.
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.PetDTO(); ProtoReader.NoteObject(value, source); }
// Starting from the existing Bag means a merge, or a later non-adjacent run of field 2, appends to
// the list rather than replacing it; a new list is made only when Bag is null.
var arr = value.Bag;
var oldVal = arr;
if(arr == null) arr = new System.Collections.Generic.List<renbeMex.iPet.Common.DataContracts.RigItemDTO>();
var field = source.FieldNumber;
// Consumes one run of adjacent field-2 entries. Each entry is framed as a sub-item, decoded by the
// GenericEntityDTO<string> reader and cast to RigItemDTO, and the loop repeats while the next
// header is again field 2. If that reader returns some other subtype, the cast throws
// InvalidCastException. For example, three adjacent Bag entries are read in this single pass and
// add three items.
do { var tok = ProtoReader.StartSubItem(source); var item = (renbeMex.iPet.Common.DataContracts.RigItemDTO)Read((renbeMex.iPet.Common.DataContracts.GenericEntityDTO<string>)null, source); ProtoReader.EndSubItem(tok, source); arr.Add(item); } while (source.TryReadFieldHeader(field));
// Assigns only when a fresh list was created here; an existing list has already been filled in
// place.
if(oldVal != arr) value.Bag = arr;
    break; }
case 3: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.PetDTO(); ProtoReader.NoteObject(value, source); }
var arr = value.Chest;
var oldVal = arr;
if(arr == null) arr = new System.Collections.Generic.List<renbeMex.iPet.Common.DataContracts.ChestItemDTO>();
var field = source.FieldNumber;
// Same run-reading pattern as Bag, with each decoded entity cast to ChestItemDTO.
do { var tok = ProtoReader.StartSubItem(source); var item = (renbeMex.iPet.Common.DataContracts.ChestItemDTO)Read((renbeMex.iPet.Common.DataContracts.GenericEntityDTO<string>)null, source); ProtoReader.EndSubItem(tok, source); arr.Add(item); } while (source.TryReadFieldHeader(field));
if(oldVal != arr) value.Chest = arr;
    break; }
case 4: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.PetDTO(); ProtoReader.NoteObject(value, source); }
// Each occurrence overwrites Experience, so if field 4 appears twice the last value wins.
value.Experience = source.ReadInt32();
    break; }
case 5: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.PetDTO(); ProtoReader.NoteObject(value, source); }
var tmp = source.ReadString();
// A null result leaves the current Genome untouched instead of clearing it during a merge.
if(tmp != null) value.Genome = tmp;
    break; }
case 6: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.PetDTO(); ProtoReader.NoteObject(value, source); }
var arr = value.House;
var oldVal = arr;
if(arr == null) arr = new System.Collections.Generic.List<renbeMex.iPet.Common.DataContracts.HouseItemDTO>();
var field = source.FieldNumber;
// Same pattern again, with each decoded entity cast to HouseItemDTO before being added to House.
do { var tok = ProtoReader.StartSubItem(source); var item = (renbeMex.iPet.Common.DataContracts.HouseItemDTO)Read((renbeMex.iPet.Common.DataContracts.GenericEntityDTO<string>)null, source); ProtoReader.EndSubItem(tok, source); arr.Add(item); } while (source.TryReadFieldHeader(field));
if(oldVal != arr) value.House = arr;
    break; }
case 7: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.PetDTO(); ProtoReader.NoteObject(value, source); }
var arr = value.Medals;
var oldVal = arr;
if(arr == null) arr = new System.Collections.Generic.List<string>();
var field = source.FieldNumber;
// Medals entries are plain strings rather than sub-items, so no StartSubItem framing is needed;
// each adjacent field-7 entry adds one string.
do { arr.Add(source.ReadString()); } while (source.TryReadFieldHeader(field));
if(oldVal != arr) value.Medals = arr;
    break; }
case 8: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.PetDTO(); ProtoReader.NoteObject(value, source); }
var tmp = source.ReadString();
if(tmp != null) value.Nickname = tmp;
    break; }
case 9: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.PetDTO(); ProtoReader.NoteObject(value, source); }
value.RealMoney = source.ReadInt32();
    break; }
case 10: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.PetDTO(); ProtoReader.NoteObject(value, source); }
var arr = value.Recipes;
var oldVal = arr;
if(arr == null) arr = new System.Collections.Generic.List<renbeMex.iPet.Common.DataContracts.CraftingRecipeDTO>();
var field = source.FieldNumber;
// Recipes are decoded by the CraftingRecipeDTO reader directly, so unlike the other item lists no
// cast is involved.
do { var tok = ProtoReader.StartSubItem(source); var item = Read((renbeMex.iPet.Common.DataContracts.CraftingRecipeDTO)null, source); ProtoReader.EndSubItem(tok, source); arr.Add(item); } while (source.TryReadFieldHeader(field));
if(oldVal != arr) value.Recipes = arr;
    break; }
case 11: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.PetDTO(); ProtoReader.NoteObject(value, source); }
var arr = value.Rigging;
var oldVal = arr;
if(arr == null) arr = new System.Collections.Generic.List<renbeMex.iPet.Common.DataContracts.RigItemDTO>();
var field = source.FieldNumber;
// Rigging holds the same RigItemDTO type as Bag but under field 11, so the two lists are filled
// independently.
do { var tok = ProtoReader.StartSubItem(source); var item = (renbeMex.iPet.Common.DataContracts.RigItemDTO)Read((renbeMex.iPet.Common.DataContracts.GenericEntityDTO<string>)null, source); ProtoReader.EndSubItem(tok, source); arr.Add(item); } while (source.TryReadFieldHeader(field));
if(oldVal != arr) value.Rigging = arr;
    break; }
case 12: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.PetDTO(); ProtoReader.NoteObject(value, source); }
var arr = value.Skills;
var oldVal = arr;
if(arr == null) arr = new System.Collections.Generic.List<renbeMex.iPet.Common.DataContracts.SkillDTO>();
var field = source.FieldNumber;
// Skills entries go through the shared entity reader and are cast to SkillDTO.
do { var tok = ProtoReader.StartSubItem(source); var item = (renbeMex.iPet.Common.DataContracts.SkillDTO)Read((renbeMex.iPet.Common.DataContracts.GenericEntityDTO<string>)null, source); ProtoReader.EndSubItem(tok, source); arr.Add(item); } while (source.TryReadFieldHeader(field));
if(oldVal != arr) value.Skills = arr;
    break; }
case 13: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.PetDTO(); ProtoReader.NoteObject(value, source); }
var tmp = source.ReadString();
if(tmp != null) value.UserId = tmp;
    break; }
case 14: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.PetDTO(); ProtoReader.NoteObject(value, source); }
value.VirtualMoney = source.ReadInt32();
    break; }
default: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.PetDTO(); ProtoReader.NoteObject(value, source); }
// Unknown field numbers, including 1, are skipped, so data carrying extra fields still decodes.
source.SkipField();
    break; }
}
}
// When no value was passed and no field was read, an empty payload still yields a new PetDTO
// rather than null.
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.PetDTO(); ProtoReader.NoteObject(value, source); }
return value;
}
/// <summary>
/// Writes Email as field 2, FacebookId as field 3 and Username as field 4, each only when present.
/// </summary>
private static void Write(renbeMex.iPet.Common.DataContracts.UserDTO value, ProtoBuf.ProtoWriter dest)
{
// Only exact UserDTO instances are accepted; a derived instance fails here because this writer
// emits only these three fields.
if(value.GetType() != typeof(renbeMex.iPet.Common.DataContracts.UserDTO))
    ThrowUnexpectedSubtype(typeof(renbeMex.iPet.Common.DataContracts.UserDTO), value.GetType());
string tmpstring;
System.Nullable<long> tmplong;
tmpstring = value.Email;
if(tmpstring != null)// if should be rendered
{
    ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
    ProtoWriter.WriteString(tmpstring, dest);
}
// The check is against null, not zero, so a FacebookId of 0 is still written while a null one
// omits field 3.
tmplong = value.FacebookId;
if(tmplong != null)// if should be rendered
{
    ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
    ProtoWriter.WriteInt64(tmplong.GetValueOrDefault(), dest);
}
tmpstring = value.Username;
if(tmpstring != null)// if should be rendered
{
    ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
    ProtoWriter.WriteString(tmpstring, dest);
}
}
/// <summary>
/// Decodes a UserDTO; absent fields leave the target's existing values in place, which matters when
/// merging into a passed instance.
/// </summary>
private static renbeMex.iPet.Common.DataContracts.UserDTO Read(renbeMex.iPet.Common.DataContracts.UserDTO value, ProtoBuf.ProtoReader source)
{
int fieldNumber;
while ((fieldNumber = source.ReadFieldHeader()) > 0)
{
switch (fieldNumber)
{
case 2: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.UserDTO(); ProtoReader.NoteObject(value, source); }
var tmp = source.ReadString();
// A null string is not stored, so a merge never erases an existing Email through this path.
if(tmp != null) value.Email = tmp;
    break; }
case 3: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.UserDTO(); ProtoReader.NoteObject(value, source); }
value.FacebookId = source.ReadInt64();
    break; }
case 4: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.UserDTO(); ProtoReader.NoteObject(value, source); }
var tmp = source.ReadString();
if(tmp != null) value.Username = tmp;
    break; }
default: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.UserDTO(); ProtoReader.NoteObject(value, source); }
source.SkipField();
    break; }
}
}
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.UserDTO(); ProtoReader.NoteObject(value, source); }
return value;
}
/// <summary>
/// Writes RoomIndex and SlotIndex as byte varints under fields 2 and 3, skipping zeros. For
/// example, RoomIndex 0 with SlotIndex 5 produces only field 3.
/// </summary>
private static void Write(renbeMex.iPet.Common.DataContracts.HouseItemDTO value, ProtoBuf.ProtoWriter dest)
{
if(value.GetType() != typeof(renbeMex.iPet.Common.DataContracts.HouseItemDTO))
    ThrowUnexpectedSubtype(typeof(renbeMex.iPet.Common.DataContracts.HouseItemDTO), value.GetType());
byte tmpbyte;
tmpbyte = value.RoomIndex;
if(tmpbyte != default(byte))// if should be rendered
{
    ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
    ProtoWriter.WriteByte(tmpbyte, dest);
}
tmpbyte = value.SlotIndex;
if(tmpbyte != default(byte))// if should be rendered
{
    ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
    ProtoWriter.WriteByte(tmpbyte, dest);
}
}
/// <summary>
/// Field 2 sets RoomIndex and field 3 sets SlotIndex. An absent field keeps the existing value, so
/// merging into an object with RoomIndex 4 keeps 4 when the data omitted a zero RoomIndex.
/// </summary>
private static renbeMex.iPet.Common.DataContracts.HouseItemDTO Read(renbeMex.iPet.Common.DataContracts.HouseItemDTO value, ProtoBuf.ProtoReader source)
{
int fieldNumber;
while ((fieldNumber = source.ReadFieldHeader()) > 0)
{
switch (fieldNumber)
{
case 2: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.HouseItemDTO(); ProtoReader.NoteObject(value, source); }
value.RoomIndex = source.ReadByte();
    break; }
case 3: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.HouseItemDTO(); ProtoReader.NoteObject(value, source); }
value.SlotIndex = source.ReadByte();
    break; }
default: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.HouseItemDTO(); ProtoReader.NoteObject(value, source); }
source.SkipField();
    break; }
}
}
// Ensures an empty sub-message still produces a HouseItemDTO instead of null.
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.HouseItemDTO(); ProtoReader.NoteObject(value, source); }
return value;
}
/// <summary>
/// Writes only SlotIndex, as field 2 and only when nonzero; the type check rejects any subclass of
/// RigItemDTO.
/// </summary>
private static void Write(renbeMex.iPet.Common.DataContracts.RigItemDTO value, ProtoBuf.ProtoWriter dest)
{
if(value.GetType() != typeof(renbeMex.iPet.Common.DataContracts.RigItemDTO))
    ThrowUnexpectedSubtype(typeof(renbeMex.iPet.Common.DataContracts.RigItemDTO), value.GetType());
byte tmpbyte;
tmpbyte = value.SlotIndex;
if(tmpbyte != default(byte))// if should be rendered
{
    ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
    ProtoWriter.WriteByte(tmpbyte, dest);
}
}
/// <summary>
/// Decodes a RigItemDTO; field 2 sets SlotIndex, and every other field is skipped.
/// </summary>
private static renbeMex.iPet.Common.DataContracts.RigItemDTO Read(renbeMex.iPet.Common.DataContracts.RigItemDTO value, ProtoBuf.ProtoReader source)
{
int fieldNumber;
while ((fieldNumber = source.ReadFieldHeader()) > 0)
{
switch (fieldNumber)
{
case 2: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.RigItemDTO(); ProtoReader.NoteObject(value, source); }
value.SlotIndex = source.ReadByte();
    break; }
default: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.RigItemDTO(); ProtoReader.NoteObject(value, source); }
source.SkipField();
    break; }
}
}
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.RigItemDTO(); ProtoReader.NoteObject(value, source); }
return value;
}
/// <summary>
/// Writes Level as field 2 only when it is nonzero.
/// </summary>
private static void Write(renbeMex.iPet.Common.DataContracts.SkillDTO value, ProtoBuf.ProtoWriter dest)
{
if(value.GetType() != typeof(renbeMex.iPet.Common.DataContracts.SkillDTO))
    ThrowUnexpectedSubtype(typeof(renbeMex.iPet.Common.DataContracts.SkillDTO), value.GetType());
byte tmpbyte;
tmpbyte = value.Level;
if(tmpbyte != default(byte))// if should be rendered
{
    ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
    ProtoWriter.WriteByte(tmpbyte, dest);
}
}
/// <summary>
/// Decodes a SkillDTO; field 2 sets Level, and other fields are skipped.
/// </summary>
private static renbeMex.iPet.Common.DataContracts.SkillDTO Read(renbeMex.iPet.Common.DataContracts.SkillDTO value, ProtoBuf.ProtoReader source)
{
int fieldNumber;
while ((fieldNumber = source.ReadFieldHeader()) > 0)
{
switch (fieldNumber)
{
case 2: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.SkillDTO(); ProtoReader.NoteObject(value, source); }
value.Level = source.ReadByte();
    break; }
default: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.SkillDTO(); ProtoReader.NoteObject(value, source); }
source.SkipField();
    break; }
}
}
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.SkillDTO(); ProtoReader.NoteObject(value, source); }
return value;
}
/// <summary>
/// Writes Content as a length-delimited sub-message under field 2 and Type as a varint under field
/// 3.
/// </summary>
private static void Write(renbeMex.iPet.Common.DataContracts.ProductDTO value, ProtoBuf.ProtoWriter dest)
{
if(value.GetType() != typeof(renbeMex.iPet.Common.DataContracts.ProductDTO))
    ThrowUnexpectedSubtype(typeof(renbeMex.iPet.Common.DataContracts.ProductDTO), value.GetType());
renbeMex.iPet.Common.DataContracts.AbstractTypeDTO tmpiFreeiPetCommonDataContractsAbstractTypeDTO;
renbeMex.iPet.Common.DataContracts.ProductType tmpiFreeiPetCommonDataContractsProductType;
tmpiFreeiPetCommonDataContractsAbstractTypeDTO = value.Content;
// Null Content omits field 2. Otherwise the StartSubItem token brackets the nested Write, so the
// sub-item frame covers exactly what the AbstractTypeDTO writer produces.
if(tmpiFreeiPetCommonDataContractsAbstractTypeDTO != null)// should render
{ 
    ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
    var tok0 = ProtoWriter.StartSubItem(tmpiFreeiPetCommonDataContractsAbstractTypeDTO, dest);
    Write(tmpiFreeiPetCommonDataContractsAbstractTypeDTO, dest);
    ProtoWriter.EndSubItem(tok0, dest);
}
tmpiFreeiPetCommonDataContractsProductType = value.Type;
// The default ProductType is not written. Only the numeric values listed below are emitted, and
// any other value reaches ThrowEnumException instead of being written.
if(tmpiFreeiPetCommonDataContractsProductType != default(renbeMex.iPet.Common.DataContracts.ProductType))// should render
{ ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
switch (tmpiFreeiPetCommonDataContractsProductType)
{
case (renbeMex.iPet.Common.DataContracts.ProductType)0:
    ProtoWriter.WriteInt32((int)0, dest);
    break;
case (renbeMex.iPet.Common.DataContracts.ProductType)1:
    ProtoWriter.WriteInt32((int)1, dest);
    break;
default:
    ProtoWriter.ThrowEnumException(dest, tmpiFreeiPetCommonDataContractsProductType);
    break;
}
}
}
/// <summary>
/// Decodes a ProductDTO, merging the nested Content and mapping Type back from its wire integer.
/// </summary>
private static renbeMex.iPet.Common.DataContracts.ProductDTO Read(renbeMex.iPet.Common.DataContracts.ProductDTO value, ProtoBuf.ProtoReader source)
{
int fieldNumber;
while ((fieldNumber = source.ReadFieldHeader()) > 0)
{
switch (fieldNumber)
{
case 2: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.ProductDTO(); ProtoReader.NoteObject(value, source); }
// The current Content is passed to the AbstractTypeDTO reader so that an existing instance can
// receive the nested fields; the result replaces Content only when it is non-null.
var obj = value.Content;
var tok0 = ProtoReader.StartSubItem(source);
var tmp = Read(obj, source);
ProtoReader.EndSubItem(tok0, source);
if(tmp != null) value.Content = tmp;
    break; }
case 3: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.ProductDTO(); ProtoReader.NoteObject(value, source); }
// Maps the wire integer back to ProductType and accepts only 0 and 1. Any other number, for
// example 2, makes ThrowEnumException raise an exception instead of storing an undefined enum
// value.
int tmp = source.ReadInt32();
renbeMex.iPet.Common.DataContracts.ProductType tmpiFreeiPetCommonDataContractsProductType;
switch(tmp)
{
case 0:
tmpiFreeiPetCommonDataContractsProductType = (renbeMex.iPet.Common.DataContracts.ProductType)0;
break;
case 1:
tmpiFreeiPetCommonDataContractsProductType = (renbeMex.iPet.Common.DataContracts.ProductType)1;
break;
default:
 source.ThrowEnumException(typeof(renbeMex.iPet.Common.DataContracts.ProductType), tmp);
return null; // this is never hit, but the compiler requires it
}value.Type = tmpiFreeiPetCommonDataContractsProductType;
    break; }
default: {
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.ProductDTO(); ProtoReader.NoteObject(value, source); }
source.SkipField();
    break; }
}
}
// When no value was passed and no field was read, an empty payload yields a new ProductDTO.
if(value == null) { value = new renbeMex.iPet.Common.DataContracts.ProductDTO(); ProtoReader.NoteObject(value, source); }
return value;
}
}

}
