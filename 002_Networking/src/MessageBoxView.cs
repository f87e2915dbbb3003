/*
 * Abstract base for every dialog view, built on a PackedSprite. InitializeView binds the view to
 * one MessageBox, shows its initial text and wires the OK button. Later text changes on the
 * message update the label. Closing the message unsubscribes the view, records ForceClosed if no
 * button set a result, and destroys the view's object.
 */
using UnityEngine;

public abstract class MessageBoxView : PackedSprite
{
    [SerializeField]
    protected SpriteText textMessage;
    [SerializeField]
    protected GameObject okButton;
    protected MessageBox message;

    public virtual void InitializeView(MessageBox message)
    {
        this.message = message;
        message.TextChanged += Message_OnTextChanged;
        message.Closed += Message_OnClosed;

        // The initial text comes from the view data; message.Text is only used once something
        // assigns it and raises TextChanged.
        textMessage.Text = message.ViewInitializer.Text;

        var okUIButton = okButton.GetComponent<UIButton>();
        okUIButton.scriptWithMethodToInvoke = this;
        okUIButton.methodToInvoke = "OkButtonHandler";
    }

    private void Message_OnClosed(object sender, System.EventArgs e)
    {
        CloseView();
    }

    private void Message_OnTextChanged(object sender, System.EventArgs e)
    {
        textMessage.Text = message.Text;
    }

    protected virtual void OkButtonHandler()
    {
        SoundPlayer.PlaySound("ButtonClick");
        message.Result = DialogResult.Ok;
        message.Close();
    }

    protected virtual void CloseView()
    {
        // Отписываемся от событий сообщения
        message.TextChanged -= Message_OnTextChanged;
        message.Closed -= Message_OnClosed;

        // Если пользователь не нажал ни одну кнопку, диалог считается закрытым принудительно
        if (message.Result == DialogResult.None)
        {
            message.Result = DialogResult.ForceClosed;
        }

        // Уничтожаем окно сообщения
        if (this.gameObject != null)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Unsubscribing here as well keeps a disabled view from reacting to the message. Removing a
    /// handler that is already gone has no effect, so repeating it after CloseView is harmless.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
        message.TextChanged -= Message_OnTextChanged;
        message.Closed -= Message_OnClosed;
    }
}
