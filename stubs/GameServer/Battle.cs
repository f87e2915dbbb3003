// Stand-in game server: one battle, the enemy side played by the server.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using renbeMex.iPet.Client.Networking;
using renbeMex.iPet.Common;
using renbeMex.iPet.Common.DataCodes;
using renbeMex.iPet.Common.DataContracts;
using renbeMex.iPet.Common.EventCodes;

namespace GameServer
{
    /// <summary>
    /// A 6x6 grid (cell x * 6 + y, as the client reads it) and both fighters' stats. The grid
    /// follows the client's battle board: a swap stays only when it makes a run of three or more,
    /// runs are destroyed and stones shift right along their rows until no run is left, nothing
    /// is added; a grid without moves is replaced (BattleGridGenerated). A destroyed stone gives
    /// its colour's mana, a skull takes 10 health (plus attack skills) from the other side. A
    /// collect or a skill passes the turn, an elixir does not; IsClientTurn in every event is
    /// whose turn it is afterwards. The client's turn lasts Server.TurnTimeout; the enemy moves
    /// after Server.EnemyMoveDelay with the first swap that collects. Health at 0 ends the battle:
    /// PlayerWinBattle carries the beaten pet's id and, for a client win, the awards.
    /// </summary>
    public class Battle
    {
        private const int Size = 6;
        private const int SkullDamage = 10;
        private static readonly string[] effectTypes = { "None", "Empty", "ChangeHitPointsEffect", "ChangeAttackEffect", "AddTime",
            "CleanField", "DeleteCross", "DeleteSquare", "DeleteByType", "SwapGreenToRed" };

        private readonly Session session;
        private readonly Server server;
        private readonly Account account;
        private readonly PetDTO enemyPet;
        private readonly Account enemyAccount;
        private readonly int enemyLevel;
        private readonly FighterStatsDTO client;
        private readonly FighterStatsDTO enemy;
        private readonly byte[] grid = new byte[Size * Size];
        private Timer timer;
        private int turn;
        private int attackBonus;

        /// <summary>
        /// enemyAccount is null for a tower mob.
        /// </summary>
        public Battle(Session session, PetDTO enemyPet, Account enemyAccount, int enemyLevel)
        {
            this.session = session;
            server = session.Server;
            account = session.Account;
            this.enemyPet = enemyPet;
            this.enemyAccount = enemyAccount;
            this.enemyLevel = enemyLevel;
            client = new FighterStatsDTO { HitPoints = (short)server.Configs.Stat("HealthFlow", server.Configs.Level(account.Pet.Experience), 100) };
            enemy = new FighterStatsDTO { HitPoints = (short)server.Configs.Stat("HealthFlow", enemyLevel, 100) };
        }

        public bool ClientTurn { get; private set; }

        /// <summary>
        /// Sends StartBattleConfirmed with the grid; the client moves first.
        /// </summary>
        public void Start()
        {
            if (session.Battle != null)
            {
                session.Battle.Stop();
            }
            session.Battle = this;
            NewGrid();
            ClientTurn = true;
            session.Event(CustomEventCodes.StartBattleConfirmed, Server.P(
                ParameterCodes.IsClientTurn, true,
                ParameterCodes.BattleState, new BattleStateDTO { ClientStats = client, EnemyStats = enemy, EnemyPet = enemyPet, Match3Grid = Kinds() }));
            NextTurn();
        }

        public void Stop()
        {
            if (timer != null)
            {
                timer.Dispose();
            }
            if (session.Battle == this)
            {
                session.Battle = null;
            }
        }

        public void Collect(BattleObjectsSwapDTO swap)
        {
            if (swap == null || swap.X1 >= Size || swap.X2 >= Size || swap.Y1 >= Size || swap.Y2 >= Size
                || Math.Abs(swap.X1 - swap.X2) + Math.Abs(swap.Y1 - swap.Y2) != 1)
            {
                session.Reply(CustomOperationCodes.CollectBattleObjects, ErrorCodes.CantSwapBattleObjects, null);
                return;
            }
            session.Reply(CustomOperationCodes.CollectBattleObjects, ErrorCodes.OK, null);
            Apply(swap, true);
        }

