/*
 * Sends the pet's rig inventory, house item and chest item changes to the server, and turns the
 * replies into static events. Request methods package item ids and slot or room indexes, cast to
 * byte, into Photon parameters and send them with SendCustomOperation. HandleOperationResponse
 * calls the base handler, then routes four operation codes to handlers that switch on the return
 * code. A success builds event args from the response parameters and raises a success event.
 * Listed failure codes raise an Invalid… event carrying the server's copy of the pet and a
 * timestamp, and return codes that are not listed are ignored.
 */
using System;
using System.Collections.Generic;

using ExitGames.Client.Photon;

using renbeMex.iPet.Client.Networking;
using renbeMex.iPet.Common.DataContracts;

namespace renbeMex.iPet.Client.Networking
{
	/// <summary>
	/// The strategy is responsible for updating and keeping actual all character details.
	/// </summary>
	public class PetUpdateStrategy : AuthorisedStrategy
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public PetUpdateStrategy(PhotonServer photonServer) : base(photonServer) { }

		/// <summary>
		/// Updates rig inventory with the certain Rig Actions.
		/// </summary>
		/// <param name="moveActions">Internal rig moving</param>
		/// <param name="moveFromActions">Chest to rig moving</param>
		/// <param name="deleteActions">Chest to trash moving</param>
		public void UpdateRigInventory(List<MoveAction> moveActions, List<MoveFromAction> moveFromActions, List<DeleteAction> deleteActions)
		{
			// Flattens three action lists into one array in a fixed order: all moves, then
			// move-froms, then deletes, with i as the shared write position. For 2 moves, 1
			// move-from and 1 delete, count is 4: slots 0–1 hold moves, slot 2 the move-from and
			// slot 3 the delete. A null list throws NullReferenceException at Count.
			iPetLogger.Log( iPetLogger.LogTypes.Strategy, "Updating Rig Inventory" );

			var count = moveActions.Count + moveFromActions.Count + deleteActions.Count;

			var inventoryInstructions = new InventoryUpdateActionDTO[count];

			var i = 0;
			for (var moveAction = 0; moveAction < moveActions.Count; moveAction++)
			{
				var action = moveActions[moveAction];

				// Indexes are cast to byte, so only 0..255 survive; the old slot goes in the
				// RigItemDTO and the new slot is the single entry of Context.
				var itemDTO = new RigItemDTO {Id = action.ItemID, SlotIndex = (byte)action.OldIndex};
				// The byte converts implicitly to GenericTypeDTO<byte>, which is then wrapped in a
				// one-element list as the action's context.
				GenericTypeDTO<byte> contextDTO = (byte)action.NewIndex;
				var args = new List<AbstractTypeDTO>();
				args.Add(contextDTO);

				var dto = new InventoryUpdateActionDTO
				                            {
				                                ActionType = UpdateActionType.Move,
				                                Context = args,
				                                ItemDTO = itemDTO,
												Source = action.Source
											};

				inventoryInstructions[i] = dto;
				i++;
			}

			// Move-from entries are built exactly like moves and differ only in ActionType.
			for (var moveAction = 0; moveAction < moveFromActions.Count; moveAction++)
			{
				var action = moveFromActions[moveAction];

				var itemDTO = new RigItemDTO { Id = action.ItemID, SlotIndex = (byte)action.OldIndex };
				GenericTypeDTO<byte> contextDTO = (byte)action.NewIndex;
				var args = new List<AbstractTypeDTO>();
				args.Add(contextDTO);

				var dto = new InventoryUpdateActionDTO
				{
					ActionType = UpdateActionType.MoveFrom,
					Context = args,
					ItemDTO = itemDTO,
					Source = action.Source
				};

				inventoryInstructions[i] = dto;
				i++;
			}

			for (var deleteAction = 0; deleteAction < deleteActions.Count; deleteAction++)
			{
				var action = deleteActions[deleteAction];

				var itemDTO = new RigItemDTO { Id = action.ItemID, SlotIndex = (byte)action.OldIndex };

				// Deletes carry only the old slot; Context is null because there is no target
				// slot.
				var dto = new InventoryUpdateActionDTO
				{
					ActionType = UpdateActionType.Delete,
					Context = null,
					ItemDTO = itemDTO,
					Source = action.Source
				};

				inventoryInstructions[i] = dto;
				i++;
			}

			// When all three lists are empty nothing is sent, so this call leads to no rigging
			// event.
			if (count > 0)
			{
				SendCustomOperation(
					(byte)OperationCode.UpdatePetRigging, (byte)ParameterCode.UpdateDTOs, inventoryInstructions);
			}
		}

