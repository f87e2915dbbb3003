namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Strategy of the disconnected state.
    /// </summary>
    public class DisconnectedStrategy : Strategy
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DisconnectedStrategy"/> class.
        /// </summary>
        public DisconnectedStrategy(PhotonServer server) : base(server) { }
    }
}
