/*
 * Info-dialog view that adds two share buttons to the base text and OK button. When the data's
 * Share flag is off, it hides the whole share frame; when it is on, each button posts the data's
 * ShareText through its own service.
 */
using UnityEngine;

public class MessageBoxInfoView : MessageBoxView
{
    [SerializeField]
    private GameObject shareTwitterButton;
    [SerializeField]
    private GameObject shareFacebookButton;
    [SerializeField]
    private GameObject shareFrame;

    private MessageBoxInfo shareView;

    public override void InitializeView(MessageBox message)
    {
        base.InitializeView(message);

        shareView = (MessageBoxInfo)message.ViewInitializer;

        // The cast above requires MessageBoxInfo or a subclass as the view data; the share buttons
        // are only wired when sharing is enabled.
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
