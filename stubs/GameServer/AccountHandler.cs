// Stand-in game server: registration, login, pet creation and pet download.
using System.Collections.Generic;
using System.Linq;
using renbeMex.iPet.Client.DAL;
using renbeMex.iPet.Client.Logic;
using renbeMex.iPet.Client.Networking;
using renbeMex.iPet.Common.DataContracts;

namespace GameServer
{
    public static class AccountHandler
    {
        private const byte RegistrationKey = 0;
        private const byte LoginKey = 1;

        /// <summary>
        /// Refuses a taken e-mail (or facebook token); OK makes the client log in.
        /// </summary>
        public static void Register(Session s, Dictionary<byte, object> p)
        {
            byte op = (byte)OperationCode.Registration;
            if (!VersionValid(s, p, op))
            {
                return;
            }
            var request = (RegistrationRequestDTO)p[RegistrationKey];
            var accounts = s.Server.Accounts;
            if (request.RegistrationMode == RegistrationMode.Facebook)
            {
                if (accounts.Any(a => a.FacebookToken != null && a.FacebookToken == request.FacebookAccessToken))
                {
                    s.Reply(op, (short)ReturnCode.UserWithTheSameFacebookTokenAlreadyExists, null);
                    return;
                }
            }
            else if (accounts.Any(a => a.Email == request.Email))
            {
                s.Reply(op, (short)ReturnCode.UserWithTheSameEmailAlreadyExists, null);
                return;
            }
            accounts.Add(new Account
            {
                Email = request.Email,
                Password = request.Password,
                Username = request.Username,
                FacebookToken = request.RegistrationMode == RegistrationMode.Facebook ? request.FacebookAccessToken : null
            });
            s.Reply(op, (short)ReturnCode.OK, null);
        }

        /// <summary>
        /// Checks the credentials; an account without a pet goes to pet creation (ReadyForPetCreation),
        /// one with a pet to synchronization with the pet's timestamp (ReadyToSync).
        /// </summary>
        public static void Login(Session s, Dictionary<byte, object> p)
        {
            byte op = (byte)OperationCode.Login;
            if (!VersionValid(s, p, op))
            {
                return;
            }
            var request = (LoginRequestDTO)p[LoginKey];
            var account = request.LoginMode == LoginMode.Facebook
                ? s.Server.Accounts.FirstOrDefault(a => a.FacebookToken != null && a.FacebookToken == request.FacebookAccessToken)
                : s.Server.Accounts.FirstOrDefault(a => a.Email == request.Email && a.Password == request.Password);
            if (account == null)
            {
                s.Reply(op, (short)ReturnCode.InvalidLoginAndPassword, null);
                return;
            }
            s.Account = account;
            if (account.Pet == null)
            {
                s.Reply(op, (short)ReturnCode.ReadyForPetCreation, Server.P(ParameterCode.User, account.User));
            }
            else
            {
                s.Reply(op, (short)ReturnCode.ReadyToSync, Server.P(
                    ParameterCode.User, account.User,
                    ParameterCode.ServerDateTime, new DateTimeDTO(account.Timestamp)));
            }
        }

        /// <summary>
        /// A new pet from the genome, named after the user, with starting money.
        /// </summary>
        public static void CreatePet(Session s, Dictionary<byte, object> p)
        {
            var account = s.Account;
            account.Pet = new PetDTO
            {
                Id = System.Guid.NewGuid().ToString("N"),
                Nickname = account.Username ?? "Pet",
                Genome = (string)p[(byte)ParameterCode.PetGenom],
                UserId = account.Id,
                VirtualMoney = 1000,
                RealMoney = 10,
                Chest = new List<ChestItemDTO>(),
                Bag = new List<RigItemDTO>(),
                Rigging = new List<RigItemDTO>(),
                House = new List<HouseItemDTO>(),
                Skills = new List<SkillDTO>(),
                Recipes = new List<CraftingRecipeDTO>(),
                Medals = new List<string>()
            };
            s.Reply((byte)OperationCode.CreatePlayerProfile, (short)ReturnCode.OK, Server.P(
                ParameterCode.PetDTO, account.Pet,
                ParameterCode.RecordTimestamp, new DateTimeDTO(account.Touch())));
        }

        public static void GetPet(Session s)
        {
            var account = s.Account;
            s.Reply(OperationCodes.GetPet, ReturnCodes.Ok, account.Pet == null ? null : Server.P(
                ParametersCodes.Pet, account.Pet,
                ParametersCodes.DateTime, new DateTimeDTO(account.Timestamp)));
        }

        private static bool VersionValid(Session s, Dictionary<byte, object> p, byte op)
        {
            object version;
            p.TryGetValue((byte)ParameterCode.ClientVersion, out version);
            string expected = s.Server.Configs.ClientVersion;
            if (expected != null && (version as string ?? string.Empty).Trim() != expected)
            {
                s.Reply(op, (short)ReturnCode.InvalidClientVersion, null);
                return false;
            }
            return true;
        }
    }
}