        /// <summary>
        /// A learned active skill for its level's ManaCost; ChangeHitPointsEffect heals the client
        /// and ChangeAttackEffect adds to its skull damage by the level's ChangeConfig value; the
        /// board effects are played on the grid as the client plays them.
        /// </summary>
        public void UseSkill(string id, ContextDataDTO context)
        {
            byte op = CustomOperationCodes.UseBattleSkill;
            var skill = account.Pet.Skills.FirstOrDefault(k => k.Id == id);
            var config = Configs.Get(server.Configs.Skills, id ?? string.Empty);
            var levels = Configs.Get(config, "Levels") as JArray;
            if (skill == null || levels == null || levels.Count == 0)
            {
                session.Reply(op, ErrorCodes.SkillNotFound, null);
                return;
            }
            var active = Configs.Get(config, "Active");
            if (active != null && !(bool)active)
            {
                session.Reply(op, ErrorCodes.SkillNotAvaliableNow, null);
                return;
            }
            int index = Math.Min(Math.Max((int)skill.Level, 1), levels.Count) - 1;
            var cost = Configs.Get(levels[index], "ManaCost");
            int red = Configs.Int(cost, "Red"), green = Configs.Int(cost, "Green"), blue = Configs.Int(cost, "Blue");
            if (client.RedStones < red || client.GreenStones < green || client.BlueStones < blue)
            {
                session.Reply(op, ErrorCodes.SkillManaRequired, null);
                return;
            }
            client.RedStones -= (short)red;
            client.GreenStones -= (short)green;
            client.BlueStones -= (short)blue;
            var effect = Configs.Get(config, "EffectConfig");
            var type = Configs.Get(effect, "EffectType");
            string typeName = type == null ? null : type.Type == JTokenType.Integer ? effectTypes.ElementAtOrDefault((int)type) : (string)type;
            var change = Configs.Get(Configs.Get(effect, "Parameters"), "ChangeConfig") as JArray;
            int value = change == null || change.Count == 0 ? 0 : (int)change[Math.Min(index, change.Count - 1)];
            if (typeName == "ChangeHitPointsEffect")
            {
                client.HitPoints += (short)value;
            }
            else if (typeName == "ChangeAttackEffect")
            {
                attackBonus += value;
            }
            else
            {
                PlayEffect(typeName, context == null ? null : context[ContextDataKeys.Point] as PointDTO);
            }
            session.Reply(op, ErrorCodes.OK, null);
            ClientTurn = false;
            session.Event(CustomEventCodes.BattleSkillUsed, Server.P(
                ParameterCodes.IsClientTurn, ClientTurn,
                ParameterCodes.PetId, account.Pet.Id,
                ParameterCodes.SkillUsageData, new UseBattleSkillDTO
                {
                    ClientStats = client,
                    EnemyStats = enemy,
                    Skill = new SkillDTO { Id = id, Level = skill.Level },
                    ContextData = context ?? new ContextDataDTO()
                }));
            RenewGrid();
            EndTurn();
        }

        /// <summary>
        /// An elixir from the chest adds its Effects Health and Red/Green/BlueStones; the turn goes on.
        /// </summary>
        public void UseElixir(string id)
        {
            string kind;
            var item = server.Configs.FindItem(id, out kind);
            if (kind != "ElixirItems" || !account.TakeFromChest(id))
            {
                session.Reply(CustomOperationCodes.UseElixir, ErrorCodes.ItemNotFound, null);
                return;
            }
            var effects = Configs.Get(item, "Effects");
            client.HitPoints += (short)Configs.Int(effects, "Health");
            client.RedStones += (short)Configs.Int(effects, "RedStones");
            client.GreenStones += (short)Configs.Int(effects, "GreenStones");
            client.BlueStones += (short)Configs.Int(effects, "BlueStones");
            session.Reply(CustomOperationCodes.UseElixir, ErrorCodes.OK, null);
            session.Event(CustomEventCodes.BattleItemUsed, Server.P(
                ParameterCodes.IsClientTurn, ClientTurn,
                ParameterCodes.PetId, account.Pet.Id,
                ParameterCodes.ItemUsageData, new UseBattleItemDTO { ClientStats = client, EnemyStats = enemy, ItemId = id },
                ParameterCodes.OperationTimestamp, new DateTimeDTO(account.Touch())));
        }

        private void Apply(BattleObjectsSwapDTO swap, bool byClient)
        {
            int a = swap.X1 * Size + swap.Y1, b = swap.X2 * Size + swap.Y2;
            Swap(a, b);
            if (Runs().Count == 0)
            {
                Swap(a, b);
            }
            Cleanup(byClient);
            ClientTurn = !byClient;
            session.Event(CustomEventCodes.BattleObjectsCollected, Server.P(
                ParameterCodes.IsClientTurn, ClientTurn,
                ParameterCodes.BattleObjectsCollectedData, new CollectBattleObjectsDTO { ClientStats = client, EnemyStats = enemy, BattleObjectsSwap = swap }));
            RenewGrid();
            EndTurn();
        }

