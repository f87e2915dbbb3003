// Stand-in for the Photon client library (ExitGames.Client.Photon).
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    /// <summary>
    /// The server's reply to an operation.
    /// </summary>
    public class OperationResponse
    {
        public byte OperationCode { get; set; }

        public short ReturnCode { get; set; }

        public string DebugMessage { get; set; }

        public Dictionary<byte, object> Parameters { get; set; }
    }
}
