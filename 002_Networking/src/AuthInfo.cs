/// <summary>
/// Holds one user's login details; the constructor starts the text fields empty and sets AToken and
/// ID to the string "0" instead of null.
/// </summary>
public class AuthInfo
{
    public AuthInfo()
    {
        Nickname = string.Empty;
        EMail = string.Empty;
        Password = string.Empty;
        AToken = "0";
        ID = "0";
    }

    public string Nickname { get; set; }
    public string EMail { get; set; }
    public string Password { get; set; }
    public string AToken { get; set; }
    public string ID { get; set; }
}
