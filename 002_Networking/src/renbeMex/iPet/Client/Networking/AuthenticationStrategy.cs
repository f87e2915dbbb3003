/*
 * Sends login and registration requests and interprets the server's answers while the connection
 * is in the Connected state. Each public login or registration method builds a DTO and sends it
 * with the client version. The DTO is kept in a field, and the response handlers later read that
 * remembered request. A successful registration immediately logs in again with the same
 * credentials. A rejected Facebook login falls back to a Facebook registration. A successful login
 * saves the player, moves the server to the Authenticated state and raises static events, so a
 * request must have been sent before its response is handled.
 */
using System;
using System.Collections.Generic;

using ExitGames.Client.Photon;

using renbeMex.iPet.Common.DataContracts;

namespace renbeMex.iPet.Client.Networking
{
    public class AuthenticationStrategy : Strategy
    {
        /// <summary>
        /// Set by SendRegistrationRequest; read when a Registration response arrives to choose
        /// which login follows a successful registration.
        /// </summary>
        private RegistrationRequestDTO lastRegistrationRequestDTO;
        /// <summary>
        /// Last login request sent; ReLogin resends it, and its LoginMode, Password and
        /// FacebookAccessToken feed the login response handlers.
        /// </summary>
        private LoginRequestDTO lastLoginRequestDTO;

        /// <summary>
        /// The events are static, so listeners subscribe on the type rather than on the instance a
        /// state holds; the raising instance is passed as sender.
        /// </summary>
        public static event EventHandler<RegistrationSuccessEventArgs> RegistrationSuccess;
        public static event EventHandler<RegistrationFailEventArgs> RegistrationFaild;
        public static event EventHandler<LoginSuccessEventArgs> ReadyForPetCreation;
        public static event EventHandler<LoginFaildEventArgs> LoginFaild;
        public static event EventHandler<ReadyToSyncEventArgs> ReadyToSync;
        public static event EventHandler<EventArgs> InvalidClientVersion;

        public AuthenticationStrategy(PhotonServer photonServer) : base(photonServer) { }

        /// <summary>
        /// Claims only Registration and Login responses by setting IsHandled; other codes are left
        /// untouched for the other strategies of the same state.
        /// </summary>
        public override void HandleOperationResponse(OperationHandlingData operationHandlingData)
        {
            switch (operationHandlingData.OperationResponse.OperationCode)
            {
                case (byte)OperationCode.Registration:
                    HandleRegistrationResponse(operationHandlingData.OperationResponse);
                    operationHandlingData.IsHandled = true;
                    break;
                case (byte)OperationCode.Login:
                    HandleLoginResponse(operationHandlingData.OperationResponse);
                    operationHandlingData.IsHandled = true;
                    break;
                default:
                    break;
            }
        }

        public void ApplicationLogin(string email, string password)
        {
            LoginRequestDTO loginRequestDTO = new LoginRequestDTO
            {
                Email = email,
                Password = password,
                LoginMode = LoginMode.Application
            };

            lastLoginRequestDTO = loginRequestDTO;            
            SendLoginRequest(loginRequestDTO);
        }

        public void FacebookLogin(string fbAccessToken)
        {
            LoginRequestDTO loginRequestDTO = new LoginRequestDTO
            {
                FacebookAccessToken = fbAccessToken,                
                LoginMode = LoginMode.Facebook
            };

            lastLoginRequestDTO = loginRequestDTO;
            SendLoginRequest(loginRequestDTO);
        }

        public void ApplicationRegistration(string username, string email, string password)
        {
            RegistrationRequestDTO registrationRequestDTO = new RegistrationRequestDTO
            {
                Email = email,
                Password = password,
                Username = username,
                RegistrationMode = RegistrationMode.Application
            };
            SendRegistrationRequest(registrationRequestDTO);
        }

        public void FacebookRegistration(string token)
        {
            RegistrationRequestDTO registrationRequestDTO = new RegistrationRequestDTO
            {                
                FacebookAccessToken = token,
                RegistrationMode = RegistrationMode.Facebook
            };
            SendRegistrationRequest(registrationRequestDTO);
        }

        /// <summary>
        /// Resends the remembered login unchanged, for example after a reconnection; does nothing
        /// if no login has been sent yet.
        /// </summary>
        public void ReLogin()
        {
            if (lastLoginRequestDTO != null)
            {
                iPetLogger.Log(iPetLogger.LogTypes.Strategy, "...Authorising after disconnection");
                SendLoginRequest(lastLoginRequestDTO);
            }
        }

        /// <summary>
        /// The DTO is stored before sending so the response handler can read it. The DTO travels
        /// under parameter key 0 next to the client version, and the last argument is true, the
        /// slot AuthorisedStrategy fills with its encrypt flag.
        /// </summary>
        private void SendRegistrationRequest(RegistrationRequestDTO registrationRequestDto)
        {
            iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Sending registration request. Username '{0}', Email '{1}',  RegistrationMode {2}.", registrationRequestDto.Username, registrationRequestDto.Email, registrationRequestDto.RegistrationMode);
            lastRegistrationRequestDTO = registrationRequestDto;
            server.SendCustomOperation((byte)OperationCode.Registration, new Dictionary<byte, object>()
            {
                {(byte)ParameterCode.ClientVersion, Game.ClientVersion},
                {(byte)0, registrationRequestDto}
            }, true);
        }

