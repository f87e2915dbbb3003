// Stand-in game server: rigging updates, house mounts, chest item use and medal purchase.
using System.Collections.Generic;
using System.Linq;
using renbeMex.iPet.Client.Networking;
using renbeMex.iPet.Common.DataCodes;
using renbeMex.iPet.Common.DataContracts;
using renbeMex.iPet.Common.EventCodes;
using renbeMex.iPet.Common.OperationReturnCodes;

namespace GameServer
{
    public static class PetHandler
    {
        /// <summary>
        /// Applies Move (within Source), MoveFrom (Source to the other of bag and rigging) and
        /// Delete, each found by id and old slot; any miss refuses the lot and sends the pet back.
        /// </summary>
        public static void UpdateRigging(Session s, Dictionary<byte, object> p)
        {
            byte op = (byte)OperationCode.UpdatePetRigging;
            var pet = s.Account.Pet;
            object value;
            p.TryGetValue((byte)ParameterCode.UpdateDTOs, out value);
            var actions = value as InventoryUpdateActionDTO[];
            if (actions == null || actions.Length == 0)
            {
                Refuse(s, op, ReturnCode.NoInventoryUpdates);
                return;
            }
            var found = new List<RigItemDTO>();
            foreach (var action in actions)
            {
                var item = action.ItemDTO as RigItemDTO;
                var list = action.Source == InventoryItemSource.Rigging ? pet.Rigging : pet.Bag;
                var entry = item == null ? null : list.FirstOrDefault(r => r.Id == item.Id && r.SlotIndex == item.SlotIndex && !found.Contains(r));
                if (entry == null || (action.ActionType != UpdateActionType.Delete && NewIndex(action) == null))
                {
                    Refuse(s, op, ReturnCode.InvalidSlotIndex);
                    return;
                }
                found.Add(entry);
            }
            for (int i = 0; i < actions.Length; i++)
            {
                var action = actions[i];
                var from = action.Source == InventoryItemSource.Rigging ? pet.Rigging : pet.Bag;
                var to = action.Source == InventoryItemSource.Rigging ? pet.Bag : pet.Rigging;
                if (action.ActionType != UpdateActionType.Move)
                {
                    from.Remove(found[i]);
                }
                if (action.ActionType == UpdateActionType.MoveFrom)
                {
                    to.Add(found[i]);
                }
                if (action.ActionType != UpdateActionType.Delete)
                {
                    found[i].SlotIndex = NewIndex(action).Value;
                }
            }
            s.Reply(op, (short)ReturnCode.ResultOK, Server.P(ParameterCode.RecordTimestamp, new DateTimeDTO(s.Account.Touch())));
        }

        public static void Mount(Session s, Dictionary<byte, object> p)
        {
            byte op = (byte)OperationCode.MountChestItem;
            string id = (string)p[(byte)ParameterCode.ItemID];
            byte room = (byte)p[(byte)ParameterCode.RoomIndex];
            byte slot = (byte)p[(byte)ParameterCode.SlotIndex];
            var account = s.Account;
            if (!account.TakeFromChest(id))
            {
                Refuse(s, op, ReturnCode.ItemNotFound);
                return;
            }
            var house = account.Pet.House;
            foreach (var taken in house.Where(h => h.RoomIndex == room && h.SlotIndex == slot).ToList())
            {
                house.Remove(taken);
            }
            house.Add(new HouseItemDTO { Id = id, RoomIndex = room, SlotIndex = slot });
            HouseReply(s, op, id, room, slot);
        }

        public static void Unmount(Session s, Dictionary<byte, object> p)
        {
            byte op = (byte)OperationCode.UnmountChestItem;
            string id = (string)p[(byte)ParameterCode.ItemID];
            byte room = (byte)p[(byte)ParameterCode.RoomIndex];
            byte slot = (byte)p[(byte)ParameterCode.SlotIndex];
            var account = s.Account;
            var mounted = account.Pet.House.FirstOrDefault(h => h.Id == id && h.RoomIndex == room && h.SlotIndex == slot);
            if (mounted == null)
            {
                Refuse(s, op, ReturnCode.ItemNotFound);
                return;
            }
            account.Pet.House.Remove(mounted);
            account.AddItem(id, "ChestItems");
            HouseReply(s, op, id, room, slot);
        }

