/*
 * Info dialog data that adds a coin amount, an experience amount and an optional item; the share
 * view shows each only when it is nonzero or non-null.
 */
using renbeMex.iPet.Client.Models;

public class MessageBoxShare : MessageBoxInfo
{
    public MessageBoxShare(string text, string shareText, IEntity<string> item, int coins, int experience, bool share)
        : base(text, share, shareText)
    {
        Item = item;
        Coins = coins;
        Experience = experience;
    }

    public int Coins { get; private set; }
    public int Experience { get; private set; }
    public IEntity<string> Item { get; private set; }
}
