/*
 * Confirm-dialog view that wires the Yes, No and Cancel buttons, picks the visible ones from the
 * data's button type, and records the chosen DialogResult. Yes always closes immediately. No and
 * Cancel close immediately unless a close condition was supplied. In that case they lock their
 * buttons, swap the text to the wait text, and poll the condition until it allows the close.
 */
using System;
using System.Collections;
using UnityEngine;

public class MessageBoxConfirmView : MessageBoxView
{
    [SerializeField]
    private GameObject yesButton;
    [SerializeField]
    private GameObject noButton;
    [SerializeField]
    private GameObject cancelButton;

    private string waitText;
    private Func<bool> closeCondition;

    public override void InitializeView(MessageBox message)
    {
        base.InitializeView(message);

        var messageBox = (MessageBoxConfirm)message.ViewInitializer;

        var yesUIButton = yesButton.GetComponent<UIButton>();
        var noUIButton = noButton.GetComponent<UIButton>();
        var cancelUIButton = cancelButton.GetComponent<UIButton>();

        // Buttons call their handlers by method name, so renaming a handler without changing these
        // strings leaves the button with nothing to call.
        yesUIButton.scriptWithMethodToInvoke = this;
        yesUIButton.methodToInvoke = "YesButtonHandler";
        noUIButton.scriptWithMethodToInvoke = this;
        noUIButton.methodToInvoke = "NoButtonHandler";
        cancelUIButton.scriptWithMethodToInvoke = this;
        cancelUIButton.methodToInvoke = "CancelButtonHandler";

        waitText = messageBox.WaitText;
        closeCondition = messageBox.CloseCondition;

        // Ok keeps only the OK button visible, Cancel keeps only Cancel, and YesNo keeps Yes and
        // No; any other value leaves all four buttons active.
        switch (messageBox.Type)
        {
            case MessageBoxButtons.Ok:
                yesButton.SetActiveRecursively(false);
                noButton.SetActiveRecursively(false);
                cancelButton.SetActiveRecursively(false);
                break;
            case MessageBoxButtons.Cancel:
                yesButton.SetActiveRecursively(false);
                noButton.SetActiveRecursively(false);
                okButton.SetActiveRecursively(false);
                break;
            case MessageBoxButtons.YesNo:
                okButton.SetActiveRecursively(false);
                cancelButton.SetActiveRecursively(false);
                break;
        }
    }

    private void YesButtonHandler()
    {
        SoundPlayer.PlaySound("ButtonClick");
        message.Result = DialogResult.Yes;
        message.Close();
    }

    private void NoButtonHandler()
    {
        SoundPlayer.PlaySound("ButtonClick");
        message.Result = DialogResult.No;

        // Setting message.Text raises TextChanged, which the base view uses to show the wait text.
        // Yes and No are disabled so no second result can be chosen while waiting.
        if (closeCondition != null)
        {
            var noUIButton = noButton.GetComponent<UIButton>();
            noUIButton.controlIsEnabled = false;

            var yesUIButton = yesButton.GetComponent<UIButton>();
            yesUIButton.controlIsEnabled = false;

            message.Text = waitText;

            StartCoroutine(CheckCondition());
        }
        else
        {
            message.Close();
        }
    }

    private void CancelButtonHandler()
    {
        SoundPlayer.PlaySound("ButtonClick");
        message.Result = DialogResult.Cancel;

        if (closeCondition != null)
        {
            var cancelUIButton = cancelButton.GetComponent<UIButton>();
            cancelUIButton.controlIsEnabled = false;
            message.Text = waitText;

            StartCoroutine(CheckCondition());
        }
        else
        {
            message.Close();
        }
    }

    /// <summary>
    /// Tests the condition at once and then every 0.2 seconds. The coroutine runs on this
    /// component, so destroying the view stops the polling.
    /// </summary>
    private IEnumerator CheckCondition()
    {
        while (true)
        {
            if (closeCondition())
            {
                message.Close();
                yield break;
            }
            yield return new WaitForSeconds(0.2f);
        }
    }
}
