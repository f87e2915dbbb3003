namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Types of the client states.
    /// </summary>
    public enum StateType
    {
        Disconnected,
        Connected,
        Authenticated,
        Synchronized
    }
}
