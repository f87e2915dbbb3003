// Stand-in for the Photon client library (ExitGames.Client.Photon).
namespace ExitGames.Client.Photon
{
    /// <summary>
    /// Transport the caller asks for; the stand-in always talks over a loopback TCP socket.
    /// </summary>
    public enum ConnectionProtocol
    {
        Udp
    }
}
