namespace renbeMex.iPet.Client.Networking
{
    using ExitGames.Client.Photon;
    /// <summary>
    /// Represents operation handling data.
    /// </summary>
    public class OperationHandlingData : HandlingData
    {
        /// <summary>
        /// Operation response data.
        /// </summary>
        private OperationResponse operationResponse;
        /// <summary>
        /// Initializes new instance of the <see cref="OperationHandlingData"/> class.
        /// </summary>
        /// <param name="operationResponse">Operation response.</param>
        public OperationHandlingData(OperationResponse operationResponse)
        {
            // The response is stored as given and is not checked for null.
            this.operationResponse = operationResponse;
        }
        /// <summary>
        /// Gets operation response data.
        /// </summary>
        public OperationResponse OperationResponse
        {
            get { return operationResponse; }
        }
    }
}
