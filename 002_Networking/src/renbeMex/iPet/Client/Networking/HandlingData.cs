namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Provides base data for response and event data processing.
    /// </summary>
    public abstract class HandlingData
    {
        /// <summary>
        /// Initializes new instance of the <see cref="HandlingData"/> class.
        /// </summary>
        protected HandlingData() { }
        /// <summary>
        /// Gets or sets value indicating whether response or event is handled.
        /// </summary>
        public bool IsHandled { get; set; }
    }
}