        /// <summary>
        /// The board effects of skills (Match3Controller's destruction patterns).
        /// </summary>
        private void PlayEffect(string typeName, PointDTO point)
        {
            var cells = new List<int>();
            for (int x = 0; x < Size; x++)
            {
                for (int y = 0; y < Size; y++)
                {
                    int i = x * Size + y;
                    bool inCross = point != null && (x == point.X || y == point.Y);
                    bool inSquare = point != null && Math.Abs(x - point.X) <= 1 && Math.Abs(y - point.Y) <= 1 && (x != point.X || y != point.Y);
                    if ((typeName == "DeleteCross" && inCross) || (typeName == "DeleteSquare" && inSquare))
                    {
                        cells.Add(i);
                    }
                }
            }
            Destroy(cells, true);
            Cleanup(true);
        }

        /// <summary>
        /// Empties the cells, counting what they held for the side that destroyed them, then
        /// shifts the stones right along their rows.
        /// </summary>
        private void Destroy(List<int> cells, bool byClient)
        {
            var gainer = byClient ? client : enemy;
            foreach (int i in cells)
            {
                switch ((BattleObjectKind)grid[i])
                {
                    case BattleObjectKind.RedStone: gainer.RedStones++; break;
                    case BattleObjectKind.GreenStone: gainer.GreenStones++; break;
                    case BattleObjectKind.BlueStone: gainer.BlueStones++; break;
                    case BattleObjectKind.Skull: Hurt(byClient ? enemy : client, SkullDamage + (byClient ? attackBonus : 0)); break;
                }
                grid[i] = 0;
            }
            for (int y = 0; y < Size; y++)
            {
                int free = Size - 1;
                for (int x = Size - 1; x >= 0; x--)
                {
                    byte kind = grid[x * Size + y];
                    if (kind != 0)
                    {
                        grid[x * Size + y] = 0;
                        grid[free-- * Size + y] = kind;
                    }
                }
            }
        }

        private void Cleanup(bool byClient)
        {
            for (var runs = Runs(); runs.Count > 0; runs = Runs())
            {
                Destroy(runs, byClient);
            }
        }

        private void RenewGrid()
        {
            if (FindMove() == null)
            {
                NewGrid();
                session.Event(CustomEventCodes.BattleGridGenerated, Server.P(ParameterCodes.BattleGrid, Kinds()));
            }
        }

        private void EndTurn()
        {
            if (client.HitPoints <= 0 || enemy.HitPoints <= 0)
            {
                Finish(enemy.HitPoints <= 0);
            }
            else
            {
                NextTurn();
            }
        }

        /// <summary>
        /// Starts the timer of the turn: the client's timeout or the enemy's move.
        /// </summary>
        private void NextTurn()
        {
            if (timer != null)
            {
                timer.Dispose();
            }
            int current = ++turn;
            timer = new Timer(_ => OnTimer(current), null, ClientTurn ? server.TurnTimeout : server.EnemyMoveDelay, Timeout.InfiniteTimeSpan);
        }

        private void OnTimer(int current)
        {
            lock (server.Sync)
            {
                if (session.Battle != this || current != turn)
                {
                    return;
                }
                if (ClientTurn)
                {
                    ClientTurn = false;
                    session.Event(CustomEventCodes.BattleTurnTimeout, Server.P(
                        ParameterCodes.IsClientTurn, ClientTurn,
                        ParameterCodes.FighterStats, new BattleStatsDTO { ClientStats = client, EnemyStats = enemy }));
                    NextTurn();
                }
                else
                {
                    Apply(FindMove(), false);
                }
            }
        }

