// Stand-in game server: crafting, lab mini-game results and the lab top lists.
using System;
using System.Collections.Generic;
using System.Linq;
using renbeMex.iPet.Client.Networking;
using renbeMex.iPet.Common.DataCodes;
using renbeMex.iPet.Common.DataContracts;
using renbeMex.iPet.Common.EventCodes;

namespace GameServer
{
    public static class LabHandler
    {
        /// <summary>
        /// Combines the chest items by the CraftingConfig rule for their ids: the sources leave
        /// the chest, the result enters it and its recipe is learned.
        /// </summary>
        public static void Craft(Session s, Dictionary<byte, object> p)
        {
            byte op = (byte)OperationCode.CraftCommonItem;
            var request = (CraftingRecipeDTO)p[(byte)ParameterCode.ItemDTO];
            var account = s.Account;
            var sources = request.SourceItemIds == null ? new List<string>() : request.SourceItemIds.ToList();
            var rule = s.Server.Configs.FindCraftingRule(sources);
            bool present = sources.GroupBy(id => id).All(g => account.Pet.Chest.Any(c => c.Id == g.Key && c.ItemsCount >= g.Count()));
            if (rule == null || !present)
            {
                s.Reply(op, (short)ReturnCode.ImpossibleCraftItem, null);
                return;
            }
            foreach (var id in sources)
            {
                account.TakeFromChest(id);
            }
            string resultId = (string)Configs.Get(rule, "ResultItemId");
            string kind;
            s.Server.Configs.FindItem(resultId, out kind);
            var action = account.AddItem(resultId, kind ?? "ChestItems");
            var recipe = PetHandler.LearnRecipe(account, Configs.Strings(Configs.Get(rule, "SourceItemIds")), resultId);
            s.Reply(op, (short)ReturnCode.ResultOK, Server.P(
                ParameterCode.RecordTimestamp, new DateTimeDTO(account.Touch()),
                ParameterCode.ItemDTO, recipe,
                ParameterCode.MainInventoryActionDTO, action));
        }

        /// <summary>
        /// Points over 0 earn points / 10 experience and money, and a chest item from 100 points;
        /// taking first place of the day also brings the daily award, and of the month the monthly one.
        /// </summary>
        public static void SaveResults(Session s, Dictionary<byte, object> p)
        {
            byte op = (byte)OperationCode.SaveGameResults;
            short points = (short)p[(byte)ParameterCode.GameResults];
            var account = s.Account;
            if (points <= 0)
            {
                s.Reply(op, (short)ReturnCode.InvalidGameResult, null);
                return;
            }
            short experience = (short)(points / 10);
            short money = (short)(points / 10);
            account.Pet.Experience += experience;
            account.Pet.VirtualMoney += money;
            string itemId = points >= 100 ? s.Server.Configs.RandomChestItem(s.Server.Random) : null;
            var action = itemId == null ? null : account.AddItem(itemId, "ChestItems");
            bool wasFirst = DayTop(s.Server).FirstOrDefault() == account;
            bool wasMonthFirst = MonthTop(s.Server).FirstOrDefault() == account;
            account.LabResults.Add(new KeyValuePair<DateTime, int>(DateTime.UtcNow, points));
            s.Reply(op, (short)ReturnCode.ResultOK, Server.P(
                ParameterCode.RecordTimestamp, new DateTimeDTO(account.Touch()),
                ParameterCode.Experience, experience,
                ParameterCode.Money, money,
                ParameterCode.GameResults, points,
                ParameterCode.MainInventoryActionDTO, action));
            if (!wasFirst && DayTop(s.Server).First() == account && account.LabAwardDate != DateTime.UtcNow.Date)
            {
                account.LabAwardDate = DateTime.UtcNow.Date;
                Award(s, (byte)NotificationEvents.AwardLabGamePlayer, LabDataCodes.GameResults, (short)Best(account), true);
            }
            if (!wasMonthFirst && MonthTop(s.Server).First() == account && account.LabAwardMonth != MonthStart())
            {
                account.LabAwardMonth = MonthStart();
                Award(s, (byte)NotificationEvents.AwardLabGamePlayer, LabDataCodes.GameResults, (short)Month(account), false);
            }
        }

        public static void TopPlayers(Session s)
        {
            var statistics = new LabGameStatisticsDTO
            {
                DayTopPlayers = Rating(DayTop(s.Server), a => Best(a)),
                MonthTopPlayers = Rating(MonthTop(s.Server), Month)
            };
            s.Reply((byte)OperationCode.GetTopPlayers, (short)ReturnCode.OK, Server.P(ParameterCode.LabGameStatistics, statistics));
        }

        /// <summary>
        /// Sends a daily (or, daily false, the month's) award notification (lab or battle) with a
        /// chest item, which is added to the pet.
        /// </summary>
        public static void Award(Session s, byte eventCode, object scoreKey, object score, bool daily)
        {
            var account = s.Account;
            string itemId = s.Server.Configs.RandomChestItem(s.Server.Random);
            var action = itemId == null ? null : account.AddItem(itemId, "ChestItems");
            s.Event(eventCode, Server.P(
                AwardDataCodes.IsDailyAward, daily,
                AwardDataCodes.AwardDate, new DateTimeDTO(daily ? DateTime.UtcNow.Date : MonthStart()),
                scoreKey, score,
                CommonDataCodes.InventoryUpdateActions, action,
                ParameterCode.RecordTimestamp, new DateTimeDTO(account.Touch())));
        }

        private static IEnumerable<Account> DayTop(Server server)
        {
            return server.Accounts.Where(a => Best(a) > 0).OrderByDescending(a => Best(a));
        }

        private static IEnumerable<Account> MonthTop(Server server)
        {
            return server.Accounts.Where(a => Month(a) > 0).OrderByDescending(Month);
        }

        /// <summary>The first day of this month (UTC).</summary>
        public static DateTime MonthStart()
        {
            return DateTime.UtcNow.Date.AddDays(1 - DateTime.UtcNow.Day);
        }

        private static int Best(Account account)
        {
            return account.LabResults.Where(r => r.Key.Date == DateTime.UtcNow.Date).Select(r => r.Value).DefaultIfEmpty(0).Max();
        }

        private static int Month(Account account)
        {
            var now = DateTime.UtcNow;
            return account.LabResults.Where(r => r.Key.Year == now.Year && r.Key.Month == now.Month).Sum(r => r.Value);
        }

        private static List<LabGameRatingDTO> Rating(IEnumerable<Account> ranked, Func<Account, int> points)
        {
            return ranked.Where(a => a.Pet != null).Take(10)
                .Select((a, i) => new LabGameRatingDTO { Position = i + 1, Pet = a.PublicPet(), Points = points(a) }).ToList();
        }
    }
}
