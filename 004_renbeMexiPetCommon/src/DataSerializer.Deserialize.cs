/*
 * Deserialization for a protobuf-net type model: an integer key picks one of 45 contract, enum and
 * struct types, and the value is routed to the strongly typed Read overload for that type. The
 * constructor fills knownTypes in the same order as the switch cases, so a key names both a switch
 * case and an array index. The two lists must be edited together. Reordering or inserting a type
 * in only one of them would send data for one type to the reader of another.
 */
namespace renbeMex.iPet.Common {
	using renbeMex.iPet.Common.DataContracts;
	using System;
	using System.Collections.Generic;
	using global::ProtoBuf.Meta;
	
	public sealed partial class DataSerializer :TypeModel {
		/// <summary>
		/// The key chooses the reader. The value is the instance passed in by the caller, possibly
		/// null. Whatever that Read overload returns is handed back boxed as object.
		/// </summary>
		protected override object Deserialize(int key, object value, global::ProtoBuf.ProtoReader source) {
			switch (key) {
				// Cases 0 to 37 are class types, so a direct cast works on null as well. A null
				// value reaches Read as a null reference of the right static type.
				case 0: return Read((ChestItemDTO)value, source);
				case 1: return Read((RecipeItemDTO)value, source);
				case 2: return Read((PetDTO)value, source);
				case 3: return Read((UserDTO)value, source);
				case 4: return Read((HouseItemDTO)value, source);
				case 5: return Read((RigItemDTO)value, source);
				case 6: return Read((SkillDTO)value, source);
				case 7: return Read((ProductDTO)value, source);
				case 8: return Read((GenericTypeDTO<int>)value, source);
				case 9: return Read((GenericTypeDTO<short>)value, source);
				case 10: return Read((GenericTypeDTO<long>)value, source);
				case 11: return Read((GenericTypeDTO<string>)value, source);
				case 12: return Read((GenericTypeDTO<bool>)value, source);
				case 13: return Read((GenericTypeDTO<DateTime>)value, source);
				case 14: return Read((PointDTO)value, source);
				case 15: return Read((GenericTypeDTO<byte>)value, source);
				case 16: return Read((DateTimeDTO)value, source);
				case 17: return Read((BattleStateDTO)value, source);
				case 18: return Read((UseBattleSkillDTO)value, source);
				case 19: return Read((UseBattleItemDTO)value, source);
				case 20: return Read((CollectBattleObjectsDTO)value, source);
				case 21: return Read((GenericEntityDTO<string>)value, source);
				case 22: return Read((AbstractTypeDTO)value, source);
				case 23: return Read((RegistrationRequestDTO)value, source);
				case 24: return Read((LoginRequestDTO)value, source);
				case 25: return Read((InventoryUpdateActionDTO)value, source);
				case 26: return Read((FighterStatsDTO)value, source);
				case 27: return Read((BattleStatsDTO)value, source);
				case 28: return Read((BattleObjectsSwapDTO)value, source);
				case 29: return Read((GeoLocationDTO)value, source);
				case 30: return Read((LabGameRatingDTO)value, source);
				case 31: return Read((LabGameStatisticsDTO)value, source);
				case 32: return Read((LabGameDayPointsDTO)value, source);
				case 33: return Read((ContextDataDTO)value, source);
				case 34: return Read((BattleRatingDTO)value, source);
				case 35: return Read((BattleStatisticsDTO)value, source);
				case 36: return Read((CraftingRecipeDTO)value, source);
				case 37: return Read((PurchaseDTO)value, source);
				// Cases 38 to 44 are value types, and unboxing null into them would throw. A null
				// value is therefore replaced by the type's default before the call. For example,
				// key 38 with null calls Read(default(ProductType), source), while key 38 with a
				// boxed ProductType unboxes it and passes it on.
				case 38: return value == null ? Read(default(ProductType), source) : Read((ProductType)value, source);
				case 39: return value == null ? Read(default(RegistrationMode), source) : Read((RegistrationMode)value, source);
				case 40: return value == null ? Read(default(LoginMode), source) : Read((LoginMode)value, source);
				case 41: return value == null ? Read(default(UpdateActionType), source) : Read((UpdateActionType)value, source);
				case 42: return value == null ? Read(default(InventoryItemSource), source) : Read((InventoryItemSource)value, source);
				case 43: return value == null ? Read(default(BattleObjectKind), source) : Read((BattleObjectKind)value, source);
				// KeyValuePair is a struct, so the same null-to-default rule applies here as for
				// the enums above.
				case 44: return value == null ? Read(default(KeyValuePair<string, AbstractTypeDTO>), source) : Read((KeyValuePair<string, AbstractTypeDTO>)value, source);
				// A key outside 0 to 44 returns null rather than throwing, so callers have to
				// handle a null result for an unknown key.
				default: return null;
			}
		}
		public DataSerializer() {
			// The indices mirror the case numbers above. Index 0 is ChestItemDTO (case 0), index
			// 15 is GenericTypeDTO<byte> (case 15), and index 44 is KeyValuePair<string,
			// AbstractTypeDTO> (case 44). A new type has to take the same position here and in the
			// switch.
			knownTypes = new Type[] {
				typeof(ChestItemDTO),
				typeof(RecipeItemDTO),
				typeof(PetDTO),
				typeof(UserDTO),
				typeof(HouseItemDTO),
				typeof(RigItemDTO),
				typeof(SkillDTO),
				typeof(ProductDTO),
				typeof(GenericTypeDTO<int>),
				typeof(GenericTypeDTO<short>),
				typeof(GenericTypeDTO<long>),
				typeof(GenericTypeDTO<string>),
				typeof(GenericTypeDTO<bool>),
				typeof(GenericTypeDTO<DateTime>),
				typeof(PointDTO),
				typeof(GenericTypeDTO<byte>),
				typeof(DateTimeDTO),
				typeof(BattleStateDTO),
				typeof(UseBattleSkillDTO),
				typeof(UseBattleItemDTO),
				typeof(CollectBattleObjectsDTO),
				typeof(GenericEntityDTO<string>),
				typeof(AbstractTypeDTO),
				typeof(RegistrationRequestDTO),
				typeof(LoginRequestDTO),
				typeof(InventoryUpdateActionDTO),
				typeof(FighterStatsDTO),
				typeof(BattleStatsDTO),
				typeof(BattleObjectsSwapDTO),
				typeof(GeoLocationDTO),
				typeof(LabGameRatingDTO),
				typeof(LabGameStatisticsDTO),
				typeof(LabGameDayPointsDTO),
				typeof(ContextDataDTO),
				typeof(BattleRatingDTO),
				typeof(BattleStatisticsDTO),
				typeof(CraftingRecipeDTO),
				typeof(PurchaseDTO),
				typeof(ProductType),
				typeof(RegistrationMode),
				typeof(LoginMode),
				typeof(UpdateActionType),
				typeof(InventoryItemSource),
				typeof(BattleObjectKind),
				typeof(KeyValuePair<string, AbstractTypeDTO>),
			};
		}
	}
}
