/// <summary>
/// Plain data holder for a lobby user's genom, level, name and user id, filled through the
/// constructor or the setters.
/// </summary>
public class ArenaLobbyUserInfo
{
    public string Genom { get; set; }
    public int Level { get; set; }
    public string Name { get; set; }
    public string UserId { get; set; }

    public ArenaLobbyUserInfo(string genom, int level, string name, string userId)
    {
        Genom = genom;
        Level = level;
        Name = name;
        UserId = userId;
    }

    public ArenaLobbyUserInfo()
    {
        
    }
}
