/*
 * Start screen for login, registration and resuming a saved user. Awake clears saves written by
 * another client version before Start picks the start button label. Email and password entry is
 * checked with regular expressions before requests go through the connected server's
 * AuthenticationStrategy. A Facebook token is sent straight away when connected; otherwise it is
 * held until the server connects. Auth, sync and connection events unlock the screen, show errors
 * or move into the game, and the client version is recorded once authentication or sync succeeds.
 */
using System;
using System.Text.RegularExpressions;
using Core.Domain;
using renbeMex.iPet.Client.Networking;
using renbeMex.iPet.Common.DataContracts;
using renbeMex.iPet.Common.Serialization;
using UnityEngine;

public class UIStartController : UIBaseController
{
    public SpriteText regUserName;

    public SpriteText regEmail;
    public SpriteText regPass;
    public SpriteText regPassConfirm;
    public SpriteText loginEmail;
    public SpriteText loginPass;
    public SpriteText regErrorText;
    public SpriteText regFbErrorText;
    public SpriteText loginErrorText;
    public SpriteText startLabel;
    public float timeToIdleReconnect;

    /// <summary>
    /// Chooses which request a received Facebook token feeds; None sends nothing.
    /// </summary>
    private enum Mode
    {
        Login,
        Register,
        None
    }

    private Mode mode = Mode.None;
    /// <summary>
    /// A Facebook token received while disconnected; PhotonServer_ServerConnected sends and clears
    /// it.
    /// </summary>
    private string fbToken;

    //запускается при старте игры
    protected override void Start()
    {
        // Awake has already run ValidateSaves by this point, so CheckResumeButton sees saves that
        // survived the version check.
        base.Start();
        loginErrorText.Text = String.Empty;
        regErrorText.Text = String.Empty;
        CheckResumeButton();

        // The login fields are prefilled with different sample values in the editor and in builds.
        if (Application.isEditor)
        {
            loginEmail.Text =  "qwe@qwe.qwe";
            loginPass.Text =  "qwe";
        }
        else
        {
            loginEmail.Text = "example@mail.com";
            loginPass.Text = "example";
        }
        // Removing the tower level key means a new session opens the tower at level 1.
        PlayerPrefs.DeleteKey("TowerLevelKey");
    }

    protected void Awake()
    {
        ValidateSaves();
    }

    /// <summary>
    /// All these events are static; each handler added here is removed in OnDisable.
    /// </summary>
    protected void OnEnable()
    {
        FacebookUtility.LoginFailed += FacebookUtility_LoginFailed;
        FacebookUtility.TokenReceived += FacebookUtility_TokenReceived;

        AuthenticationStrategy.ReadyForPetCreation += AuthenticationStrategy_ReadyForPetCreation;
        AuthenticationStrategy.LoginFaild += AuthenticationStrategy_LoginFailed;
        AuthenticationStrategy.RegistrationFaild += AuthenticationStrategy_RegistrationFaild;
        AuthenticationStrategy.InvalidClientVersion += AuthenticationStrategy_InvalidClientVersion;

        SyncManager.SyncSuccessful += SyncManager_SyncSuccessful;

        PhotonServer.ServerConnected += PhotonServer_ServerConnected;
        PhotonServer.ServerDisconnected += PhotonServer_ServerDisconnected;
    }

    protected void OnDisable()
    {
        FacebookUtility.LoginFailed -= FacebookUtility_LoginFailed;
        FacebookUtility.TokenReceived -= FacebookUtility_TokenReceived;

        AuthenticationStrategy.ReadyForPetCreation -= AuthenticationStrategy_ReadyForPetCreation;
        AuthenticationStrategy.LoginFaild -= AuthenticationStrategy_LoginFailed;
        AuthenticationStrategy.RegistrationFaild -= AuthenticationStrategy_RegistrationFaild;
        AuthenticationStrategy.InvalidClientVersion -= AuthenticationStrategy_InvalidClientVersion;

        SyncManager.SyncSuccessful -= SyncManager_SyncSuccessful;

        PhotonServer.ServerConnected -= PhotonServer_ServerConnected;
        PhotonServer.ServerDisconnected -= PhotonServer_ServerDisconnected;
    }

    /// <summary>
    /// FbLogin and FbRegister make the same Facebook call; only mode differs, and it decides what
    /// SendToken does with the token.
    /// </summary>
    public void FbLogin()
    {
        ScreenLocker.Lock("Авторизация...");
        mode = Mode.Login;
        FacebookUtility.Login();
        SoundPlayer.PlaySound("ButtonClick");
    }

    public void FbRegister()
    {
        ScreenLocker.Lock("Авторизация...");
        mode = Mode.Register;
        FacebookUtility.Login();
        SoundPlayer.PlaySound("ButtonClick");
    }

    public void ClearFields()
    {
        // The password fields' parent objects are reactivated along with clearing the text.
        regPass.transform.parent.gameObject.active = true;
        regPassConfirm.transform.parent.gameObject.active = true;
        regEmail.Text = string.Empty;
        regPass.Text = string.Empty;
        regPassConfirm.Text = string.Empty;
        regUserName.Text = string.Empty;
        regErrorText.Text = String.Empty;
        loginErrorText.Text = String.Empty;
        regFbErrorText.Text = String.Empty;
    }