        /// <summary>
        /// Same pattern as registration, but the DTO goes under parameter key 1.
        /// </summary>
        private void SendLoginRequest(LoginRequestDTO loginRequestDTO)
        {
            iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Sending login request.  Email: '{0}', LoginMode '{1}'.", loginRequestDTO.Email, loginRequestDTO.LoginMode);
            lastLoginRequestDTO = loginRequestDTO;
            server.SendCustomOperation((byte)OperationCode.Login, new Dictionary<byte, object>()
            {
                {(byte)ParameterCode.ClientVersion, Game.ClientVersion},
                {(byte)1, loginRequestDTO}
            }, true);
        }

        /// <summary>
        /// On OK the client logs straight in with the registered credentials. For example, an
        /// Application registration with an email and password calls ApplicationLogin with that
        /// email and password, so one user action costs two round trips.
        /// </summary>
        private void HandleRegistrationResponse(OperationResponse operationResponse)
        {
            switch (operationResponse.ReturnCode)
            {
                case (short)ReturnCode.OK:
                    iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Registration successful.");
                    // Any RegistrationMode other than Application or Facebook produces neither a
                    // login nor an event.
                    if (lastRegistrationRequestDTO.RegistrationMode == RegistrationMode.Application)
                    {
                        ApplicationLogin(lastRegistrationRequestDTO.Email, lastRegistrationRequestDTO.Password);
                    }
                    else if (lastRegistrationRequestDTO.RegistrationMode == RegistrationMode.Facebook)
                    {
                        FacebookLogin(lastRegistrationRequestDTO.FacebookAccessToken);
                    }
                    break;
                case (short)ReturnCode.UserWithTheSameFacebookTokenAlreadyExists:
                    iPetLogger.Log(iPetLogger.LogTypes.Strategy, "User with this facebook id already exists.");
                    OnRegistrationFaild(new RegistrationFailEventArgs("Пользователь с таким facebook Id уже существует", RegistrationType.Facebook));
                    break;
                case (short)ReturnCode.UserWithTheSameEmailAlreadyExists:
                    iPetLogger.Log(iPetLogger.LogTypes.Strategy, "User with this email already exists.");
                    OnRegistrationFaild(new RegistrationFailEventArgs("Пользователь с таким e-mail уже существует", RegistrationType.Application));
                    break;
                // A version mismatch raises InvalidClientVersion instead of RegistrationFaild.
                case (short)ReturnCode.InvalidClientVersion:
                    iPetLogger.Log(iPetLogger.LogTypes.Strategy, "The client version is invalid.");
                    OnInvalidClientVersion(EventArgs.Empty);
                    break;
                // Any other return code is reported with RegistrationType.Unknown and a message
                // built from the return code and the server's DebugMessage.
                default:
                    OnRegistrationFaild(new RegistrationFailEventArgs(
                        String.Concat("Invalid Registration operation. Return Code: ", operationResponse.ReturnCode, " Message: ", operationResponse.DebugMessage), RegistrationType.Unknown));
                    break;
            }
        }