        /// <summary>
        /// Takes the item from the chest; a recipe item teaches its recipe.
        /// </summary>
        public static void Use(Session s, Dictionary<byte, object> p)
        {
            byte op = (byte)OperationCode.UseChestItem;
            string id = (string)p[(byte)ParameterCode.ItemID];
            var account = s.Account;
            if (!account.TakeFromChest(id))
            {
                Refuse(s, op, ReturnCode.ItemNotFound);
                return;
            }
            string kind;
            var recipe = Configs.Get(s.Server.Configs.FindItem(id, out kind), "Recipe");
            if (recipe != null)
            {
                LearnRecipe(account, Configs.Strings(Configs.Get(recipe, "SourceItemIds")), (string)Configs.Get(recipe, "ResultItemId"));
            }
            s.Reply(op, (short)ReturnCode.ResultOK, Server.P(
                ParameterCode.RecordTimestamp, new DateTimeDTO(account.Touch()),
                ParameterCode.ItemID, id));
        }

        /// <summary>
        /// Pays the medal's cost and answers with the medal-earned notification; a medal already
        /// owned, unknown or too dear gets ImpossibleBuyMedal.
        /// </summary>
        public static void BuyMedal(Session s, Dictionary<byte, object> p)
        {
            string id = (string)p[(byte)ParameterCode.MedalID];
            var account = s.Account;
            var medal = Configs.Get(s.Server.Configs.Medals, id);
            if (medal == null || account.Pet.Medals.Contains(id) || !ShopHandler.Pay(account.Pet, Configs.Get(medal, "Cost")))
            {
                s.Reply((byte)OperationCode.BuyMedal, (short)PetUpdateReturnCodes.ImpossibleBuyMedal, null);
                return;
            }
            account.Pet.Medals.Add(id);
            s.Event((byte)NotificationEvents.MedalsEarned, Server.P(
                CommonDataCodes.MedalId, new[] { id },
                PetDataCodes.VirtualMoney, account.Pet.VirtualMoney,
                PetDataCodes.RealMoney, account.Pet.RealMoney,
                ParameterCode.RecordTimestamp, new DateTimeDTO(account.Touch())));
        }

        /// <summary>
        /// Adds the recipe unless the pet knows it already; returns it.
        /// </summary>
        public static CraftingRecipeDTO LearnRecipe(Account account, List<string> sourceIds, string resultId)
        {
            var recipe = new CraftingRecipeDTO { SourceItemIds = sourceIds, ResultItemId = resultId };
            if (!account.Pet.Recipes.Any(r => r.ResultItemId == resultId && r.SourceItemIds.OrderBy(x => x).SequenceEqual(sourceIds.OrderBy(x => x))))
            {
                account.Pet.Recipes.Add(recipe);
            }
            return recipe;
        }

        private static byte? NewIndex(InventoryUpdateActionDTO action)
        {
            var context = action.Context == null ? null : action.Context.FirstOrDefault() as GenericTypeDTO<byte>;
            return context == null ? (byte?)null : context.Value;
        }

        private static void HouseReply(Session s, byte op, string id, byte room, byte slot)
        {
            s.Reply(op, (short)ReturnCode.ResultOK, Server.P(
                ParameterCode.RecordTimestamp, new DateTimeDTO(s.Account.Touch()),
                ParameterCode.ItemID, id,
                ParameterCode.RoomIndex, room,
                ParameterCode.SlotIndex, slot));
        }

        /// <summary>
        /// A refusal carries the server's pet, which replaces the client's.
        /// </summary>
        private static void Refuse(Session s, byte op, ReturnCode code)
        {
            s.Reply(op, (short)code, Server.P(
                ParameterCode.RecordTimestamp, new DateTimeDTO(s.Account.Timestamp),
                ParameterCode.PetDTO, s.Account.Pet));
        }
    }
}
