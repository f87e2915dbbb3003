// Stand-in game server: the shop and the training camp.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using renbeMex.iPet.Client.DAL;
using renbeMex.iPet.Client.Logic;
using renbeMex.iPet.Common.DataContracts;

namespace GameServer
{
    public static class ShopHandler
    {
        /// <summary>
        /// Every item of Configs/Items is on sale.
        /// </summary>
        public static void AvailableItems(Session s)
        {
            var ids = Configs.ItemKinds.SelectMany(kind => s.Server.Configs.ItemIds(kind)).ToArray();
            s.Reply(OperationCodes.GetAvailableItems, ReturnCodes.Ok, Server.P(ParametersCodes.AvailableItemIDs, ids));
        }

        /// <summary>
        /// Pays the item's Cost {Real, Virtual} and puts it in the bag (rig items) or chest.
        /// </summary>
        public static void Buy(Session s, Dictionary<byte, object> p)
        {
            string id = (string)p[ParametersCodes.ItemID];
            var account = s.Account;
            string kind;
            var item = s.Server.Configs.FindItem(id, out kind);
            if (item == null || !Pay(account.Pet, Configs.Get(item, "Cost")))
            {
                s.Reply(OperationCodes.BuyItem, ReturnCodes.ImpossibleBuyInShop, null);
                return;
            }
            var action = account.AddItem(id, kind);
            s.Reply(OperationCodes.BuyItem, ReturnCodes.Ok, Server.P(
                ParametersCodes.TargetItem, action,
                ParametersCodes.ServerTime, new DateTimeDTO(account.Touch()),
                ParametersCodes.VirtualMoney, account.Pet.VirtualMoney,
                ParametersCodes.RealMoney, account.Pet.RealMoney));
        }

        /// <summary>
        /// Learns a skill at level 1, or raises a learned one a level, for the virtual Cost and
        /// pet level of the level reached (SkillsConfig Levels).
        /// </summary>
        public static void LearnSkill(Session s, Dictionary<byte, object> p, bool levelUp)
        {
            byte op = levelUp ? OperationCodes.LevelUpSkill : OperationCodes.LearnSkill;
            string id = (string)p[ParametersCodes.SkillID];
            var pet = s.Account.Pet;
            var skill = pet.Skills.FirstOrDefault(k => k.Id == id);
            var levels = Configs.Get(Configs.Get(s.Server.Configs.Skills, id), "Levels") as JArray;
            int level = skill == null ? 0 : skill.Level;
            var next = levels != null && level < levels.Count ? levels[level] : null;
            if (next == null || (skill != null) != levelUp || s.Server.Configs.Level(pet.Experience) < Configs.Int(next, "PetLevel")
                || !Pay(pet, new JObject { { "Virtual", Configs.Int(next, "Cost") } }))
            {
                s.Reply(op, levelUp ? ReturnCodes.ImpossibleLevelUpSkill : ReturnCodes.ImpossibleLearnSkill, null);
                return;
            }
            if (skill == null)
            {
                skill = new SkillDTO { Id = id };
                pet.Skills.Add(skill);
            }
            skill.Level++;
            s.Reply(op, ReturnCodes.Ok, Server.P(
                ParametersCodes.Skill, skill,
                ParametersCodes.ServerTime, new DateTimeDTO(s.Account.Touch()),
                ParametersCodes.VirtualMoney, pet.VirtualMoney,
                ParametersCodes.RealMoney, pet.RealMoney));
        }

        /// <summary>
        /// Takes cost {Real, Virtual} from the pet's money; false (nothing taken) if it is short.
        /// </summary>
        public static bool Pay(PetDTO pet, JToken cost)
        {
            int real = Configs.Int(cost, "Real");
            int virtualMoney = Configs.Int(cost, "Virtual");
            if (pet.RealMoney < real || pet.VirtualMoney < virtualMoney)
            {
                return false;
            }
            pet.RealMoney -= real;
            pet.VirtualMoney -= virtualMoney;
            return true;
        }
    }
}
