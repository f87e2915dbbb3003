// Stand-in for the Photon client library (ExitGames.Client.Photon).
namespace ExitGames.Client.Photon
{
    /// <summary>
    /// State of the peer's connection.
    /// </summary>
    public enum PeerStateValue
    {
        Disconnected,
        Connecting,
        Connected,
        Disconnecting
    }
}
