namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Represents connected state in which client is connected 
    /// to server but not authenticated and not synchronized.
    /// </summary>
    public class ConnectedState : State
    {
        /// <summary>
        /// Initializes new instance of the <see cref="ConnectedState"/>
        /// with the specified photon server.
        /// </summary>
        /// <param name="photonServer"></param>
        public ConnectedState(PhotonServer photonServer)
            : base(photonServer) { }
        /// <summary>
        /// Gets type of state.
        /// </summary>
        public override StateType StateType
        {
            get { return StateType.Connected; }
        }
    }
}
