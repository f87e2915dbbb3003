/*
 * Reward-dialog view for MessageBoxShare data. Like the info view, it shows or hides the share
 * frame and wires the share buttons. It also fills in coin and experience labels and places the
 * item's prefab under the icon pivot. Rows whose value is zero are hidden by deactivating the
 * label's parent.
 */
using renbeMex.iPet.Client.Models;
using UnityEngine;

public class MessageBoxShareView : MessageBoxView
{
    [SerializeField]
    private GameObject shareTwitterButton;
    [SerializeField]
    private GameObject shareFacebookButton;
    [SerializeField]
    private SpriteText itemInfo;
    [SerializeField]
    private SpriteText moneyInfo;
    [SerializeField]
    private SpriteText expInfo;
    [SerializeField]
    private GameObject shareFrame;
    [SerializeField]
    private Transform iconPivot;

    private MessageBoxShare shareView;

    public override void InitializeView(MessageBox message)
    {
        base.InitializeView(message);

        shareView = (MessageBoxShare)message.ViewInitializer;

        if (shareView.Share)
        {
            var facebookUIButton = shareFacebookButton.GetComponent<UIButton>();
            var twitterUIButton = shareTwitterButton.GetComponent<UIButton>();

            facebookUIButton.scriptWithMethodToInvoke = this;
            twitterUIButton.scriptWithMethodToInvoke = this;
            facebookUIButton.methodToInvoke = "FacebookButtonHandler";
            twitterUIButton.methodToInvoke = "TwitterButtonHandler";
        }
        else
        {
            shareFrame.SetActiveRecursively(false);
        }

        // Coins 50 displays "x 50"; zero hides the label's parent row instead of showing "x 0".
        if (shareView.Coins != 0)
        {
            moneyInfo.Text = "x " + shareView.Coins;
        }
        else
        {
            moneyInfo.transform.parent.gameObject.SetActiveRecursively(false);
        }

        if (shareView.Experience != 0)
        {
            expInfo.Text = "+" + shareView.Experience;
        }
        else
        {
            expInfo.transform.parent.gameObject.SetActiveRecursively(false);
        }

        // The item icon prefab is loaded from Resources by the item's Id and centred on the icon
        // pivot; with no item, only the name label is blanked.
        if (shareView.Item != null)
        {
            var itemView = (Instantiate(Resources.Load("Items/" + shareView.Item.Id)) as GameObject).GetComponent<ItemView>();
            itemView.transform.parent = iconPivot;
            itemView.transform.localPosition = Vector3.zero;
            itemInfo.Text = shareView.Item.Name;
        }
        else
        {
            itemInfo.Text = string.Empty;
        }
    }

    private void FacebookButtonHandler()
    {
        SoundPlayer.PlaySound("ButtonClick");
        FacebookUtility.PostMessageWithLinkAndImage(shareView.ShareText, "https://cdn.example/profile_images/share.png");
    }

    private void TwitterButtonHandler()
    {
        SoundPlayer.PlaySound("ButtonClick");
        TwitterUtility.PostMessage(shareView.ShareText);
    }
}
