// Stand-in game server: one connected client.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using ExitGames.Client.Photon;
using renbeMex.iPet.Common.OperationReturnCodes;

namespace GameServer
{
    /// <summary>
    /// A client connection: reads its requests, answers the encryption handshake, and carries the
    /// logged-in account, the current battle and the last state change.
    /// </summary>
    public class Session
    {
        private static int lastId;
        private readonly TcpClient client;
        private readonly NetworkStream stream;

        public Session(Server server, TcpClient client)
        {
            Server = server;
            this.client = client;
            client.NoDelay = true;
            stream = client.GetStream();
            Id = ++lastId;
        }

        public int Id { get; private set; }
        public Server Server { get; private set; }
        public Account Account { get; set; }
        public Battle Battle { get; set; }
        public byte Location { get; set; }

        public void Run()
        {
            Server.Write("[{0}] connected", Id);
            try
            {
                PeerMessage message;
                while ((message = PeerMessage.Read(stream)) != null)
                {
                    if (message.Kind == PeerMessage.EncryptionRequest)
                    {
                        Send(new PeerMessage { Kind = PeerMessage.EncryptionResponse });
                    }
                    else if (message.Kind == PeerMessage.Request)
                    {
                        Server.Write("[{0}] op {1} {2}", Id, message.Code, Describe(message.Parameters));
                        lock (Server.Sync)
                        {
                            try
                            {
                                Server.Handle(this, message.Code, message.Parameters);
                            }
                            catch (Exception ex)
                            {
                                Server.Write("[{0}] op {1} failed: {2}", Id, message.Code, ex);
                                Reply(message.Code, (short)GenericReturnCodes.InvalidOperation, null, ex.Message);
                            }
                        }
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            Server.Write("[{0}] disconnected", Id);
            Server.Remove(this);
            client.Close();
        }

        public void Reply(byte operationCode, short returnCode, Dictionary<byte, object> parameters, string debugMessage = null)
        {
            Server.Write("[{0}]   reply {1}: {2} {3}", Id, operationCode, returnCode, Describe(parameters));
            Send(new PeerMessage { Kind = PeerMessage.Response, Code = operationCode, ReturnCode = returnCode, DebugMessage = debugMessage, Parameters = parameters });
        }

        public void Event(byte code, Dictionary<byte, object> parameters)
        {
            Server.Write("[{0}]   event {1} {2}", Id, code, Describe(parameters));
            Send(new PeerMessage { Kind = PeerMessage.Event, Code = code, Parameters = parameters });
        }

        public void Close()
        {
            client.Close();
        }

        private void Send(PeerMessage message)
        {
            try
            {
                message.Write(stream);
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private static string Describe(Dictionary<byte, object> parameters)
        {
            if (parameters == null)
            {
                return string.Empty;
            }
            var parts = new List<string>();
            foreach (var parameter in parameters)
            {
                parts.Add(parameter.Key + "=" + (parameter.Value == null || parameter.Value is string ? parameter.Value : parameter.Value.GetType().Name));
            }
            return "{" + string.Join(", ", parts) + "}";
        }
    }
}