    public void ServerLogin()
    {
        string pattern = @"^(([^<>()[\]\\.,;:\s@\""]+(\.[^<>()[\]\\.,;:\s@\""]+)*)|(\"".+\""))@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\])|(([a-zA-Z\-0-9]+\.)+[a-zA-Z]{2,}))$";

        if (!Regex.IsMatch(loginEmail.Text, pattern))
        {
            loginErrorText.Text = "Неверный адрес почты!";
            return;
        }

        // Two characters are rejected; three pass.
        if (loginPass.Text.Length < 3)
        {
            loginErrorText.Text = "Пароль должен быть не меньше 3 символов!";
            return;
        }

        loginErrorText.Text = string.Empty;
        ScreenLocker.Lock("Авторизация...");
        // When not connected, no request is sent but the lock stays shown;
        // PhotonServer_ServerConnected removes it once the server connects without a pending
        // token.
        if (PhotonServer.Instance.CurrentState.StateType == StateType.Connected)
            PhotonServer.Instance.GetStrategy<AuthenticationStrategy>().ApplicationLogin(loginEmail.Text, loginPass.Text);
        GoogleAnalyticsHelper.Instance.LogPage("Login.server");

        SoundPlayer.PlaySound("ButtonClick");
    }

    public void ServerRegister()
    {
        regFbErrorText.Text = string.Empty;
        // A name has 3 to 15 Latin or Cyrillic letters, digits and the characters . _ ( ) [ ] -;
        // it must start with a letter or digit and may not hold two of those characters in a row.
        // For example, "Pet_1" passes, while "ab", "_abc" and "a__b" fail.
        string namePattern = @"^(?=[A-Za-zА-Яа-я0-9])(?!.*[._()\[\]-]{2})[A-Za-zА-Яа-я0-9._()\[\]-]{3,15}$";
        if (!Regex.IsMatch(regUserName.Text, namePattern))
        {
            regErrorText.Text = "Неверное имя!";
            return;
        }

        string pattern = @"^(([^<>()[\]\\.,;:\s@\""]+(\.[^<>()[\]\\.,;:\s@\""]+)*)|(\"".+\""))@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\])|(([a-zA-Z\-0-9]+\.)+[a-zA-Z]{2,}))$";

        if (!Regex.IsMatch(regEmail.Text, pattern))
        {
            regErrorText.Text = "Неверный адрес почты!";
            return;
        }

        if (regPass.Text.Length < 3)
        {
            regErrorText.Text = "Пароль должен быть не меньше 3 символов!";
            return;
        }

        // An exact, case-sensitive comparison.
        if (regPass.Text != regPassConfirm.Text)
        {
            regErrorText.Text = "Пароль не совпадает с подтверждением!";
            return;
        }

        regErrorText.Text = string.Empty;
        ScreenLocker.Lock("Регистрация...");

        if (PhotonServer.Instance.CurrentState.StateType == StateType.Connected)
            PhotonServer.Instance.GetStrategy<AuthenticationStrategy>().ApplicationRegistration(regUserName.Text, regEmail.Text, regPass.Text);

        SoundPlayer.PlaySound("ButtonClick");
    }

    public void CheckResumeButton()
    {
        if (SavesManager.HasUserId)
        {
            // The label depends only on whether a saved user id exists.
            startLabel.Text = "И Г Р А Т Ь";
        }
        else
        {
            startLabel.Text = "В О Й Т И";
        }
    }

    public void TryResume()
    {
        SoundPlayer.PlaySound("ButtonClick");

        // The click sound plays even when a click is ignored because the server is not connected.
        if (PhotonServer.Instance.CurrentState.StateType != StateType.Connected)
        {
            return;
        }
        if (SavesManager.HasUserId)
        {
            SavesManager.LoadLastUser();
            iPetLogger.Log(iPetLogger.LogTypes.Domain, "Resuming " + SavesManager.LastUserId + " with email " + SavesManager.UserSaveData.EMail);

            if (PhotonServer.Instance.GetStrategy<AuthenticationStrategy>() != null)
            {
                ScreenLocker.Lock("Авторизация...");
                // A stored token that is empty or equals "0" counts as absent, and the saved email
                // and password are used instead.
                if (!string.IsNullOrEmpty(SavesManager.UserSaveData.AToken) && SavesManager.UserSaveData.AToken != "0")
                {
                    PhotonServer.Instance.GetStrategy<AuthenticationStrategy>().FacebookLogin(SavesManager.UserSaveData.AToken);
                }
                else
                {
                    PhotonServer.Instance.GetStrategy<AuthenticationStrategy>().ApplicationLogin(SavesManager.UserSaveData.EMail, SavesManager.UserSaveData.Password);
                }
            }
        }
        else
        {
            // With no saved user, the account panel opens instead.
            panelManager.BringIn("01-Account");
        }
    }

    public void ClearSaves()
    {
        SavesManager.ClearAllSaves();
        // The label is refreshed because clearing saves removes the user id it depends on.
        CheckResumeButton();
    }

    protected void ClearErrors()
    {
        loginErrorText.Text = String.Empty;
        regErrorText.Text = String.Empty;

        SoundPlayer.PlaySound("ButtonClick");
    }

    protected void Facebook()
    {
        Application.OpenURL("https://www.facebook.com/exampleapp");
        SoundPlayer.PlaySound("ButtonClick");
    }

    protected void Twitter()
    {
        Application.OpenURL("https://twitter.com/#!/Example_App");
        SoundPlayer.PlaySound("ButtonClick");
    }

    void FacebookUtility_TokenReceived(object sender, FBTokenEventArgs e)
    {
        iPetLogger.LogWarning(iPetLogger.LogTypes.Social, "Token recieved");
        // The token is kept first; it is cleared only after it has been sent while connected.
        fbToken = e.Token;
        if (PhotonServer.Instance.CurrentState.StateType == StateType.Connected)
        {
            SendToken(fbToken);
            fbToken = null;
        }
    }

    private void ValidateSaves()
    {
        // Saves are cleared when the stored version differs from Game.ClientVersion; a missing key
        // reads as the default string.
        if (PlayerPrefs.GetString("ClientVersion", "0.0.0") != Game.ClientVersion)
        {
            Debug.LogWarning("Invalid client version, clearing saves");
            SavesManager.ClearAllSaves();
        }
    }

    /// <summary>
    /// Called only from the pet-creation and sync-success handlers, so a version is stored only
    /// after the server accepted this client.
    /// </summary>
    private void UpdateVersion()
    {
        PlayerPrefs.SetString("ClientVersion", Game.ClientVersion);
        PlayerPrefs.Save();
    }

    private void SendToken(string token)
    {
        // With mode None, neither request is sent.
        if (mode == Mode.Login)
        {
            PhotonServer.Instance.GetStrategy<AuthenticationStrategy>().FacebookLogin(token);
        }
        else if (mode == Mode.Register)
        {
            PhotonServer.Instance.GetStrategy<AuthenticationStrategy>().FacebookRegistration(token);
        }
    }

    void FacebookUtility_LoginFailed(object sender, EventArgs e)
    {
        ScreenLocker.Unlock();
        loginErrorText.Text = "Ошибка входа через Facebook";
    }

    void AuthenticationStrategy_ReadyForPetCreation(object sender, LoginSuccessEventArgs e)
    {
        UpdateVersion();
        LocationManager.LoadPetSelection();
    }

    void AuthenticationStrategy_LoginFailed(object sender, LoginFaildEventArgs e)
    {
        // Only application logins return to the login panel; the server's message is shown, and
        // one known English message is replaced by a localized one.
        if (e.LoginType == LoginMode.Application)
        {
            panelManager.BringIn("02-Login");
        }
        ScreenLocker.Unlock();
        loginErrorText.Text = e.ErrorMessage;

        if (e.ErrorMessage == "Invalid User credentials.")
        {
            loginErrorText.Text ="Неверные данные пользователя";
        }
    }

    /// <summary>
    /// Same message handling as login failure, written to the registration error label.
    /// </summary>
    void AuthenticationStrategy_RegistrationFaild(object sender, RegistrationFailEventArgs e)
    {
        ScreenLocker.Unlock();
        regErrorText.Text = e.ErrorMessage;

        if (e.ErrorMessage == "Invalid User credentials.")
        {
            regErrorText.Text = "Неверные данные пользователя";
        }
    }

    void AuthenticationStrategy_InvalidClientVersion(object sender, EventArgs e)
    {
        ScreenLocker.Unlock();
        // Both error labels get the message, because the rejection can come from a login or a
        // registration.
        loginErrorText.Text = "Версия клиента отклонена сервером. Попробуйте обновить игру";
        regErrorText.Text = "Версия клиента отклонена сервером. Попробуйте обновить игру";
    }

    //после синхронизации переходим в игру
    void SyncManager_SyncSuccessful(object sender, EventArgs e)
    {
        // With no recorded last location, the game opens in House_Room00.
        UpdateVersion();

        if (Game.LastLocationName == LocationNames.Unknown)
        {
            LocationManager.EnterToGame(LocationNames.House_Room00, true);
        }
        else
        {
            LocationManager.EnterToGame(Game.LastLocationName, true);
        }
    }

    void PhotonServer_ServerConnected(object sender, EventArgs e)
    {
        // A pending Facebook token is sent and cleared; otherwise the connection lock shown by the
        // disconnect handler is removed.
        if (!string.IsNullOrEmpty(fbToken))
        {
            SendToken(fbToken);
            fbToken = null;
        }
        else
        {
            ScreenLocker.Unlock();
        }
    }

    void PhotonServer_ServerDisconnected(object sender, EventArgs e)
    {
        // The screen stays locked until the server reconnects.
        ScreenLocker.Lock("Соединение с сервером...");
    }
}