        /// <summary>
        /// Win: experience 10 and money 5 + 5 per enemy level and a chest item; arena battles move
        /// ELO by 10; becoming first of the day's fighters brings the daily award, of the month's the
        /// monthly one.
        /// </summary>
        private void Finish(bool won)
        {
            Stop();
            var pet = account.Pet;
            bool wasFirst = DayFirst() == account;
            bool wasMonthFirst = MonthFirst() == account;
            account.LastBattle = DateTime.UtcNow;
            if (enemyAccount != null)
            {
                account.Elo += won ? 10 : -10;
                enemyAccount.Elo -= won ? 10 : -10;
            }
            object experience = null, money = null, action = null;
            if (won)
            {
                experience = (short)(10 * enemyLevel);
                money = (short)(5 * enemyLevel + 5);
                pet.Experience += (short)experience;
                pet.VirtualMoney += (short)money;
                string itemId = server.Configs.RandomChestItem(server.Random);
                action = itemId == null ? null : account.AddItem(itemId, "ChestItems");
            }
            session.Event(CustomEventCodes.PlayerWinBattle, Server.P(
                ParameterCodes.PetId, won ? enemyPet.Id : pet.Id,
                ParameterCodes.OperationTimestamp, new DateTimeDTO(won ? account.Touch() : account.Timestamp),
                ParameterCodes.Experience, experience,
                ParameterCodes.MoneyAmount, money,
                ParameterCodes.InventoryUpdateAction, action));
            if (won && !wasFirst && DayFirst() == account && account.BattleAwardDate != DateTime.UtcNow.Date)
            {
                account.BattleAwardDate = DateTime.UtcNow.Date;
                LabHandler.Award(session, (byte)NotificationEvents.AwardBattleFighter, PetDataCodes.ELO, account.Elo, true);
            }
            if (won && !wasMonthFirst && MonthFirst() == account && account.BattleAwardMonth != LabHandler.MonthStart())
            {
                account.BattleAwardMonth = LabHandler.MonthStart();
                LabHandler.Award(session, (byte)NotificationEvents.AwardBattleFighter, PetDataCodes.ELO, account.Elo, false);
            }
        }

        private Account DayFirst()
        {
            return server.Accounts.Where(a => a.Pet != null && a.LastBattle.Date == DateTime.UtcNow.Date).OrderByDescending(a => a.Elo).FirstOrDefault();
        }

        private Account MonthFirst()
        {
            return server.Accounts.Where(a => a.Pet != null && a.LastBattle >= LabHandler.MonthStart()).OrderByDescending(a => a.Elo).FirstOrDefault();
        }

        private static void Hurt(FighterStatsDTO fighter, int damage)
        {
            fighter.HitPoints = (short)Math.Max(0, fighter.HitPoints - damage);
        }

        private void NewGrid()
        {
            do
            {
                for (int i = 0; i < grid.Length; i++)
                {
                    grid[i] = (byte)server.Random.Next(1, 5);
                }
            }
            while (Runs().Count > 0 || FindMove() == null);
        }

        private BattleObjectKind[] Kinds()
        {
            return grid.Select(kind => (BattleObjectKind)kind).ToArray();
        }

        private void Swap(int a, int b)
        {
            byte kind = grid[a];
            grid[a] = grid[b];
            grid[b] = kind;
        }

        /// <summary>
        /// Cells in runs of three or more of one kind, along x or y.
        /// </summary>
        private List<int> Runs()
        {
            var cells = new HashSet<int>();
            for (int x = 0; x < Size; x++)
            {
                for (int y = 0; y < Size; y++)
                {
                    int i = x * Size + y;
                    if (grid[i] == 0)
                    {
                        continue;
                    }
                    if (x + 2 < Size && grid[i + Size] == grid[i] && grid[i + 2 * Size] == grid[i])
                    {
                        cells.UnionWith(new[] { i, i + Size, i + 2 * Size });
                    }
                    if (y + 2 < Size && grid[i + 1] == grid[i] && grid[i + 2] == grid[i])
                    {
                        cells.UnionWith(new[] { i, i + 1, i + 2 });
                    }
                }
            }
            return cells.ToList();
        }

        /// <summary>
        /// The first swap of two neighbouring stones that makes a run; null when there is none.
        /// </summary>
        private BattleObjectsSwapDTO FindMove()
        {
            for (int x = 0; x < Size; x++)
            {
                for (int y = 0; y < Size; y++)
                {
                    foreach (var other in new[] { new[] { x + 1, y }, new[] { x, y + 1 } })
                    {
                        if (other[0] >= Size || other[1] >= Size)
                        {
                            continue;
                        }
                        int i = x * Size + y, j = other[0] * Size + other[1];
                        if (grid[i] == 0 || grid[j] == 0 || grid[i] == grid[j])
                        {
                            continue;
                        }
                        Swap(i, j);
                        bool collects = Runs().Count > 0;
                        Swap(i, j);
                        if (collects)
                        {
                            return new BattleObjectsSwapDTO { X1 = (byte)x, Y1 = (byte)y, X2 = (byte)other[0], Y2 = (byte)other[1] };
                        }
                    }
                }
            }
            return null;
        }
    }
}
