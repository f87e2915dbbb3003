extern alias Stand;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ExitGames.Client.Photon;
using renbeMex.iPet.Client.Networking;
using renbeMex.iPet.Common.EventCodes;
using renbeMex.iPet.Common.OperationReturnCodes;
using UnityEngine;
using Xunit;
using StateChangeOperations = renbeMex.iPet.Common.OperationCodes.CommonGameOperations.StateChangeOperations;

/// <summary>
/// PhotonServer's states on status codes, the routing of replies and events to the current state's
/// strategies, and J1 (connect) and J3 (log in) against the stand-in game server in-process.
/// </summary>
public class NetworkingTests : IDisposable
{
    private readonly List<string> raised = new List<string>();
    private readonly PhotonServer photon;
    private readonly EventHandler connected, disconnected, stateChanged, battleRejected;
    private readonly EventHandler<LoginSuccessEventArgs> readyForPetCreation;
    private readonly EventHandler<LoginFaildEventArgs> loginFaild;
    private readonly string prefsPath = Host.PrefsPath;
    private Stand::GameServer.Server gameServer;

    public NetworkingTests()
    {
        Host.PrefsPath = Path.Combine(Path.GetTempPath(), "ipet-nettests-prefs.json");
        PhotonServer.ServerConnected += connected = (s, e) => raised.Add("ServerConnected");
        PhotonServer.ServerDisconnected += disconnected = (s, e) => raised.Add("ServerDisconnected");
        CommonAuthorisedStrategy.ClientStateChanged += stateChanged = (s, e) => raised.Add("ClientStateChanged");
        BattleStrategy.BattleRejected += battleRejected = (s, e) => raised.Add("BattleRejected");
        AuthenticationStrategy.ReadyForPetCreation += readyForPetCreation = (s, e) => raised.Add("ReadyForPetCreation");
        AuthenticationStrategy.LoginFaild += loginFaild = (s, e) => raised.Add("LoginFaild: " + e.ErrorMessage);
        photon = new GameObject("PhotonServer").AddComponent<PhotonServer>();
        photon.ApplicationName = "iPet";
        photon.ServerAddress = "127.0.0.1:" + FreePort();
    }

