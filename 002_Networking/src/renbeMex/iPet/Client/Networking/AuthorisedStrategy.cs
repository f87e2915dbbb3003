/*
 * Base for strategies used after login. It adds handling shared by all of them for replies saying
 * an operation is not supported in the current state. It also provides send wrappers that forward
 * operations to the server only while the current state is Authenticated or Synchronized. In any
 * other state a send is dropped without notice or error.
 */
using System;
using System.Collections.Generic;

using ExitGames.Client.Photon;

namespace renbeMex.iPet.Client.Networking
{
    public class AuthorisedStrategy : Strategy
    {
        public AuthorisedStrategy(PhotonServer server) : base(server) { }

        public static event EventHandler<EventArgs> OperationNotSupported;

        /// <summary>
        /// Base handling runs first. Then any response with OperationNotSupportedByCurrentState is
        /// claimed whatever its operation code: the static event is raised and a warning names the
        /// concrete strategy type.
        /// </summary>
        public override void HandleOperationResponse(OperationHandlingData operationHandlingData)
        {
            base.HandleOperationResponse(operationHandlingData);

            if (operationHandlingData.OperationResponse.ReturnCode == (short)ReturnCode.OperationNotSupportedByCurrentState)
            {
                OnOperationNotSupported(EventArgs.Empty);
                operationHandlingData.IsHandled = true;
                iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Operation {0} is not supported in current state. Strategy: {1}.", operationHandlingData.OperationResponse.OperationCode, this.GetType().Name);
            }
        }

        public void SendCustomOperation(byte operationCode)
        {
            if (server.CurrentState.StateType == StateType.Authenticated || server.CurrentState.StateType == StateType.Synchronized)
            {
                server.SendCustomOperation(operationCode);
            }
        }

        /// <summary>
        /// Defaults encryption to false.
        /// </summary>
        public void SendCustomOperation(byte operationCode, Dictionary<byte, object> requests)
        {
            SendCustomOperation(operationCode, requests, false);
        }

        public void SendCustomOperation(byte operationCode, Dictionary<byte, object> requests, bool encrypt)
        {
            if (server.CurrentState.StateType == StateType.Authenticated || server.CurrentState.StateType == StateType.Synchronized)
            {
                server.SendCustomOperation(operationCode, requests, encrypt);
            }
        }

        public void SendCustomOperation(byte operationCode, byte dataContractsCode, object requestDto)
        {
            if (server.CurrentState.StateType == StateType.Authenticated || server.CurrentState.StateType == StateType.Synchronized)
            {
                server.SendCustomOperation(operationCode, dataContractsCode, requestDto);
            }
        }

        /// <summary>
        /// Protected and virtual so subclasses can change how the event is raised; the sender is
        /// the strategy instance.
        /// </summary>
        protected virtual void OnOperationNotSupported(EventArgs e)
        {
            if (OperationNotSupported != null)
            {
                OperationNotSupported(this, e);
            }
        }
    }
}