        /// <summary>
        /// Login outcomes are ReadyForPetCreation, ReadyToSync, bad credentials, bad client
        /// version, or anything else as a failure. The remembered lastLoginRequestDTO supplies the
        /// mode and the secrets the server does not echo back.
        /// </summary>
        private void HandleLoginResponse(OperationResponse operationResponse)
        {
            switch (operationResponse.ReturnCode)
            {
                case (short)ReturnCode.ReadyForPetCreation:
                    object userObj;
                    // The server's UserDTO arrives under ParameterCode.User. Player info combines
                    // it with the password and Facebook token of the remembered request and is
                    // saved before the state changes.
                    if (operationResponse.Parameters.TryGetValue((byte)ParameterCode.User, out userObj))
                    {
                        var user = (UserDTO)userObj;
                        Game.PlayerInfo = new AuthInfo { AToken = lastLoginRequestDTO.FacebookAccessToken, EMail = user.Email, Nickname = user.Username, Password = lastLoginRequestDTO.Password, ID = user.Id };
                        SavesManager.SaveUser();

                        // SetCurrentState returns the new state object, which is cast to
                        // AuthenticatedState. The switch happens before the event is raised, so
                        // subscribers already see the Authenticated state.
                        var authenticatedState = (AuthenticatedState)server.SetCurrentState(StateType.Authenticated);
                        authenticatedState.SetSuccessLoginRequest(Game.PlayerInfo, lastLoginRequestDTO.LoginMode);
                        OnReadyForPetCreation(new LoginSuccessEventArgs(lastLoginRequestDTO.LoginMode));

                        iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Login successful. Proceeding to pet creation. ID: {0}, Nickname {1}. Head for pet creation", user.Id, user.Username);
                    }
                    else
                    {
                        // Without the user parameter, only an error is logged: the state is not
                        // changed and no event fires.
                        UnityEngine.Debug.LogError("Can't get user dta object from the server response.");
                    }
                    break;
                case (short)ReturnCode.InvalidLoginAndPassword:
                    // Application mode reports a failure. Facebook mode treats rejected
                    // credentials as an unknown account and registers it, taking the token from
                    // FacebookUtility rather than from the remembered request. That registration's
                    // OK response then logs in through FacebookLogin.
                    if (lastLoginRequestDTO.LoginMode == LoginMode.Application)
                    {
                        iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Invalid User credentials.");
                        OnLoginFaild(new LoginFaildEventArgs("Invalid User credentials.", LoginMode.Application));
                    }
                    else if (lastLoginRequestDTO.LoginMode == LoginMode.Facebook)
                    {
                        iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Application received invalid facebook credentials. Proceed to registration.");
                        RegistrationRequestDTO requestDTO = new RegistrationRequestDTO
                        {
                            FacebookAccessToken = FacebookUtility.GetFacebookToken(),
                            RegistrationMode = RegistrationMode.Facebook
                        };
                        SendRegistrationRequest(requestDTO);
                    }
                    break;
                // Needs both the User and the ServerDateTime parameters; userSyncedObj is reused
                // for the second lookup.
                case (short)ReturnCode.ReadyToSync:
                    object userSyncedObj;
                    if (operationResponse.Parameters.TryGetValue((byte)ParameterCode.User, out userSyncedObj))
                    {
                        var user = (UserDTO)userSyncedObj;
                        Game.PlayerInfo = new AuthInfo { AToken = lastLoginRequestDTO.FacebookAccessToken, EMail = user.Email, Nickname = user.Username, Password = lastLoginRequestDTO.Password, ID = user.Id };
                        // The player is saved before ServerDateTime is checked. A response missing
                        // the time therefore still updates and saves player info but does not
                        // change the state or raise ReadyToSync.
                        SavesManager.SaveUser();
                        if (operationResponse.Parameters.TryGetValue((byte)ParameterCode.ServerDateTime, out userSyncedObj))
                        {
                            var authenticatedState = (AuthenticatedState)server.SetCurrentState(StateType.Authenticated);
                            authenticatedState.SetSuccessLoginRequest(Game.PlayerInfo, lastLoginRequestDTO.LoginMode);
                            // The DTO is converted explicitly to DateTime, then marked as UTC
                            // without shifting the clock value. For example, 12:00 Unspecified
                            // becomes 12:00 Utc.
                            DateTime serverDateTime = (DateTime)(DateTimeDTO)userSyncedObj;
                            serverDateTime = DateTime.SpecifyKind(serverDateTime, DateTimeKind.Utc);

                            iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Login successful. Syncing. ID: {0}, Nickname {1}. Head for pet creation", user.Id, user.Username);
                            OnReadyToSync(new ReadyToSyncEventArgs(serverDateTime, Game.PlayerInfo));
                        }
                        else
                        {
                            iPetLogger.LogWarning(iPetLogger.LogTypes.PhotonServer, "Error! Could not fetch received data");
                        }
                    }
                    // If the User parameter is missing, nothing is logged or raised.
                    break;
                case (short)ReturnCode.InvalidClientVersion:
                    iPetLogger.Log(iPetLogger.LogTypes.Strategy, "The client version is invalid.");
                    OnInvalidClientVersion(EventArgs.Empty);
                    break;
                // Any other code becomes a login failure carrying the remembered LoginMode
                // together with the return code and DebugMessage.
                default:
                    OnLoginFaild(new LoginFaildEventArgs("Invalid Registration operation. Return Code: " + operationResponse.ReturnCode + " Message: " + operationResponse.DebugMessage, lastLoginRequestDTO.LoginMode));
                    break;
            }
        }

        /// <summary>
        /// Each On* helper checks for subscribers before invoking, because raising an event with no
        /// subscribers would dereference null.
        /// </summary>
        private void OnLoginFaild(LoginFaildEventArgs args)
        {
            iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Login failed.");
            if (LoginFaild != null)
            {
                LoginFaild(this, args);
            }
        }

        private void OnReadyForPetCreation(LoginSuccessEventArgs args)
        {
            iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Ready For Pet Creation event raised.");
            if (ReadyForPetCreation != null)
            {
                ReadyForPetCreation(this, args);
            }
        }

        private void OnReadyToSync(ReadyToSyncEventArgs args)
        {
            iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Synchronization event raised.");
            if (ReadyToSync != null)
            {
                ReadyToSync(this, args);
            }
        }

        private void OnRegistrationFaild(RegistrationFailEventArgs args)
        {
            iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Registration failed event raised.");
            if (RegistrationFaild != null)
            {
                RegistrationFaild(this, args);
            }
        }

        private void OnInvalidClientVersion(EventArgs args)
        {
            iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Invalid client version event raised.");
            if (InvalidClientVersion != null)
            {
                InvalidClientVersion(this, args);
            }
        }
    }
}
