/// <summary>
/// A location's music; the location config gives an object or null.
/// </summary>
public class Music
{
}