		/// <summary>
		/// Moves chest item to the certain room
		/// </summary>
		/// <param name="itemId">Chest item ID</param>
		/// <param name="roomIndex">Target room ID</param>
		public void MountChestItem(string itemId, int roomIndex, int slotIndex)
		{
			// Mount and unmount send the same three parameters and differ only in operation code;
			// room and slot indexes are cast to byte, so values outside 0..255 do not reach the
			// server unchanged.
			var dictionary = new Dictionary<byte, object>();
			dictionary.Add((byte)ParameterCode.ItemID, itemId);
			dictionary.Add((byte)ParameterCode.RoomIndex, (byte)roomIndex);
			dictionary.Add((byte)ParameterCode.SlotIndex, (byte)slotIndex);

			SendCustomOperation((byte)OperationCode.MountChestItem, dictionary);
		}

		/// <summary>
		/// Moves chest item from the certain room to chest.
		/// </summary>
		/// <param name="itemId">Room item ID</param>
		/// <param name="roomIndex">Target room ID</param>
		public void UnmountChestItem(string itemId, int roomIndex, int slotIndex)
		{
			// The reply goes to HandleUnmountChestItemResponse, which raises ChestItemUnmounted or
			// InvalidRoomUpdate.
			var dictionary = new Dictionary<byte, object>();
			dictionary.Add((byte)ParameterCode.ItemID, itemId);
			dictionary.Add((byte)ParameterCode.RoomIndex, (byte)roomIndex);
			dictionary.Add((byte)ParameterCode.SlotIndex, (byte)slotIndex);

			SendCustomOperation((byte)OperationCode.UnmountChestItem, dictionary);
		}

		/// <summary>
		/// Uses chest item.
		/// </summary>
		/// <param name="itemId">Chest item ID</param>
		public void UseChestItem(string itemId)
		{
			// The reply goes to HandleUseChestItemResponce, which raises ChestItemUsed or
			// InvalidUseChestItem.
			SendCustomOperation((byte)OperationCode.UseChestItem, (byte)ParameterCode.ItemID, itemId);
		}

		/// <summary>
		/// Sends a request to buy the medal.
		/// </summary>
		/// <param name="medalId">Medal item ID.</param>
		public void BuyMedal(string medalId)
		{
			// The switch in HandleOperationResponse has no BuyMedal case, so this class raises no
			// event for the reply.
			SendCustomOperation((byte)OperationCode.BuyMedal, (byte)ParameterCode.MedalID, medalId);
		}

		#region Events

		/// <summary>
		/// Raised when timestamp is updated.
		/// </summary>
		public static event EventHandler<TimestampEventArgs> TimestampUpdated;

		/// <summary>
		/// Raised when rigging update is report as invalid by the server.
		/// </summary>
		public static event EventHandler<PetDownloadedEventArgs> InvalidRiggingUpdate;

		/// <summary>
		/// Raised when room update is report as invalid by the server.
		/// </summary>
		public static event EventHandler<PetDownloadedEventArgs> InvalidRoomUpdate;

		/// <summary>
		/// Raised when item usage is report as invalid by the server.
		/// </summary>
		public static event EventHandler<PetDownloadedEventArgs> InvalidUseChestItem;

		/// <summary>
		/// Raised when item usage is complete.
		/// </summary>
		public static event EventHandler<ItemReceivedEventArgs> ChestItemUsed;

		/// <summary>
		/// Raised when item has mounted to the room.
		/// </summary>
		public static event EventHandler<HouseUpdatedEventArgs> ChestItemMounted;

