using System;

using ExitGames.Client.Photon;

using renbeMex.iPet.Client.Networking;
using renbeMex.iPet.Common.DataContracts;

using UnityEngine;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// The strategy is responsible for providing a game setup i.e. creating a new character player.
    /// </summary>
    public class ProfileSetupStrategy : Strategy
    {
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public ProfileSetupStrategy(PhotonServer photonServer) : base(photonServer) { }

        #region Event fields and delegates
 
        /// <summary>
        /// Raised when pet is created.
        /// </summary>
        public static event EventHandler<PetDownloadedEventArgs> PetCreated;

        #endregion

        #region Strategy Members

        /// <summary>
        /// Sends request to create new character.
        /// </summary>
        /// <param name="genom">Pet genom string.</param>
        public void CreatePet(string genom)
        {
			iPetLogger.Log( iPetLogger.LogTypes.Strategy, "Sending creating pet request.  Genom: " + genom);
            server.SendCustomOperation((byte)OperationCode.CreatePlayerProfile, (byte)ParameterCode.PetGenom, genom);
        }

        /// <summary>
        /// Tries to handle operation response related with the strategy.
        /// </summary>
        /// <param name="operationHandlingData">Operation handling details.</param>
        public override void HandleOperationResponse(OperationHandlingData operationHandlingData)
        {
            // Unlike the authorised strategies, this handler does not call a base handler first.
            switch (operationHandlingData.OperationResponse.OperationCode)
            {
                case (byte)OperationCode.CreatePlayerProfile:
                    HandlePetCreatedResponse(operationHandlingData.OperationResponse);
                    operationHandlingData.IsHandled = true;
                    break;
            }
        }
 
        #endregion
 
        #region Private methods

	    private void HandlePetCreatedResponse(OperationResponse operationResponse)
        {
			iPetLogger.Log( iPetLogger.LogTypes.Strategy, "Handling Pet Created Response" );
			
            object obj;
			// Nothing here checks the return code; the response is treated as a success whenever a
			// pet DTO is present.
			if (operationResponse.Parameters.TryGetValue((byte)ParameterCode.PetDTO, out obj))
			{
				PetDTO petDTO = (PetDTO)obj;

				var pet = TypesConverter.PetDtoToPlayerPet(petDTO);
                
				// The state switch and the PetCreated event both depend on the timestamp; without
				// it, the game is still entered below, but without either of them.
				object timestampObj;
				if (operationResponse.Parameters.TryGetValue((byte)ParameterCode.RecordTimestamp, out timestampObj))
                {
                    var timestamp = (DateTimeDTO)timestampObj;
					timestamp = DateTime.SpecifyKind(timestamp, DateTimeKind.Utc);

					// The state is set to Synchronized before PetCreated is raised, so subscribers
					// already see the synchronized state.
					server.SetCurrentState(StateType.Synchronized);
					OnPetCreated(new PetDownloadedEventArgs(pet, timestamp));
                }

				iPetLogger.Log( iPetLogger.LogTypes.Strategy, "Pet created {0} succesfully", pet.Name );

				// Entering the house room happens whether or not the timestamp was present.
				LocationManager.EnterToGame(LocationNames.House_Room00, false);
			}

			// obj holds the pet, so this error is logged only when the pet is missing.
			if (obj == null)
			{
				Debug.LogError("Could not get created pet from server!");
			}
        }

        private void OnPetCreated(PetDownloadedEventArgs args)
        {
            if (PetCreated != null)
            {
                PetCreated(this, args);
            }
        }
		
        #endregion
    }
}
