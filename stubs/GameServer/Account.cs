// Stand-in game server: an account and its pet, kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using renbeMex.iPet.Common.DataContracts;

namespace GameServer
{
    /// <summary>
    /// A registered user, the pet (null until created), the pet's timestamp and the ratings.
    /// </summary>
    public class Account
    {
        public string Id { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string Username { get; set; }
        public string FacebookToken { get; set; }
        public PetDTO Pet { get; set; }

        /// <summary>
        /// Time of the pet's last change, whole UTC seconds, rising with every change.
        /// </summary>
        public DateTime Timestamp { get; private set; }

        public int Elo { get; set; }
        public DateTime LastBattle { get; set; }
        public List<KeyValuePair<DateTime, int>> LabResults { get; private set; }
        public DateTime LabAwardDate { get; set; }
        public DateTime BattleAwardDate { get; set; }
        public DateTime LabAwardMonth { get; set; }
        public DateTime BattleAwardMonth { get; set; }

        public Account()
        {
            Id = Guid.NewGuid().ToString("N");
            Elo = 1000;
            LabResults = new List<KeyValuePair<DateTime, int>>();
        }

        public UserDTO User
        {
            get { return new UserDTO { Id = Id, Email = Email, Username = Username }; }
        }

        /// <summary>
        /// Marks the pet changed and returns the new timestamp.
        /// </summary>
        public DateTime Touch()
        {
            var now = DateTime.UtcNow;
            now = new DateTime(now.Ticks - now.Ticks % TimeSpan.TicksPerSecond, DateTimeKind.Utc);
            Timestamp = now > Timestamp ? now : Timestamp.AddSeconds(1);
            return Timestamp;
        }

        /// <summary>
        /// The pet as others see it: identity, experience and worn gear.
        /// </summary>
        public PetDTO PublicPet()
        {
            return new PetDTO
            {
                Id = Pet.Id,
                Nickname = Pet.Nickname,
                Genome = Pet.Genome,
                Experience = Pet.Experience,
                UserId = Id,
                Rigging = Pet.Rigging.Select(r => new RigItemDTO { Id = r.Id, SlotIndex = r.SlotIndex }).ToList()
            };
        }

        public ChestItemDTO ChestItem(string id)
        {
            return Pet.Chest.FirstOrDefault(c => c.Id == id && c.ItemsCount > 0);
        }

        /// <summary>
        /// Takes one item out of the chest; false when there is none.
        /// </summary>
        public bool TakeFromChest(string id)
        {
            var item = ChestItem(id);
            if (item == null)
            {
                return false;
            }
            item.ItemsCount--;
            if (item.ItemsCount == 0)
            {
                Pet.Chest.Remove(item);
            }
            return true;
        }

        /// <summary>
        /// Adds an item (rig items to the first free bag slot, others to the chest) and returns the
        /// action that tells the client about it.
        /// </summary>
        public InventoryUpdateActionDTO AddItem(string id, string kind)
        {
            if (kind == "RigItems")
            {
                byte slot = 0;
                while (Pet.Bag.Any(b => b.SlotIndex == slot))
                {
                    slot++;
                }
                var rig = new RigItemDTO { Id = id, SlotIndex = slot };
                Pet.Bag.Add(rig);
                return new InventoryUpdateActionDTO { ActionType = UpdateActionType.Add, Source = InventoryItemSource.Rigging, ItemDTO = rig };
            }
            var chestItem = Pet.Chest.FirstOrDefault(c => c.Id == id);
            if (chestItem == null)
            {
                chestItem = new ChestItemDTO { Id = id };
                Pet.Chest.Add(chestItem);
            }
            chestItem.ItemsCount++;
            return new InventoryUpdateActionDTO
            {
                ActionType = UpdateActionType.Add,
                Source = InventoryItemSource.Chest,
                ItemDTO = new ChestItemDTO { Id = id, ItemsCount = 1 }
            };
        }
    }
}