		/// <summary>
		/// Raised when item has unmounted from the room.
		/// </summary>
		public static event EventHandler<HouseUpdatedEventArgs> ChestItemUnmounted;

		#endregion

		#region Handling

		/// <summary>
		/// Method responsibility is to handle corresponding operations.
		/// Operations are updating rigging, updating room, using item, mounting and unmounting item at room.
		/// If the operation isn't corresponds each method method will report it to the own method handler.
		/// </summary>
		/// <param name="operationHandlingData">Operation details.</param>
		public override void HandleOperationResponse(OperationHandlingData operationHandlingData)
		{
			base.HandleOperationResponse(operationHandlingData);

			// IsHandled is set for each of the four codes regardless of return code, including
			// return codes that the private handler ignores.
			switch (operationHandlingData.OperationResponse.OperationCode)
			{
				case (byte)OperationCode.UpdatePetRigging:
					HandleUpdatePetRiggingResponse(operationHandlingData.OperationResponse);
					operationHandlingData.IsHandled = true;
					break;
				case (byte)OperationCode.MountChestItem:
					HandleMountChestItemResponse(operationHandlingData.OperationResponse);
					operationHandlingData.IsHandled = true;
					break;
				case (byte)OperationCode.UnmountChestItem:
					HandleUnmountChestItemResponse(operationHandlingData.OperationResponse);
					operationHandlingData.IsHandled = true;
					break;
				case (byte)OperationCode.UseChestItem:
					HandleUseChestItemResponce(operationHandlingData.OperationResponse);
					operationHandlingData.IsHandled = true;
					break;
			}
		}

		private void HandleMountChestItemResponse(OperationResponse operationResponse)
		{
			// ResultOK raises ChestItemMounted, the three listed failures raise InvalidRoomUpdate,
			// and any other return code is dropped.
			switch (operationResponse.ReturnCode)
			{
				case (short)ReturnCode.ResultOK:
					HouseUpdatedEventArgs args = CreateHouseUpdatedEventArgs(operationResponse);
					OnChestItemMounted(args);
					break;
				case (short)ReturnCode.ItemNotFound:
				case (short)ReturnCode.NoInProgress:
				case (short)ReturnCode.CanNotInProgress:

					object obj, petObj;

					// The failure event is raised only when both the timestamp and the pet are
					// present; otherwise the failure passes without an event.
					if (operationResponse.Parameters.TryGetValue( (byte)ParameterCode.RecordTimestamp, out obj) &&
					    operationResponse.Parameters.TryGetValue( (byte)ParameterCode.PetDTO, out petObj))
					{
						var timestampDTO = (DateTimeDTO)obj;
						var petDTO = (PetDTO)petObj;

						var pet = TypesConverter.PetDtoToPlayerPet(petDTO);

						OnInvalidRoomUpdate( new PetDownloadedEventArgs(pet, timestampDTO.Value) );
					}
					
					break;
			}
		}

		private void HandleUnmountChestItemResponse(OperationResponse operationResponse)
		{
			switch (operationResponse.ReturnCode)
			{
				case (short)ReturnCode.ResultOK:
					// A missing timestamp, item id, room index or slot index throws from
					// CreateHouseUpdatedEventArgs instead of raising an event.
					HouseUpdatedEventArgs args = CreateHouseUpdatedEventArgs(operationResponse);
					OnChestItemUnmounted(args);
					break;
				// Same failure handling as mounting, raising the same InvalidRoomUpdate event, so
				// the event alone does not tell subscribers which of the two requests failed.
				case (short)ReturnCode.ItemNotFound:
				case (short)ReturnCode.NoInProgress:
				case (short)ReturnCode.CanNotInProgress:

					object obj, petObj;

					if (operationResponse.Parameters.TryGetValue((byte)ParameterCode.RecordTimestamp, out obj) &&
						operationResponse.Parameters.TryGetValue((byte)ParameterCode.PetDTO, out petObj))
					{
						var timestampDTO = (DateTimeDTO)obj;
						var petDTO = (PetDTO)petObj;

						var pet = TypesConverter.PetDtoToPlayerPet(petDTO);

						OnInvalidRoomUpdate(new PetDownloadedEventArgs(pet, timestampDTO.Value));
					}

					break;
			}
		}

