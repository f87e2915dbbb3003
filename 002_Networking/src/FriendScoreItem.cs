//Class for storing score info about friends
public class FriendScoreItem
{
    public FriendScoreItem()
    {
    }

    //Pet info
    public string PetName { get; set; }
    /// <summary>
    /// Identifies the pet; PetName alone is only for display.
    /// </summary>
    public string PetId { get; set; }
    public int PetLevel { get; set; }
    public int PetScore { get; set; }
    public int PetPosition { get; set; }
}
