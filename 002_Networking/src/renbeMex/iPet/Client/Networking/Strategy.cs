using ExitGames.Client.Photon;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Base class for all Photon Server strategies.
    /// </summary>
    public abstract class Strategy
    {
        /// <summary>
        /// Photon Server.
        /// </summary>
        protected PhotonServer server;
            
        /// <summary>
        /// Initializes a new instance of the <see cref="renbeMex.iPet.Client.Networking.Strategy"/> class.
        /// </summary>
        protected Strategy(PhotonServer photonServer)
        {
            // Shared by every derived strategy to send operations.
            this.server = photonServer;
        }
        
        /// <summary>
        /// Handles the operations response from server
        /// </summary>
        /// <param name="operationHandlingData">Received operation response data</param>
        public virtual void HandleOperationResponse(OperationHandlingData operationHandlingData)
        {
        }
        
        /// <summary>
        /// Handles the events from server.
        /// </summary>
        /// <param name="eventHandlingData">Received event data</param>
        public virtual void HandleEvent(EventHandlingData eventHandlingData)
        {
        }

        //some server message e.g. connect
        public virtual void OnStatusChanged(StatusCode statusCode)
        {
        }
    }
}