		private void HandleUseChestItemResponce(OperationResponse operationResponse)
		{
			iPetLogger.Log( iPetLogger.LogTypes.Strategy, "Handling Use Chest Item Response." );
			
			// NoInProgress is not in this failure list, so that code is ignored here, unlike in
			// the mount and unmount handlers.
			switch (operationResponse.ReturnCode)
			{
				case (short)ReturnCode.ResultOK:
					// Throws when the timestamp or item id is missing, or when the factory returns
					// an item that is not a ChestItem.
					ItemReceivedEventArgs args = CreateItemReceivedEventArgs(operationResponse);
					OnChestItemUsed(args);
					break;
				case (short)ReturnCode.ItemNotFound:
				case (short)ReturnCode.CanNotInProgress:

					object obj, petObj;

					if (operationResponse.Parameters.TryGetValue((byte)ParameterCode.RecordTimestamp, out obj) &&
						operationResponse.Parameters.TryGetValue((byte)ParameterCode.PetDTO, out petObj))
					{
						var timestampDTO = (DateTimeDTO)obj;
						var petDTO = (PetDTO)petObj;

						var pet = TypesConverter.PetDtoToPlayerPet(petDTO);

						OnInvalidUseChestItem(new PetDownloadedEventArgs(pet, timestampDTO.Value));
					}
					break;
			}
		}

		private void HandleUpdatePetRiggingResponse(OperationResponse operationResponse)
		{
			// Success carries only a timestamp, which goes out through TimestampUpdated; the three
			// listed failures raise InvalidRiggingUpdate with the server's pet.
			switch (operationResponse.ReturnCode)
			{
				case (short)ReturnCode.ResultOK:
					HandleTimestampResponse(operationResponse);
					break;
				case (short)ReturnCode.NoInventoryUpdates:
				case (short)ReturnCode.InvalidSlotIndex:
				case (short)ReturnCode.CanNotInProgress:

					object obj, petObj;

					if (operationResponse.Parameters.TryGetValue( (byte)ParameterCode.RecordTimestamp, out obj) &&
					    operationResponse.Parameters.TryGetValue( (byte)ParameterCode.PetDTO, out petObj))
					{
						var timestampDTO = (DateTimeDTO)obj;
						var petDTO = (PetDTO)petObj;

						var pet = TypesConverter.PetDtoToPlayerPet(petDTO);

						OnInvalidRiggingUpdate(new PetDownloadedEventArgs(pet, timestampDTO.Value));
					}
       
					break;
			}
		}

		private void HandleTimestampResponse(OperationResponse operationResponse)
		{
			iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling Timestamp Response");

			Object obj;

			// Without a timestamp parameter, a successful rigging update raises no event.
			if (operationResponse.Parameters.TryGetValue((byte)ParameterCode.RecordTimestamp, out obj))
			{
				DateTime timestamp = (DateTimeDTO)obj;
				// SpecifyKind labels the value as UTC without shifting its clock time; for
				// example, 12:00 Unspecified becomes 12:00 Utc.
				timestamp = DateTime.SpecifyKind(timestamp, DateTimeKind.Utc);
				OnTimestampUpdated(timestamp);
			}
		}

