// Stand-in for the Photon client library (ExitGames.Client.Photon): the peer, over a TCP socket.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace ExitGames.Client.Photon
{
    /// <summary>
    /// Connects to the game server at "host:port", sends operations as PeerMessage frames and
    /// queues what comes back; Service() hands the queued callbacks to the listener on the
    /// caller's thread. Nothing is encrypted: EstablishEncryption is a plain round-trip.
    /// </summary>
    public class PhotonPeer
    {
        private readonly IPhotonPeerListener listener;
        private readonly Queue<Action> callbacks = new Queue<Action>();
        private Connection connection;

        /// <summary>
        /// protocolType is ignored: this stub always connects over TCP, whereas Photon's peer picks
        /// UDP or TCP from it.
        /// </summary>
        public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocolType)
        {
            this.listener = listener;
            PeerState = PeerStateValue.Disconnected;
        }

        /// <summary>
        /// Disconnected until Connect; Connecting until the socket opens (or fails, which Service
        /// reports); Disconnecting until Service reports a requested disconnect.
        /// </summary>
        public PeerStateValue PeerState { get; private set; }

        public static bool RegisterType(Type customType, byte code, Func<object, byte[]> serializeMethod, Func<byte[], object> deserializeMethod)
        {
            return PeerMessage.Register(customType, code, serializeMethod, deserializeMethod);
        }

        /// <summary>
        /// Starts connecting to serverAddress ("host:port"); the outcome arrives through Service as
        /// StatusCode.Connect or, when the server can't be reached, StatusCode.TimeoutDisconnect.
        /// </summary>
        public bool Connect(string serverAddress, string applicationName)
        {
            if (PeerState != PeerStateValue.Disconnected)
            {
                return false;
            }
            // applicationName is never sent in this stub, whereas Photon passes it to the server
            // to choose the application.
            int colon = serverAddress.LastIndexOf(':');
            string host = serverAddress.Substring(0, colon);
            int port = int.Parse(serverAddress.Substring(colon + 1));
            var current = new Connection();
            connection = current;
            PeerState = PeerStateValue.Connecting;
            new Thread(() => Run(current, host, port)) { IsBackground = true }.Start();
            return true;
        }

        public void Disconnect()
        {
            var current = connection;
            if (current == null || current.Closed)
            {
                return;
            }
            current.Closed = true;
            current.Client.Close();
            PeerState = PeerStateValue.Disconnecting;
            Enqueue(current, true, () => Close(StatusCode.Disconnect));
        }

        /// <summary>
        /// Delivers the queued callbacks one by one; a callback that throws leaves the rest queued.
        /// </summary>
        public void Service()
        {
            while (true)
            {
                Action callback;
                lock (callbacks)
                {
                    if (callbacks.Count == 0)
                    {
                        return;
                    }
                    callback = callbacks.Dequeue();
                }
                callback();
            }
        }

        /// <summary>
        /// sendReliable, channelId and encrypt are ignored here, and the frame is written at once
        /// on the calling thread; Photon's peer honors these flags and holds outgoing operations
        /// until Service sends them.
        /// </summary>
        public bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable, byte channelId, bool encrypt)
        {
            return Send(new PeerMessage { Kind = PeerMessage.Request, Code = customOpCode, Parameters = customOpParameters });
        }

        public bool EstablishEncryption()
        {
            return Send(new PeerMessage { Kind = PeerMessage.EncryptionRequest });
        }

        private bool Send(PeerMessage message)
        {
            var current = connection;
            if (PeerState != PeerStateValue.Connected || current == null || current.Closed)
            {
                return false;
            }
            try
            {
                message.Write(current.Stream);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (ObjectDisposedException)
            {
                return false;
            }
        }

        private void Run(Connection current, string host, int port)
        {
            try
            {
                current.Client.NoDelay = true;
                current.Client.Connect(host, port);
                current.Stream = current.Client.GetStream();
            }
            catch (Exception ex)
            {
                Enqueue(current, true, () =>
                {
                    listener.DebugReturn(DebugLevel.Error, "Connect to " + host + ":" + port + " failed: " + ex.Message);
                    Close(StatusCode.TimeoutDisconnect);
                });
                return;
            }
            Enqueue(current, false, () =>
            {
                PeerState = PeerStateValue.Connected;
                listener.OnStatusChanged(StatusCode.Connect);
            });
            try
            {
                PeerMessage message;
                while ((message = PeerMessage.Read(current.Stream)) != null)
                {
                    Dispatch(current, message);
                }
            }
            catch (Exception ex)
            {
                if (!current.Closed)
                {
                    Enqueue(current, false, () => listener.DebugReturn(DebugLevel.Warning, "Connection lost: " + ex.Message));
                }
            }
            if (!current.Closed)
            {
                Enqueue(current, true, () => Close(StatusCode.DisconnectByServer));
            }
        }

        private void Dispatch(Connection current, PeerMessage message)
        {
            switch (message.Kind)
            {
                case PeerMessage.Response:
                    var response = new OperationResponse
                    {
                        OperationCode = message.Code,
                        ReturnCode = message.ReturnCode,
                        DebugMessage = message.DebugMessage,
                        Parameters = message.Parameters
                    };
                    Enqueue(current, false, () => listener.OnOperationResponse(response));
                    break;
                case PeerMessage.Event:
                    var eventData = new EventData { Code = message.Code, Parameters = message.Parameters };
                    Enqueue(current, false, () => listener.OnEvent(eventData));
                    break;
                case PeerMessage.EncryptionResponse:
                    Enqueue(current, false, () => listener.OnStatusChanged(StatusCode.EncryptionEstablished));
                    break;
            }
        }

        private void Close(StatusCode statusCode)
        {
            connection.Closed = true;
            connection.Client.Close();
            connection = null;
            PeerState = PeerStateValue.Disconnected;
            listener.OnStatusChanged(statusCode);
        }

        /// <summary>
        /// Queues a callback that runs only while its connection is still the current one, and,
        /// unless it is the closing callback, still open.
        /// </summary>
        private void Enqueue(Connection current, bool closing, Action callback)
        {
            lock (callbacks)
            {
                callbacks.Enqueue(() =>
                {
                    if (connection == current && (closing || !current.Closed))
                    {
                        callback();
                    }
                });
            }
        }

        private class Connection
        {
            public readonly TcpClient Client = new TcpClient();
            public NetworkStream Stream;
            public volatile bool Closed;
        }
    }
}
