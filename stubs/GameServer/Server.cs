// Stand-in game server: listens on 127.0.0.1 and answers the client's operations from memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using renbeMex.iPet.Client.Logic;
using renbeMex.iPet.Client.Networking;
using renbeMex.iPet.Common.DataContracts;
using renbeMex.iPet.Common.EventCodes;
using renbeMex.iPet.Common.OperationCodes;
using renbeMex.iPet.Common.Serialization;
using ExitGames.Client.Photon;

namespace GameServer
{
    /// <summary>
    /// The game server: Start(port) listens on 127.0.0.1 (port 0 picks a free one, see Port);
    /// every request is handled under one lock, so the state needs no other locking.
    /// </summary>
    public class Server
    {
        private readonly List<Session> sessions = new List<Session>();
        private TcpListener listener;

        public Server()
        {
            Configs = Configs.Load();
            Accounts = new List<Account>();
            Random = new Random();
            Sync = new object();
            TurnTimeout = TimeSpan.FromSeconds(30);
            EnemyMoveDelay = TimeSpan.FromSeconds(1);
        }

        /// <summary>
        /// The port listened on, once started.
        /// </summary>
        public int Port { get; private set; }

        /// <summary>
        /// Time a player has for a battle turn before the turn passes.
        /// </summary>
        public TimeSpan TurnTimeout { get; set; }

        /// <summary>
        /// Pause before the server-played side makes its battle move.
        /// </summary>
        public TimeSpan EnemyMoveDelay { get; set; }

        /// <summary>
        /// Where requests and events are logged; null logs nothing.
        /// </summary>
        public TextWriter Log { get; set; }

        public Configs Configs { get; private set; }
        public List<Account> Accounts { get; private set; }
        public Random Random { get; private set; }
        public object Sync { get; private set; }

        public IEnumerable<Session> Sessions
        {
            get { return sessions; }
        }

