// Stand-in for the Photon client library (ExitGames.Client.Photon).
namespace ExitGames.Client.Photon
{
    /// <summary>
    /// Receives the peer's callbacks; PhotonPeer.Service calls them on the caller's thread.
    /// </summary>
    public interface IPhotonPeerListener
    {
        void DebugReturn(DebugLevel level, string message);

        void OnStatusChanged(StatusCode statusCode);

        void OnOperationResponse(OperationResponse operationResponse);

        void OnEvent(EventData eventData);
    }
}
