public interface ILocationFactory
{
    /// <summary>
    /// Builds the location object for the given location name.
    /// </summary>
    Location CreateGameLocation(LocationNames name);
}
