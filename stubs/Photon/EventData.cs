// Stand-in for the Photon client library (ExitGames.Client.Photon).
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    /// <summary>
    /// An event sent by the server.
    /// </summary>
    public class EventData
    {
        public byte Code { get; set; }

        public Dictionary<byte, object> Parameters { get; set; }
    }
}
