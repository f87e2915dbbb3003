namespace renbeMex.iPet.Client.Networking
{
    using ExitGames.Client.Photon;
    /// <summary>
    /// Represents event handling data.
    /// </summary>
    public class EventHandlingData : HandlingData
    {
        /// <summary>
        /// Event data containing information received from server.
        /// </summary>
        private EventData eventData;
        /// <summary>
        /// Initializes new instance of the <see cref="EventHandlingData"/> class.
        /// </summary>
        /// <param name="eventData">Event data containing information received from server.</param>
        public EventHandlingData(EventData eventData)
        {
            // The event is stored as given and is not checked for null.
            this.eventData = eventData;
        }
        /// <summary>
        /// Gets event data containing information received from server.
        /// </summary>
        public EventData EventData
        {
            get { return eventData; }
        }
    }
}