		/// <summary>
		/// Requires all four parameters and throws InvalidOperationException for the first one
		/// missing, checked in the order timestamp, item id, room index, slot index. Room and slot
		/// must arrive boxed as byte, or unboxing throws.
		/// </summary>
		private HouseUpdatedEventArgs CreateHouseUpdatedEventArgs(OperationResponse operationResponse)
		{
			Object obj;

			if (operationResponse.Parameters.TryGetValue((byte)ParameterCode.RecordTimestamp, out obj))
			{
				var timestampDTO = (DateTimeDTO)obj;

				Object itemIdObj, roomObj, slotObj;

				var args = new HouseUpdatedEventArgs(timestampDTO);

				if (operationResponse.Parameters.TryGetValue( (byte)ParameterCode.ItemID, out itemIdObj ))
				{
					var itemId = (String)itemIdObj;
					// Only the id travels in the response; the item object is looked up through
					// ItemsFactory.
					var chestItem = ItemsFactory.GetItemByID(itemId);

					args.Item = chestItem;
				}
				else
				{
					throw new InvalidOperationException("Could not get ItemId from House Updated responce");
				}

				if (operationResponse.Parameters.TryGetValue((byte) ParameterCode.RoomIndex, out roomObj))
				{
					args.RoomIndex = (byte)roomObj;
				}
				else
				{
					throw new InvalidOperationException("Could not get RoomIndex from House Updated responce");
				}

				if (operationResponse.Parameters.TryGetValue((byte)ParameterCode.SlotIndex, out slotObj))
				{
					args.SlotIndex = (byte)slotObj;
				}
				else
				{
					throw new InvalidOperationException("Could not get SlotIndex from House Updated responce");
				}

				return args;
			}
			else
			{
				throw new InvalidOperationException("Could not get Timestamp from Use Chest Item responce");
			}
		}

		private ItemReceivedEventArgs CreateItemReceivedEventArgs(OperationResponse operationResponse)
		{
			Object obj;

			if (operationResponse.Parameters.TryGetValue((byte)ParameterCode.RecordTimestamp, out obj))
			{
				var timestampDTO = (DateTimeDTO) obj;

				Object itemObj;

				if (operationResponse.Parameters.TryGetValue((byte)ParameterCode.ItemID, out itemObj))
				{
					var itemId = (String)itemObj;
					// The cast to ChestItem throws InvalidCastException if the factory returns
					// another item type for this id.
					var chestItem = (ChestItem)ItemsFactory.GetItemByID(itemId);

					var args = new ItemReceivedEventArgs(timestampDTO)
					           	{
					           		Item = chestItem
					           	};

					return args;
				}
				else
				{
					throw new InvalidOperationException("Could not get ItemId from Use Chest Item responce");
				}
			}
			else
			{
				throw new InvalidOperationException("Could not get Timestamp from Use Chest Item responce");
			}
		}

		#region Events raising

		private void OnTimestampUpdated(DateTime timestamp)
		{
			// The args are created before the subscriber check, so they are built even when no one
			// listens.
			TimestampEventArgs eventArgs = new TimestampEventArgs(timestamp);
			if (TimestampUpdated != null)
			{
				TimestampUpdated(this, eventArgs);
			}
		}

		private void OnChestItemMounted(HouseUpdatedEventArgs args)
		{
			if (ChestItemMounted != null)
			{
				ChestItemMounted(this, args);
			}
		}

		private void OnChestItemUnmounted(HouseUpdatedEventArgs args)
		{
			if (ChestItemUnmounted != null)
			{
				ChestItemUnmounted(this, args);
			}
		}

		private void OnChestItemUsed(ItemReceivedEventArgs args)
		{
			if (ChestItemUsed != null)
			{
				ChestItemUsed(this, args);
			}
		}

		private void OnInvalidRiggingUpdate(PetDownloadedEventArgs petDownloadedEventArgs)
		{
			if (InvalidRiggingUpdate != null)
			{
				InvalidRiggingUpdate(this, petDownloadedEventArgs);
			}
		}

		/// <summary>
		/// Raised by both the mount and the unmount failure paths.
		/// </summary>
		private void OnInvalidRoomUpdate(PetDownloadedEventArgs petDownloadedEventArgs)
		{
			if (InvalidRoomUpdate != null)
			{
				InvalidRoomUpdate(this, petDownloadedEventArgs);
			}
		}

		private void OnInvalidUseChestItem(PetDownloadedEventArgs petDownloadedEventArgs)
		{
			if (InvalidUseChestItem != null)
			{
				InvalidUseChestItem(this, petDownloadedEventArgs);
			}
		}

		#endregion

		#endregion
	}
}
