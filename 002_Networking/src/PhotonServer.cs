using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using renbeMex.iPet.Client.Networking;
using renbeMex.iPet.Common;
using renbeMex.iPet.Common.DataContracts;
using renbeMex.iPet.Common.Serialization;
using UnityEngine;

/// <summary>
/// Class that represents photon server for our game.
/// Must be connected to some object on scene (singletone pattern).
/// </summary>
public class PhotonServer : BaseGenericSingleton<PhotonServer>, IPhotonPeerListener
{
    /// <summary>
    /// Minimum gap in seconds between reconnect attempts while disconnected.
    /// </summary>
    private const float connectAttemtDelta = 1.0f;

    public string ExternalServerAddress = "203.0.113.10:5055";
    public string ExternalNightlyServerAddress = "203.0.113.10:5056";
    public string ServerAddress;
    /// <summary>Enable it if you play to the shared online server</summary>
    public bool external = false;
    public bool externalNightly = false;
	public bool offline = false;
    public string ApplicationName;
    private float lastConnectAttemptTime = 0;
    /// <summary>
    /// Event that is triggered when this server change it's current state. 
    /// E.g. when server is ready to synchronization with database.
    /// </summary>
    public static event EventHandler<StateChangedEventArgs> StateChanged;
    /// <summary>
    /// Event that is triggered when client is connected to server.
    /// </summary>
    public static event EventHandler ServerConnected;

    public static event EventHandler ServerDisconnected;
    /// <summary>
    /// Event that is triggered onece client is synchronized.
    /// </summary>
    public static event EventHandler ClientSynchronized;
    /// <summary>
    /// Stores information whether this server is initialised.
    /// </summary>
    private bool isInitialised;
    /// <summary>
    /// Configuration of all application states (initial state, state transitions and transition actions).
    /// </summary>
    private StatesConfiguration statesConfiguration;
    /// <summary>
    /// Gets peer that represents remote server.
    /// </summary>
    public PhotonPeer Peer { get; protected set; }
    /// <summary>
    /// Gets course code of last status.
    /// </summary>
    public StatusCode LastStatusCode { get; private set; }
    /// <summary>
    /// Gets boolean value indicating whether client is connected to server.
    /// </summary>
    public bool IsConnected
    {
        // Throws if read before Initialize has created the peer.
        get { return this.Peer.PeerState == PeerStateValue.Connected; }
    }
    /// <summary>
    /// Gets current application state.
    /// </summary>
    public State CurrentState { get; private set; }

    /// <summary>
    /// Only the first instance initializes; registering custom types and creating the peer are not
    /// repeated for a duplicate singleton.
    /// </summary>
    protected override void Awake() {
        if (IsUnique()) {
            Initialize();
        }
        base.Awake();
    }

    /// <summary>
    /// Updates this server.
    /// </summary>
    protected void Update()
    {
		// Update runs before Awake-time setup only if initialization was skipped, for example on a
		// duplicate instance, which then logs every frame.
		if(!isInitialised)
		{
			Debug.LogError("Photon server is not initialized");
			return;
		}
		if(!offline)
		{
    		// if this client is connected to a server, service it
         	if (this.Peer.PeerState != PeerStateValue.Disconnected)
           	{
    		    Peer.Service();
           	}
			// try to reconnect
           	if (this.Peer.PeerState == PeerStateValue.Disconnected)
           	{
               // Uses real time so that reconnect pacing is unaffected by time scale; with a delta
               // of 1 the client tries at most about once a second.
               if (Time.realtimeSinceStartup - lastConnectAttemptTime > connectAttemtDelta)
               {
                    lastConnectAttemptTime = Time.realtimeSinceStartup;
                    try
                    {
                        Connect();
                    }
                    catch (Exception ex)
                    {
                        Debug.LogError(ex);
                    }
               }
            }
        }
    }
	
	void OnApplicationQuit(){
		Disconnect();
	}

