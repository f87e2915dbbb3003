// Stand-in for the Photon client library (ExitGames.Client.Photon).
namespace ExitGames.Client.Photon
{
    /// <summary>
    /// Connection status changes reported to IPhotonPeerListener.OnStatusChanged.
    /// </summary>
    public enum StatusCode
    {
        /// <summary>The connection is open.</summary>
        Connect,
        /// <summary>The peer closed the connection itself.</summary>
        Disconnect,
        /// <summary>The server could not be reached.</summary>
        TimeoutDisconnect,
        /// <summary>The server closed or lost the connection.</summary>
        DisconnectByServer,
        DisconnectByServerUserLimit,
        DisconnectByServerLogic,
        EncryptionEstablished,
        EncryptionFailedToEstablish
    }
}
