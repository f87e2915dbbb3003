namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Registration kind a failed registration refers to.
    /// </summary>
    public enum RegistrationType
    {
        Facebook,
        Application,
        Unknown
    }
}
