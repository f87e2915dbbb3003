// Stand-in game server: state changes, the arena's enemy list and the purchases list.
using System.Collections.Generic;
using System.Linq;
using renbeMex.iPet.Common.DataCodes;
using renbeMex.iPet.Common.DataContracts;
using renbeMex.iPet.Common.OperationCodes;
using renbeMex.iPet.Common.OperationReturnCodes;

namespace GameServer
{
    public static class CommonHandler
    {
        /// <summary>
        /// EnterToMap ... EnterToBank: the state changes, answered with ClientStateChanged; the
        /// park needs a GeoLocationDTO (key 11), else InvalidGeoLocation.
        /// </summary>
        public static void EnterTo(Session s, byte op, Dictionary<byte, object> p)
        {
            if (op == (byte)CommonGameOperations.StateChangeOperations.EnterToPark && !(p.Values.FirstOrDefault() is GeoLocationDTO))
            {
                s.Reply(op, (short)GenericReturnCodes.InvalidGeoLocation, null);
                return;
            }
            s.Location = op;
            s.Reply(op, (short)GenericReturnCodes.ClientStateChanged, null);
        }

        /// <summary>
        /// A page (PageIndex, PageSize: int) of the other accounts' pets as PetList: PetDTO[].
        /// </summary>
        public static void FindEnemy(Session s, Dictionary<byte, object> p)
        {
            int index = System.Convert.ToInt32(p[(byte)CommonDataCodes.PageIndex]);
            int size = System.Convert.ToInt32(p[(byte)CommonDataCodes.PageSize]);
            var pets = s.Server.Accounts.Where(a => a != s.Account && a.Pet != null)
                .Skip(index * size).Take(size).Select(a => a.PublicPet()).ToArray();
            s.Reply((byte)ArenaLobbyOperations.FindEnemy, (short)GenericReturnCodes.Ok, Server.P(CommonDataCodes.PetList, pets));
        }

        /// <summary>
        /// The store sells nothing here: an empty AvailablePurchases list.
        /// </summary>
        public static void AvailablePurchases(Session s)
        {
            s.Reply((byte)CommonGameOperations.PurchaseOperations.GetAvailablePurchases, (short)GenericReturnCodes.Ok,
                Server.P(CommonDataCodes.AvailablePurchases, new PurchaseDTO[0]));
        }
    }
}
