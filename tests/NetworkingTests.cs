/*
 * Checks how PhotonServer changes state on status codes, and that replies and events reach a
 * strategy only in the state that routes them there. Each test gets a fresh instance. The
 * constructor points Host.PrefsPath at a temp file, hooks four static events so their names
 * collect in raised, and adds a PhotonServer aimed at a freshly released loopback port. Dispose
 * undoes this; because the events are static, a handler left behind would keep writing into an
 * earlier test's list. Play advances Host frames for the network test, while the other tests call
 * the status, response and event callbacks directly.
 */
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
/// PhotonServer's states on status codes and the routing of replies and events to the current
/// state's strategies.
/// </summary>
public class NetworkingTests : IDisposable
{
    /// <summary>
    /// Names of the static events raised during this test, in the order they were raised.
    /// </summary>
    private readonly List<string> raised = new List<string>();
    private readonly PhotonServer photon;
    /// <summary>
    /// Kept so Dispose can remove the very delegates that were added. A new lambda would not match,
    /// and the handler would stay attached.
    /// </summary>
    private readonly EventHandler connected, disconnected, stateChanged, battleRejected;
    /// <summary>
    /// Field initialisers run before the constructor body, so this holds the path in force before
    /// the test replaces it, and Dispose restores it.
    /// </summary>
    private readonly string prefsPath = Host.PrefsPath;

    public NetworkingTests()
    {
        Host.PrefsPath = Path.Combine(Path.GetTempPath(), "ipet-nettests-prefs.json");
        PhotonServer.ServerConnected += connected = (s, e) => raised.Add("ServerConnected");
        PhotonServer.ServerDisconnected += disconnected = (s, e) => raised.Add("ServerDisconnected");
        CommonAuthorisedStrategy.ClientStateChanged += stateChanged = (s, e) => raised.Add("ClientStateChanged");
        BattleStrategy.BattleRejected += battleRejected = (s, e) => raised.Add("BattleRejected");
        photon = new GameObject("PhotonServer").AddComponent<PhotonServer>();
        photon.ApplicationName = "iPet";
        // Until a test sets its own address, the server is aimed at a port that FreePort has just
        // released.
        photon.ServerAddress = "127.0.0.1:" + FreePort();
    }

    public void Dispose()
    {
        // offline is set before Disconnect and Destroy. The zero-length frame after them lets the
        // queued destruction happen before the handlers are removed.
        photon.offline = true;
        photon.Disconnect();
        UnityEngine.Object.Destroy(photon.gameObject);
        Host.Frame(0);
        PhotonServer.ServerConnected -= connected;
        PhotonServer.ServerDisconnected -= disconnected;
        CommonAuthorisedStrategy.ClientStateChanged -= stateChanged;
        BattleStrategy.BattleRejected -= battleRejected;
        // The temp prefs file is deleted while its path is still current, then the earlier path is
        // restored.
        File.Delete(Host.PrefsPath);
        Host.PrefsPath = prefsPath;
    }

    private static int FreePort()
    {
        // Port 0 lets the system pick an unused port. It is read back and released at once, so it
        // is free at that moment but may be taken again by anything else.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>Plays frames of a quarter second (real sleeps between) until done, for at most a few seconds.</summary>
    private static bool Play(Func<bool> done)
    {
        // At most 500 rounds with a 10 ms sleep each, so roughly five seconds of waiting plus
        // frame time. Returning the final check makes a timeout come out as false.
        for (int i = 0; i < 500 && !done(); i++)
        {
            Host.Frame(0.25f);
            Thread.Sleep(10);
        }
        return done();
    }

    // ---- States on status codes ----

    [Fact]
    public void ConnectAsksForEncryptionAndEncryptionEstablishedConnects()
    {
        // The test plays the server side: it listens on its own port and accepts the client's
        // socket once the status code shows the client has connected.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            photon.ServerAddress = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            Assert.True(Play(() => photon.LastStatusCode == StatusCode.Connect));
            using (TcpClient client = listener.AcceptTcpClient())
            {
                // Keeps PeerMessage.Read from blocking indefinitely if the client sends nothing.
                client.ReceiveTimeout = 5000;
                Assert.Equal(PeerMessage.EncryptionRequest, PeerMessage.Read(client.GetStream()).Kind);
                // An open socket alone is not enough. The state stays Disconnected, and
                // ServerConnected is not raised until the encryption reply comes back.
                Assert.Equal(StateType.Disconnected, photon.CurrentState.StateType);
                Assert.DoesNotContain("ServerConnected", raised);

                new PeerMessage { Kind = PeerMessage.EncryptionResponse }.Write(client.GetStream());
                Assert.True(Play(() => photon.CurrentState.StateType == StateType.Connected));
                Assert.Contains("ServerConnected", raised);
            }
        }
        finally
        {
            // Stops the listener even when an assertion fails.
            listener.Stop();
        }
    }

    [Fact]
    public void DisconnectCodesLeadToDisconnected()
    {
        // No network is used here: the state is set and the status callback is called directly.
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
        // The same reply is sent in both states, and only Synchronized routes it to the strategy
        // that raises ClientStateChanged.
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
        // An empty parameter set is enough for BattleRejected to be raised once the event reaches
        // BattleStrategy.
        photon.OnEvent(new EventData { Code = (byte)BattleLobbyEvents.StartBattleRejected, Parameters = new Dictionary<byte, object>() });
        Assert.Equal(handled, raised.Contains("BattleRejected"));
    }
}
