// Stand-in game server: arena invitations, tower fights, battle moves and the fighters' top lists.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using renbeMex.iPet.Client.Networking;
using renbeMex.iPet.Common.DataContracts;

namespace GameServer
{
    public static class BattleHandler
    {
        /// <summary>
        /// EnemyPetId carries a user id; the invited side is played by the server and accepts at
        /// once, so OK is followed by StartBattleConfirmed.
        /// </summary>
        public static void Invite(Session s, Dictionary<byte, object> p)
        {
            string userId = (string)p[ParameterCodes.EnemyPetId];
            var enemy = s.Server.Accounts.FirstOrDefault(a => a.Id == userId && a.Pet != null && a != s.Account);
            if (enemy == null)
            {
                s.Reply(CustomOperationCodes.BattleInvite, ErrorCodes.EnemyPetNotAvaliable, null);
                return;
            }
            if (s.Server.Sessions.Any(x => x.Account == enemy && x.Battle != null))
            {
                s.Reply(CustomOperationCodes.BattleInvite, ErrorCodes.EnemyPetInBattle, null);
                return;
            }
            s.Reply(CustomOperationCodes.BattleInvite, ErrorCodes.OK, null);
            int level = s.Server.Configs.Level(enemy.Pet.Experience);
            new Battle(s, enemy.PublicPet(), enemy, level).Start();
        }

        /// <summary>
        /// TowerLevel carries the tower level; the level's mob (MobsConfig) is the enemy, a pet
        /// of gender 2 whose nickname and id are the mob's ID. No reply: the battle starts.
        /// </summary>
        public static void FightWithMob(Session s, Dictionary<byte, object> p)
        {
            int level = Math.Max(1, Convert.ToInt32(p[ParameterCodes.TowerLevel]));
            var mobs = Configs.Get(s.Server.Configs.Mobs, "Mobs") as JArray ?? new JArray();
            var mob = mobs.FirstOrDefault(m => Configs.Int(m, "TowerLevel") == level) ?? (level <= mobs.Count ? mobs[level - 1] : null);
            string id = mob == null ? "Mob" + level : (string)Configs.Get(mob, "ID");
            var pet = new PetDTO
            {
                Id = id,
                Nickname = id,
                Genome = "_2_0_0_0",
                Experience = s.Server.Configs.Stat("MaxExperienceFlow", level, 0)
            };
            new Battle(s, pet, null, level).Start();
        }

        /// <summary>
        /// Nobody invites the client, so there is nothing to accept: StartBattleRejected.
        /// </summary>
        public static void Accept(Session s)
        {
            s.Event(CustomEventCodes.StartBattleRejected, null);
        }

        /// <summary>
        /// The server-played side repeats the chat message back.
        /// </summary>
        public static void Message(Session s, Dictionary<byte, object> p)
        {
            s.Event(CustomEventCodes.SendBattleMessage, Server.P(ParameterCodes.BattleMessageData, p[ParameterCodes.BattleMessageData]));
        }

        public static void Move(Session s, byte op, Dictionary<byte, object> p)
        {
            var battle = s.Battle;
            if (battle == null)
            {
                s.Reply(op, (short)ReturnCode.OperationNotSupportedByCurrentState, null);
            }
            else if (!battle.ClientTurn)
            {
                s.Reply(op, ErrorCodes.NotYourTurn, null);
            }
            else if (op == CustomOperationCodes.CollectBattleObjects)
            {
                battle.Collect((BattleObjectsSwapDTO)p[ParameterCodes.SwapData]);
            }
            else if (op == CustomOperationCodes.UseBattleSkill)
            {
                object context;
                p.TryGetValue(ParameterCodes.ContextData, out context);
                battle.UseSkill((string)p[ParameterCodes.SkillId], context as ContextDataDTO);
            }
            else
            {
                battle.UseElixir((string)p[ParameterCodes.ItemId]);
            }
        }

        /// <summary>
        /// Rating: today's fighters and all fighters, by ELO.
        /// </summary>
        public static void TopFighters(Session s)
        {
            var fighters = s.Server.Accounts.Where(a => a.Pet != null).OrderByDescending(a => a.Elo).ToList();
            var statistics = new BattleStatisticsDTO
            {
                DayTopFighters = Rating(fighters.Where(a => a.LastBattle.Date == DateTime.UtcNow.Date)),
                TopFighters = Rating(fighters)
            };
            s.Reply(CustomOperationCodes.GetTopFighters, ErrorCodes.OK, Server.P(ParameterCodes.Rating, statistics));
        }

        private static List<BattleRatingDTO> Rating(IEnumerable<Account> ranked)
        {
            return ranked.Take(10).Select((a, i) => new BattleRatingDTO { Position = i + 1, Pet = a.PublicPet(), ELO = a.Elo }).ToList();
        }
    }
}
