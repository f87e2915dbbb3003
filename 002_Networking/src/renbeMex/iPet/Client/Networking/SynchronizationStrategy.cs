/*
 * Fetches the player's pet from the server: DownloadPetFromServer sends a GetPet operation, and
 * the reply comes back through HandleOperationResponse. That reply's pet data is converted to a
 * PlayerPet, and the static PetDownloadedFromServer event is raised with the server time marked as
 * UTC. Only the GetPet code is claimed; every other reply is left for other handlers.
 */
using System;
using ExitGames.Client.Photon;
using renbeMex.iPet.Client.DAL;
using renbeMex.iPet.Client.Logic;
using renbeMex.iPet.Client.Networking;
using renbeMex.iPet.Common.Serialization;
using renbeMex.iPet.Common.DataContracts;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Synchronization strategy.
    /// </summary>
    public class SynchronizationStrategy : AuthorisedStrategy
    {
        #region Main

        public SynchronizationStrategy(PhotonServer server)
            : base(server)
        {
        }

        /// <summary>
        /// Static events, so subscribers hear from every SynchronizationStrategy instance, which is
        /// passed as sender.
        /// </summary>
        public static event EventHandler<PetUploadedEventArgs> PetUploadedToServer;
        public static event EventHandler<PetDownloadedEventArgs> PetDownloadedFromServer;
        #endregion

        #region Game events handling

        public override void HandleEvent(EventHandlingData eventHandlingData)
        {
            base.HandleEvent(eventHandlingData);
        }

        #endregion

        #region Operations

        public override void HandleOperationResponse(OperationHandlingData operationHandlingData)
        {
            // Base handling runs first; IsHandled is set after the handler returns, even when the
            // reply carried an error code.
            base.HandleOperationResponse(operationHandlingData);
            
            switch (operationHandlingData.OperationResponse.OperationCode)
            {
            case OperationCodes.GetPet:
                HandleGetPetResponse(operationHandlingData.OperationResponse);
                operationHandlingData.IsHandled = true;
                break;
            }
        }

        private void HandleGetPetResponse(OperationResponse operationResponse)
        {
            iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling Get Pet Response");
            // Only Ok is handled; any other return code produces just the log line above and no
            // event.
            switch (operationResponse.ReturnCode)
            {
                case ReturnCodes.Ok:
                    object temp;
                    
                    if (operationResponse.Parameters.TryGetValue(ParametersCodes.Pet, out temp))
                    {
                        // A direct cast, so a Pet parameter of another type throws
                        // InvalidCastException.
                        var petDTO = (PetDTO) temp;
                        var playerPet = TypesConverter.PetDtoToPlayerPet(petDTO);
                        
                        // If the DateTime parameter is absent, no event is raised and no warning
                        // is logged.
                        if (operationResponse.Parameters.TryGetValue(ParametersCodes.DateTime, out temp))
                        {
                            // SpecifyKind relabels the value as UTC without shifting it, so 12:00
                            // stays 12:00 with Kind Utc.
                            var time = DateTime.SpecifyKind((DateTime)(DateTimeDTO)temp, DateTimeKind.Utc);
                            OnPetDownloadedFromServer(new PetDownloadedEventArgs(playerPet, time));
                        }
                    }
                    else
                    {
                        iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Can't get PetDTO from GetPetResponse.");
                    }
                    break;
            }
        }
        
        private void HandleSetPetResponse(OperationResponse operationResponse)
        {
            iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling Set Pet Response");
            switch ((byte)operationResponse.ReturnCode)
            {
                case ReturnCodes.Ok:
                    iPetLogger.Log(iPetLogger.LogTypes.Strategy,"Set Pet State successful");
                    HandleSetPetSuccessful(operationResponse);
                    break;
                
                case ReturnCodes.InvalidChestItemsCount:
                    iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Invalid Chest Items Count error received");
                    // Restore pet state from the server.
                    DownloadPetFromServer();
                    break;
                
                case ReturnCodes.InvalidChestItemsContent:
                    iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Invalid Chest Items Content error received");
                    DownloadPetFromServer();
                    break;
                
                case ReturnCodes.InvalidRigItemsCount:
                    iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Invalid Rig Items Count error received");
                    DownloadPetFromServer();
                    break;
                
                case ReturnCodes.InvalidRigItemsPosition:
                    iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Invalid Rig Items Position error received");
                    DownloadPetFromServer();
                    break;
                
                case ReturnCodes.InvalidChestItemsPosition:
                    iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Invalid Chest Items Position error received");
                    DownloadPetFromServer();
                    break;
            }
        }

        private void HandleSetPetSuccessful(OperationResponse operationResponse)
        {
            object temp;
            
            if (operationResponse.Parameters.TryGetValue(ParametersCodes.DateTime, out temp))
            {
                var time = DateTime.SpecifyKind((DateTime)(DateTimeDTO)temp, DateTimeKind.Utc);
                OnPetUploadedToServer(new PetUploadedEventArgs(time));
            }
        }

        private void OnPetDownloadedFromServer(PetDownloadedEventArgs args)
        {
            if (PetDownloadedFromServer != null)
            {
                PetDownloadedFromServer(this, args);
            }
        }

        private void OnPetUploadedToServer(PetUploadedEventArgs args)
        {
            if (PetUploadedToServer != null)
            {
                PetUploadedToServer(this, args);
            }
        }

        #endregion

        #region Operations Submitting
        public void UploadPetToServer(PlayerPet playerPet)
        {
            AssertUtils.NotNull(playerPet, "playerPet");
        }

        public void DownloadPetFromServer()
        {
            iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Sending request for downloading pet from server");
            // GetPet carries no parameters; the reply is picked up by HandleOperationResponse.
            SendCustomOperation(OperationCodes.GetPet);
        }
        #endregion
    }
}
