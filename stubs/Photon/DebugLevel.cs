// Stand-in for the Photon client library (ExitGames.Client.Photon).
namespace ExitGames.Client.Photon
{
    /// <summary>
    /// Level of a message passed to IPhotonPeerListener.DebugReturn.
    /// </summary>
    public enum DebugLevel
    {
        Error,
        Warning
    }
}
