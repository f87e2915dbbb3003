/// <summary>
/// Holds the same account fields as AuthInfo plus HasPet, but AToken and ID default to empty
/// strings instead of "0", and HasPet defaults to false.
/// </summary>
public class UserSaveData
{
    public UserSaveData()
    {
        Nickname = string.Empty;
        EMail = string.Empty;
        Password = string.Empty;
        AToken = string.Empty;
        ID = string.Empty;
        HasPet = false;
    }

    public string Nickname { get; set; }
    public string EMail { get; set; }
    public string Password { get; set; }
    public string AToken { get; set; }
    public string ID { get; set; }
    public bool HasPet { get; set; }
}