    /// <summary>
    /// Connects client to the server.
    /// </summary>
    public void Connect()
    {
		if(!isInitialised)
		{
			Debug.LogError("Photon server is not initialized");
			return;
		}
        // external takes priority over externalNightly; with neither set the inspector
        // ServerAddress is used.
        if (this.external)
            Peer.Connect(ExternalServerAddress, ApplicationName);
        else
            if (this.externalNightly)
                Peer.Connect(ExternalNightlyServerAddress, ApplicationName);
        else
            Peer.Connect(ServerAddress, ApplicationName);
    }
    /// <summary>
    /// Disconnects client from the server.
    /// </summary>
    public void Disconnect()
    {
		if(!isInitialised)
		{
			Debug.LogError("Photon server is not initialized");
			return;
		}
        Peer.Disconnect();
    }
    /// <summary>
    /// Sends custom operation.
    /// </summary>
    /// <param name="operationCode">Operation code.</param>
    /// <param name="dataContractsCode">Code of requests data contract.</param>
    /// <param name="requestDto">Requests data transfer object.</param>
    /// <param name="encrypt">Whether to encrypt the message or not.</param>
    public void SendCustomOperation(byte operationCode, byte dataContractsCode, object requestDto, bool encrypt)
    {
        AssertUtils.NotNull(requestDto, "requestDto");
		if(!isInitialised)
		{
			Debug.LogError("Photon server is not initialized");
			return;
		}
        iPetLogger.Log(iPetLogger.LogTypes.PhotonServer,
            "Sending custom opperation request. OperationCode: '{0}', dataContractsCode '{1}', requestDto type '{2}', encrypt: '{3}'",
            operationCode, dataContractsCode, requestDto.GetType(), encrypt);
		// The single request is wrapped in a dictionary keyed by its data contract code; the
		// operation is sent reliably on channel 0.
		Peer.OpCustom(operationCode, new Dictionary<byte, object> { { dataContractsCode, requestDto } }, true, 0, encrypt);
    }
    /// <summary>
    /// Sends custom operation.
    /// </summary>
    /// <param name="operationCode">Operation code.</param>
    /// <param name="dataContractsCode">Code of requests data contract.</param>
    /// <param name="requestDto">Requests data transfer object.</param>
    public void SendCustomOperation(byte operationCode, byte dataContractsCode, object requestDto)
    {
        AssertUtils.NotNull(requestDto, "requestDto");
        SendCustomOperation(operationCode, dataContractsCode, requestDto, false);
    }
    /// <summary>
    /// Sends custom opperation with multiple requests.
    /// </summary>
    /// <param name="operationCode">Operation code.</param>
    /// <param name="requests">Dictionary of [datacontracts code; dto]</param>
    /// <param name="encrypt">Whether to encrypt the message or not.</param>
    public void SendCustomOperation(byte operationCode, Dictionary<byte, object> requests, bool encrypt)
    {
        AssertUtils.NotNull(requests, "requests");
		if(!isInitialised)
		{
			Debug.LogError("Photon server is not initialized");
			return;
		}
        iPetLogger.Log(iPetLogger.LogTypes.PhotonServer,
            "Sending custom opperation request. OperationCode: '{0}'.",
            operationCode);
        Peer.OpCustom(operationCode, requests, true, 0, encrypt);
    }
    /// <summary>
    /// Sends custom opperation with multiple requests.
    /// </summary>
    /// <param name="operationCode">Operation code.</param>
    /// <param name="requests">Dictionary of [datacontracts code; dto]</param>
    public void SendCustomOperation(byte operationCode, Dictionary<byte, object> requests)
    {
        AssertUtils.NotNull(requests, "requests");
        SendCustomOperation(operationCode, requests, false);
    }
    /// <summary>
    /// Sends custom opperation. It doesn't contain any datacontract.
    /// </summary>
    /// <param name="operationCode">Operation code.</param>
    public void SendCustomOperation(byte operationCode)
    {
        // Sends an empty parameter dictionary, so the operation carries no data contract.
        SendCustomOperation(operationCode, new Dictionary<byte, object>());
    }
    /// <summary>
    /// Sets current photon server state.
    /// </summary>
    /// <param name="stateType">Type of state.</param>
    /// <returns>Set state.</returns>
    public State SetCurrentState(StateType stateType)
    {
        iPetLogger.Log(iPetLogger.LogTypes.PhotonServer,
            "Setting current state to {0}", stateType);
        State previousState = this.CurrentState;
        this.CurrentState = this.statesConfiguration.GetState(stateType);
        this.OnStateChanged(new StateChangedEventArgs(this.CurrentState, previousState));
        return this.CurrentState;
    }
    /// <summary>
    /// Gets requested strategy. If it is currently not active and it can not be activated current state in current state returns null
    /// (Strategy is not in current active state or can not be activated).
    /// </summary>
    /// <typeparam name="T">Type of strategy.</typeparam>
    /// <returns>Strategy ot type T or null.</returns>
    public T GetStrategy<T>() where T : Strategy
    {
        // Throws if called before the first state is set in Initialize.
        return this.CurrentState.GetStateStrategy<T>();
    }
    /// <summary>
    /// IMethod is called to log messages from ExitGames.Client.Photon.PhotonPeer instance.
    /// </summary>
    /// <param name="level">Logging level.</param>
    /// <param name="message">Log message.</param>
    public void DebugReturn(DebugLevel level, string message)
    {
        iPetLogger.Log(iPetLogger.LogTypes.PhotonServer,
            "DebugReturn event. Level: {0}, message: {1}",
            level, message);
    }
    /// <summary>
    /// Method is invoked when connection status is changed.
    /// </summary>
    /// <param name="statusCode">New status code.</param>
    public void OnStatusChanged(StatusCode statusCode)
    {
        // An encryption failure is only logged; the last status code and the current state are
        // left unchanged.
        if (statusCode == StatusCode.EncryptionFailedToEstablish)
        {
            iPetLogger.LogWarning(iPetLogger.LogTypes.PhotonServer,
                "Failed to establish encryption");
            return;
        }
        else
        {
            iPetLogger.Log(iPetLogger.LogTypes.PhotonServer,
                "OnStatusChanged event. Previous status  {0}, new status {1}",
                LastStatusCode, statusCode);
            this.LastStatusCode = statusCode;
            // The current state decides what a status change means, such as moving to another
            // state.
            this.CurrentState.OnStatusChanged(statusCode);
        }
        
    }
    /// <summary>
    /// Method is invoked on operation response.
    /// </summary>
    /// <param name="operationResponse">Operation response data.</param>
    public void OnOperationResponse(OperationResponse operationResponse)
    {
        iPetLogger.Log(iPetLogger.LogTypes.PhotonServer,
            "OnOperationResponse event. OperationCode: {0}, debugMessage {1}.",
            operationResponse.OperationCode,
            operationResponse.DebugMessage);
        // Responses and events are routed to whichever state is current when they arrive, so the
        // same code can be handled differently per state.
        this.CurrentState.HandleOperationResponse(new OperationHandlingData(operationResponse));
    }
    /// <summary>
    /// Method is invoked on event.
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnEvent(EventData eventData)
    {
        iPetLogger.Log(iPetLogger.LogTypes.PhotonServer,
            "OnEvent event. Event code {0}", eventData.Code);
        this.CurrentState.HandleEvent(new EventHandlingData(eventData));
    }
    /// <summary>
    /// Initializes this server.
    /// </summary>
    private void Initialize()
    {
		if(isInitialised)
		{
			Debug.LogError("Photon server is already initialized");
			return;
		}
        // Types must be registered before any peer sends or receives them; each code has to match
        // the one the server uses for the same type.
        RegisterCustomType<RegistrationRequestDTO>(DataContractsCodes.RegistrationRequestDTO);
        RegisterCustomType<LoginRequestDTO>(DataContractsCodes.LoginRequestDTO);
        RegisterCustomType<UserDTO>(DataContractsCodes.UserDTO);
        RegisterCustomType<PetDTO>(DataContractsCodes.PetDTO);
        RegisterCustomType<DateTimeDTO>(DataContractsCodes.DateTimeDTO);
        RegisterCustomType<InventoryUpdateActionDTO>(DataContractsCodes.InventoryUpdateActionDTO);
        RegisterCustomType<BattleStateDTO>(DataContractsCodes.BattleStateDTO);
        RegisterCustomType<CollectBattleObjectsDTO>(DataContractsCodes.CollectBattleObjectsDTO);
        RegisterCustomType<BattleObjectsSwapDTO>(DataContractsCodes.BattleObjectsSwap);
        RegisterCustomType<SkillDTO>(DataContractsCodes.SkillDTO);
        RegisterCustomType<UseBattleSkillDTO>(DataContractsCodes.UseBattleSkillDTO);
        RegisterCustomType<GeoLocationDTO>(DataContractsCodes.GeoLocationDTO);
        RegisterCustomType<LabGameStatisticsDTO>(DataContractsCodes.LabGameStatisticsDTO);
        RegisterCustomType<BattleStatisticsDTO>(DataContractsCodes.BattleStatisticsDTO);
        RegisterCustomType<ContextDataDTO>(DataContractsCodes.ContextDataDTO);
        RegisterCustomType<CraftingRecipeDTO>(DataContractsCodes.CraftingRecipeDTO);
        RegisterCustomType<PurchaseDTO>(DataContractsCodes.PurchaseDTO);
        RegisterCustomType<ProductDTO>(DataContractsCodes.ProductDTO);
        RegisterCustomType<BattleStatsDTO>(DataContractsCodes.BattleStatsDTO);
        RegisterCustomType<UseBattleItemDTO>(DataContractsCodes.UseBattleItemDTO);

        // The state configuration needs this server, and the first SetCurrentState raises events,
        // so these run after the peer exists; isInitialised is set last, so a throw here leaves
        // the server uninitialized.
        this.Peer = new PhotonPeer(this, ExitGames.Client.Photon.ConnectionProtocol.Udp);
        this.LastStatusCode = StatusCode.Disconnect;
        this.statesConfiguration = new StatesConfiguration(this);
        this.SetCurrentState(StateType.Disconnected);
		this.isInitialised = true;
    }
    /// <summary>
    /// Registers specified type in photon client so it can be transfered between client and server.
    /// </summary>
    /// <typeparam name="T">Data transfer object type.</typeparam>
    /// <param name="code">Data contract code for T.</param>
    private void RegisterCustomType<T>(DataContractsCodes code) where T : class
    {
        // RegisterType returns false when the code or type is already registered; that is only
        // logged as a warning.
        if (PhotonPeer.RegisterType(
            typeof(T),
            (byte)code,
            DataContractsSerializer.SerializeDataContract<T>,
            DataContractsSerializer.DeserializeDataContract<T>))
        {
              iPetLogger.Log(iPetLogger.LogTypes.PhotonServer,
                "{0} custom type registered.", typeof(T));
        }
        else
        {
            iPetLogger.LogWarning(iPetLogger.LogTypes.PhotonServer,
                "{0} custom type was not registered.", typeof(T));
        }
    }

    /// <summary>
    /// Triggers corrsepondent events.
    /// </summary>
    /// <param name="args">Event data.</param>
    private void OnStateChanged(StateChangedEventArgs args)
    {
        // StateChanged fires before the specific connect, disconnect or synchronized event.
        if (StateChanged != null)
        {
            StateChanged(this, args);
        }
        if (args.CurrentState.StateType == StateType.Connected)
        {
            iPetLogger.Log(iPetLogger.LogTypes.PhotonServer, "Server Connected");
            if (ServerConnected != null)
                ServerConnected(this, new EventArgs());
        }
        if (args.CurrentState.StateType == StateType.Disconnected)
        {
            iPetLogger.Log(iPetLogger.LogTypes.PhotonServer, "Server disconnected");
            if (ServerDisconnected != null)
                ServerDisconnected(this, new EventArgs());
        }
        if (args.CurrentState.StateType == StateType.Synchronized)
        {
            iPetLogger.Log(iPetLogger.LogTypes.PhotonServer, "Client synchronized");
            if (ClientSynchronized != null)
                ClientSynchronized(this, new EventArgs());
        }
    }
}
