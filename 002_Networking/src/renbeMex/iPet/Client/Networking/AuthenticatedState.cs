namespace renbeMex.iPet.Client.Networking
{
    using renbeMex.iPet.Common.DataContracts;
    /// <summary>
    /// Represents authenticated state in which 
    /// client is authenticated but not synchronized
    /// to server.
    /// </summary>
    public class AuthenticatedState : State
    {
        /// <summary>
        /// Informatioon about authentication.
        /// </summary>
        private AuthInfo authenticationInfo;
        /// <summary>
        /// Login mode user has used to authenticate.
        /// </summary>
        private LoginMode currentLoginMode;
        /// <summary>
        /// Initializes new instance of the <see cref="AuthenticatedState"/> class
        /// with the specified photon server.
        /// </summary>
        /// <param name="photonServer"></param>
        public AuthenticatedState(PhotonServer photonServer) :
            base(photonServer) { }
        /// <summary>
        /// Gets current login mode.
        /// </summary>
        public LoginMode CurrentLoginMode
        {
            get { return this.currentLoginMode; }
        }
        /// <summary>
        /// Gets type of state.
        /// </summary>
        public override StateType StateType
        {
            get { return StateType.Authenticated; }
        }
        /// <summary>
        /// Gets information about authentication.
        /// </summary>
        public AuthInfo AuthenticationInfo
        {
            get { return this.authenticationInfo; }
        }

        /// <summary>
        /// Sets information obtained from the server
        /// about successful authentication.
        /// </summary>
        /// <param name="authInfo">Information on authentication.</param>
        /// <param name="loginMode">User login mode.</param>
        public void SetSuccessLoginRequest(AuthInfo authInfo, LoginMode loginMode)
        {
            this.authenticationInfo = authInfo;
            this.currentLoginMode = loginMode;
        }
    }
}
