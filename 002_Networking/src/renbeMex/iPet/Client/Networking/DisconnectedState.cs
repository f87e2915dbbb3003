namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Represents disconnected state in which 
    /// clietn is disconnected from server.
    /// </summary>
    public class DisconnectedState : State
    {
        /// <summary>
        /// Initializes new instance of the <see cref="DisconnectedState"/>
        /// with the specified photon server.
        /// </summary>
        /// <param name="photonServer"></param>
        public DisconnectedState(PhotonServer photonServer)
            : base(photonServer) { }
        /// <summary>
        /// Gets type of state.
        /// </summary>
        public override StateType StateType
        {
            get { return StateType.Disconnected; }
        }
    }
}
