/*
 * Abstract base for connection states. Each state holds its strategies keyed by concrete type and
 * forwards every operation response, event and status change to all of them. A response or event
 * that no strategy marks handled is logged as an error. Status changes also drive transitions:
 * Connect starts encryption, EncryptionEstablished moves to Connected, and every disconnect code
 * moves to Disconnected.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

namespace renbeMex.iPet.Client.Networking
{
    public abstract class State
    {
        protected PhotonServer server;
        /// <summary>
        /// Keyed by runtime type, so a state holds at most one strategy per concrete class, and
        /// lookups must use that exact class.
        /// </summary>
        protected Dictionary<Type, Strategy> strategies = new Dictionary<Type, Strategy>();
        public abstract StateType StateType { get; }

        protected State(PhotonServer photonServer)
        {
            server = photonServer;
        }

        public virtual void HandleOperationResponse(OperationHandlingData operationHandlingData)
        {
            // Every strategy sees the response even after another has set IsHandled; the flag is
            // checked only after the loop.
            foreach (Strategy strategy in strategies.Values)
            {
                strategy.HandleOperationResponse(operationHandlingData);
            }

            if (!operationHandlingData.IsHandled)
            {
                UnityEngine.Debug.LogError(string.Format("Can't handle operation. Operation code {0} is not supported in current state.", operationHandlingData.OperationResponse.OperationCode));
            }
        }

        public virtual void HandleEvent(EventHandlingData eventHandlingData)
        {
            foreach (Strategy strategy in strategies.Values)
            {
                strategy.HandleEvent(eventHandlingData);
            }

            if (!eventHandlingData.IsHandled)
            {
                UnityEngine.Debug.LogError(string.Format("Can't handle event. Event code {0} is not supported in current state.", eventHandlingData.EventData.Code));
            }
        }

        public virtual void OnStatusChanged(StatusCode statusCode)
        {
            foreach (Strategy strategy in strategies.Values)
            {
                // Strategies are notified before any transition below, so they still run in the
                // old state.
                strategy.OnStatusChanged(statusCode);
            }
            switch (statusCode)
            {
                case StatusCode.Connect:
                    // Connect alone changes no state; Connected is reached only once encryption is
                    // established.
                    server.Peer.EstablishEncryption();
                    iPetLogger.Log(iPetLogger.LogTypes.PhotonServer, "Establishing encryption...");
                    break;
                case StatusCode.EncryptionEstablished:
                    iPetLogger.Log(iPetLogger.LogTypes.PhotonServer, "Encryption established");
                    server.SetCurrentState(StateType.Connected);
                    break;
                case StatusCode.TimeoutDisconnect:
                case StatusCode.DisconnectByServer:
                case StatusCode.DisconnectByServerUserLimit:
                case StatusCode.DisconnectByServerLogic:
                case StatusCode.Disconnect:
                    server.SetCurrentState(StateType.Disconnected);
                    break;
            }
        }

        public T GetStateStrategy<T>() where T : Strategy
        {
            if (strategies.ContainsKey(typeof(T)))
            {
                return strategies[typeof(T)] as T;
            }
            UnityEngine.Debug.LogError(string.Format("Cant find necessary strategy in current state. Current state is {0}.", this.StateType));
            // Returns null when the strategy is not registered in this state.
            return default(T);
        }

        public void SetStrategies(IEnumerable<Strategy> networkingStrategies)
        {
            // Replaces the previous set. Two strategies of the same runtime type make Add throw an
            // ArgumentException.
            strategies.Clear();
            foreach (Strategy strategy in networkingStrategies)
            {
                strategies.Add(strategy.GetType(), strategy);
            }
        }
    }
}