        public void Start(int port)
        {
            RegisterTypes();
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Tells every client the game is over (ExitGame), then closes the connections.
        /// </summary>
        public void Stop()
        {
            listener.Stop();
            lock (Sync)
            {
                foreach (var session in sessions.ToList())
                {
                    session.Event((byte)CommonGameEvents.ExitGame, null);
                    session.Close();
                }
            }
        }

        public void Write(string format, params object[] args)
        {
            var log = Log;
            if (log != null)
            {
                lock (log)
                {
                    log.WriteLine(format, args);
                }
            }
        }

        internal void Remove(Session session)
        {
            lock (Sync)
            {
                if (session.Battle != null)
                {
                    session.Battle.Stop();
                }
                sessions.Remove(session);
            }
        }

        /// <summary>
        /// Routes a request: registration and login need nothing, pet creation and download a
        /// login, everything else a pet.
        /// </summary>
        internal void Handle(Session s, byte op, Dictionary<byte, object> p)
        {
            switch (op)
            {
                case (byte)OperationCode.Registration: AccountHandler.Register(s, p); return;
                case (byte)OperationCode.Login: AccountHandler.Login(s, p); return;
            }
            if (s.Account == null || (s.Account.Pet == null && op != (byte)OperationCode.CreatePlayerProfile && op != OperationCodes.GetPet))
            {
                s.Reply(op, (short)ReturnCode.OperationNotSupportedByCurrentState, null);
                return;
            }
            switch (op)
            {
                case (byte)OperationCode.CreatePlayerProfile: AccountHandler.CreatePet(s, p); break;
                case OperationCodes.GetPet: AccountHandler.GetPet(s); break;
                case (byte)OperationCode.UpdatePetRigging: PetHandler.UpdateRigging(s, p); break;
                case (byte)OperationCode.MountChestItem: PetHandler.Mount(s, p); break;
                case (byte)OperationCode.UnmountChestItem: PetHandler.Unmount(s, p); break;
                case (byte)OperationCode.UseChestItem: PetHandler.Use(s, p); break;
                case (byte)OperationCode.BuyMedal: PetHandler.BuyMedal(s, p); break;
                case (byte)OperationCode.CraftCommonItem: LabHandler.Craft(s, p); break;
                case (byte)OperationCode.SaveGameResults: LabHandler.SaveResults(s, p); break;
                case (byte)OperationCode.GetTopPlayers: LabHandler.TopPlayers(s); break;
                case OperationCodes.GetAvailableItems: ShopHandler.AvailableItems(s); break;
                case OperationCodes.BuyItem: ShopHandler.Buy(s, p); break;
                case OperationCodes.LearnSkill: ShopHandler.LearnSkill(s, p, false); break;
                case OperationCodes.LevelUpSkill: ShopHandler.LearnSkill(s, p, true); break;
                case (byte)ArenaLobbyOperations.FindEnemy: CommonHandler.FindEnemy(s, p); break;
                case (byte)CommonGameOperations.PurchaseOperations.GetAvailablePurchases: CommonHandler.AvailablePurchases(s); break;
                case CustomOperationCodes.BattleInvite: BattleHandler.Invite(s, p); break;
                case CustomOperationCodes.FightWithMob: BattleHandler.FightWithMob(s, p); break;
                case CustomOperationCodes.GetTopFighters: BattleHandler.TopFighters(s); break;
                case CustomOperationCodes.AcceptBattle: BattleHandler.Accept(s); break;
                case CustomOperationCodes.SendBattleMessage: BattleHandler.Message(s, p); break;
                case CustomOperationCodes.CollectBattleObjects:
                case CustomOperationCodes.UseBattleSkill:
                case CustomOperationCodes.UseElixir:
                    BattleHandler.Move(s, op, p);
                    break;
                default:
                    if (op >= (byte)CommonGameOperations.StateChangeOperations.EnterToBank && op <= (byte)CommonGameOperations.StateChangeOperations.EnterToMap)
                    {
                        CommonHandler.EnterTo(s, op, p);
                    }
                    else
                    {
                        s.Reply(op, (short)ReturnCode.OperationNotSupportedByCurrentState, null);
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds a parameter dictionary from key, value pairs; keys may be bytes or byte enums,
        /// null values are left out.
        /// </summary>
        public static Dictionary<byte, object> P(params object[] pairs)
        {
            var result = new Dictionary<byte, object>();
            for (int i = 0; i < pairs.Length; i += 2)
            {
                if (pairs[i + 1] != null)
                {
                    result[Convert.ToByte(pairs[i])] = pairs[i + 1];
                }
            }
            return result;
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    var session = new Session(this, client);
                    lock (Sync)
                    {
                        sessions.Add(session);
                    }
                    new Thread(session.Run) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
                // Stopped between two accepts.
            }
        }

        private static void RegisterTypes()
        {
            Register<RegistrationRequestDTO>(DataContractsCodes.RegistrationRequestDTO);
            Register<LoginRequestDTO>(DataContractsCodes.LoginRequestDTO);
            Register<UserDTO>(DataContractsCodes.UserDTO);
            Register<PetDTO>(DataContractsCodes.PetDTO);
            Register<DateTimeDTO>(DataContractsCodes.DateTimeDTO);
            Register<InventoryUpdateActionDTO>(DataContractsCodes.InventoryUpdateActionDTO);
            Register<BattleStateDTO>(DataContractsCodes.BattleStateDTO);
            Register<CollectBattleObjectsDTO>(DataContractsCodes.CollectBattleObjectsDTO);
            Register<BattleObjectsSwapDTO>(DataContractsCodes.BattleObjectsSwap);
            Register<SkillDTO>(DataContractsCodes.SkillDTO);
            Register<UseBattleSkillDTO>(DataContractsCodes.UseBattleSkillDTO);
            Register<GeoLocationDTO>(DataContractsCodes.GeoLocationDTO);
            Register<LabGameStatisticsDTO>(DataContractsCodes.LabGameStatisticsDTO);
            Register<BattleStatisticsDTO>(DataContractsCodes.BattleStatisticsDTO);
            Register<ContextDataDTO>(DataContractsCodes.ContextDataDTO);
            Register<CraftingRecipeDTO>(DataContractsCodes.CraftingRecipeDTO);
            Register<PurchaseDTO>(DataContractsCodes.PurchaseDTO);
            Register<ProductDTO>(DataContractsCodes.ProductDTO);
            Register<BattleStatsDTO>(DataContractsCodes.BattleStatsDTO);
            Register<UseBattleItemDTO>(DataContractsCodes.UseBattleItemDTO);
        }

        private static void Register<T>(DataContractsCodes code) where T : class
        {
            PhotonPeer.RegisterType(typeof(T), (byte)code, DataContractsSerializer.SerializeDataContract<T>, DataContractsSerializer.DeserializeDataContract<T>);
        }
    }
}