    public void Dispose()
    {
        photon.offline = true;
        photon.Disconnect();
        UnityEngine.Object.Destroy(photon.gameObject);
        Host.Frame(0);
        if (gameServer != null)
        {
            gameServer.Stop();
        }
        PhotonServer.ServerConnected -= connected;
        PhotonServer.ServerDisconnected -= disconnected;
        CommonAuthorisedStrategy.ClientStateChanged -= stateChanged;
        BattleStrategy.BattleRejected -= battleRejected;
        AuthenticationStrategy.ReadyForPetCreation -= readyForPetCreation;
        AuthenticationStrategy.LoginFaild -= loginFaild;
        File.Delete(Host.PrefsPath);
        Host.PrefsPath = prefsPath;
    }

    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>Plays frames of a quarter second (real sleeps between) until done, for at most a few seconds.</summary>
    private static bool Play(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            Host.Frame(0.25f);
            Thread.Sleep(10);
        }
        return done();
    }

    private void StartGameServer(int port)
    {
        gameServer = new Stand::GameServer.Server();
        gameServer.Start(port);
        photon.ServerAddress = "127.0.0.1:" + gameServer.Port;
    }

    // ---- States on status codes ----

    [Fact]
    public void ConnectAsksForEncryptionAndEncryptionEstablishedConnects()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            photon.ServerAddress = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            Assert.True(Play(() => photon.LastStatusCode == StatusCode.Connect));
            using (TcpClient client = listener.AcceptTcpClient())
            {
                client.ReceiveTimeout = 5000;
                Assert.Equal(PeerMessage.EncryptionRequest, PeerMessage.Read(client.GetStream()).Kind);
                Assert.Equal(StateType.Disconnected, photon.CurrentState.StateType);
                Assert.DoesNotContain("ServerConnected", raised);

                new PeerMessage { Kind = PeerMessage.EncryptionResponse }.Write(client.GetStream());
                Assert.True(Play(() => photon.CurrentState.StateType == StateType.Connected));
                Assert.Contains("ServerConnected", raised);
            }
        }
        finally
        {
            listener.Stop();
        }
    }

    [Fact]
    public void DisconnectCodesLeadToDisconnected()
    {
        photon.SetCurrentState(StateType.Synchronized);
        photon.OnStatusChanged(StatusCode.Disconnect);
        Assert.Equal(StateType.Disconnected, photon.CurrentState.StateType);
        Assert.Contains("ServerDisconnected", raised);
    }

    // ---- Replies and events reach only the current state's strategies ----

    [Theory]
    [InlineData(StateType.Connected, false)]
    [InlineData(StateType.Synchronized, true)]
    public void StateChangeReplyReachesCommonAuthorisedStrategyOnlyWhenSynchronized(StateType state, bool handled)
    {
        photon.SetCurrentState(state);
        photon.OnOperationResponse(new OperationResponse
        {
            OperationCode = (byte)StateChangeOperations.EnterToMap,
            ReturnCode = (short)GenericReturnCodes.ClientStateChanged,
            Parameters = new Dictionary<byte, object>()
        });
        Assert.Equal(handled, raised.Contains("ClientStateChanged"));
    }

    [Theory]
    [InlineData(StateType.Connected, false)]
    [InlineData(StateType.Synchronized, true)]
    public void BattleEventReachesBattleStrategyOnlyWhenSynchronized(StateType state, bool handled)
    {
        photon.SetCurrentState(state);
        photon.OnEvent(new EventData { Code = (byte)BattleLobbyEvents.StartBattleRejected, Parameters = new Dictionary<byte, object>() });
        Assert.Equal(handled, raised.Contains("BattleRejected"));
    }

    // ---- J1: connect to the stand-in server; retry while it is down ----

    [Fact]
    public void J1_RetriesWhileServerIsDownThenReachesConnected()
    {
        Assert.True(Play(() => raised.FindAll(e => e == "ServerDisconnected").Count >= 2));
        Assert.Equal(StateType.Disconnected, photon.CurrentState.StateType);

        StartGameServer(int.Parse(photon.ServerAddress.Split(':')[1]));
        Assert.True(Play(() => raised.Contains("ServerConnected")));
        Assert.Equal(StateType.Connected, photon.CurrentState.StateType);
        Assert.True(photon.IsConnected);
    }

    // ---- J3: register, log in with the right and a wrong password ----

    [Fact]
    public void J3_RightPasswordAuthenticatesWrongOneFails()
    {
        StartGameServer(0);
        Assert.True(Play(() => photon.CurrentState.StateType == StateType.Connected));

        photon.GetStrategy<AuthenticationStrategy>().ApplicationRegistration("Tester", "tester@example.com", "secret");
        Assert.True(Play(() => raised.Contains("ReadyForPetCreation")));
        Assert.Equal(StateType.Authenticated, photon.CurrentState.StateType);
        Assert.Equal("tester@example.com", Game.PlayerInfo.EMail);

        photon.Disconnect();
        Assert.True(Play(() => photon.CurrentState.StateType == StateType.Disconnected));
        raised.Clear();
        Assert.True(Play(() => photon.CurrentState.StateType == StateType.Connected));
        photon.GetStrategy<AuthenticationStrategy>().ApplicationLogin("tester@example.com", "wrong");
        Assert.True(Play(() => raised.Exists(e => e.StartsWith("LoginFaild"))));
        Assert.Contains("LoginFaild: Invalid User credentials.", raised);
        Assert.DoesNotContain("ReadyForPetCreation", raised);
        Assert.Equal(StateType.Connected, photon.CurrentState.StateType);

        photon.GetStrategy<AuthenticationStrategy>().ApplicationLogin("tester@example.com", "secret");
        Assert.True(Play(() => raised.Contains("ReadyForPetCreation")));
        Assert.Equal(StateType.Authenticated, photon.CurrentState.StateType);
    }
}
