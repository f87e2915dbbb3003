/*
 * Handles the lab minigame's server traffic. It sends craft, top-player and match-3 score requests
 * through the shared server object, and turns the matching responses into static events.
 * HandleOperationResponse runs the base handler first, then routes three operation codes to
 * private handlers. Each handler reads typed values from the response parameter dictionary, builds
 * event args and raises them through an On… method. The events are static, so every subscriber
 * hears responses from any LabStrategy instance, with that instance as sender.
 */
using System;
using System.Collections.Generic;

using ExitGames.Client.Photon;

using renbeMex.iPet.Client.Networking;

using renbeMex.iPet.Common.DataContracts;

using UnityEngine;

public class LabStrategy : AuthorisedStrategy
{
	#region Events and delegates

	public static event EventHandler<TopPlayersReceivedEventArgs> TopPlayersReceived;

	public static event EventHandler<LabMatch3EndedEventArgs> GameResultsSaved;

	public static event EventHandler<CraftItemReceivedEventArgs> CraftingItem;

	public static event EventHandler<EventArgs> EmptyResultReceived;

	#endregion

	#region Constructor

	/// <summary>
	/// Standard constructor.
	/// </summary>
	/// <param name="server">Photon server instance.</param>
	public LabStrategy(PhotonServer server) 
        : base(server)
	{
	}

	#endregion

	#region Public methods

	/// <summary>
	/// Tries to handle the operation response if it is related with that strategy type.
	/// </summary>
	/// <param name="operationHandlingData">Operation data.  Contains a return flag.</param>
	public override void HandleOperationResponse(OperationHandlingData operationHandlingData)
	{
		base.HandleOperationResponse(operationHandlingData);

		switch (operationHandlingData.OperationResponse.OperationCode)
		{
			// IsHandled is set for each of these three codes whatever the return code was,
			// including return codes that the private handler ignores.
			case (byte)OperationCode.GetTopPlayers:
				HandleGetTopPlayersResponse(operationHandlingData.OperationResponse);
				operationHandlingData.IsHandled = true;
				break;
			case (byte)OperationCode.SaveGameResults:
				HandleSaveGameResultsResponse(operationHandlingData.OperationResponse);
				operationHandlingData.IsHandled = true;
				break;
			case (byte)OperationCode.CraftCommonItem:
				HandleCraftItemResponse(operationHandlingData.OperationResponse);
				operationHandlingData.IsHandled = true;
				break;
		}
	}

	#endregion

	#region Private methods

	private void HandleCraftItemResponse(OperationResponse operationResponse)
	{
		// Only ResultOK and ImpossibleCraftItem are acted on; any other return code leaves without
		// an event or a log entry.
		if (operationResponse.ReturnCode == (short)ReturnCode.ResultOK)
		{
			iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling Craft Item Response");

			object obj;
			DateTime timestamp;

			// A missing timestamp throws instead of raising an event; the DateTimeDTO converts
			// implicitly to DateTime on assignment.
			if (operationResponse.Parameters.TryGetValue( (byte)ParameterCode.RecordTimestamp, out obj ))
			{
				var timestampDTO = (DateTimeDTO)obj;
				timestamp = timestampDTO;
			}
			else
			{
				throw new InvalidOperationException("Could not get Timestamp from Craft Item Response");
			}

			// Set up basic event args
			var args = new CraftItemReceivedEventArgs(timestamp);

			// Recipe
			if (operationResponse.Parameters.TryGetValue( (byte)ParameterCode.ItemDTO, out obj ))
			{
				 // The source ids are copied into a new list, so later changes to the DTO's
				 // collection do not reach the Recipe.
				 var recipeDTO = (CraftingRecipeDTO)obj;
				 Recipe recipe = new Recipe();
				 recipe.ResultItemId = recipeDTO.ResultItemId;
				 recipe.SourceItemIds = new List<String>(recipeDTO.SourceItemIds);

				 args.Recipe = recipe;
			}

			// Resulting Item
			if (operationResponse.Parameters.TryGetValue((byte)ParameterCode.MainInventoryActionDTO, out obj))
			{
				var inventoryActionDTO = (InventoryUpdateActionDTO)obj;
				args.Item = TypesConverter.InventoryActionToItem(inventoryActionDTO);
			}
			
			OnCraftingItem(args);
		}
		if (operationResponse.ReturnCode == (short)ReturnCode.ImpossibleCraftItem)
		{
			Debug.Log("ImpossibleCraftItem");
 		}
	}

	private void HandleSaveGameResultsResponse(OperationResponse operationResponse)
	{
		// The return code picks one of three outcomes: ResultOK raises GameResultsSaved,
		// InvalidGameResult raises EmptyResultReceived with no data, and any other code is only
		// logged as an error.
		if (operationResponse.ReturnCode == (short)ReturnCode.ResultOK)
		{
			iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling Save Game Results Response");

			object obj;
			DateTime timestamp;

			if (operationResponse.Parameters.TryGetValue( (byte)ParameterCode.RecordTimestamp, out obj ))
			{
				var timestampDTO = (DateTimeDTO)obj;
				timestamp = timestampDTO;
			}
			else
			{
				throw new InvalidOperationException("Could not get Timestamp from Save Game Results Response");
			}

			var args = new LabMatch3EndedEventArgs(timestamp);

			// Experience, Money and GameResults must arrive boxed as short, because unboxing a
			// value of another type throws InvalidCastException; each is optional and left
			// unassigned when absent.
			if (operationResponse.Parameters.TryGetValue((byte)ParameterCode.Experience, out obj))
			{
				args.Experience = (short)obj;
			}

			if (operationResponse.Parameters.TryGetValue((byte)ParameterCode.Money, out obj))
			{
				var money = ((short)obj);
				// The received short becomes the second Money argument, while the first is fixed
				// at 0.
				args.Money = new Money( 0, money );
			}

			if (operationResponse.Parameters.TryGetValue((byte)ParameterCode.GameResults, out obj))
			{
				args.GameResults = (short)obj;
			}

			if (operationResponse.Parameters.TryGetValue((byte)ParameterCode.MainInventoryActionDTO, out obj))
			{
				var inventoryActionDTO = (InventoryUpdateActionDTO)obj;
				args.Item = TypesConverter.InventoryActionToItem(inventoryActionDTO);
			}

			OnGameResultsSaved(args);
		}
		else if (operationResponse.ReturnCode == (short) ReturnCode.InvalidGameResult)
		{
			OnEmptyResultReceived(EventArgs.Empty);
		}
		else
		{
			Debug.LogError("Was unable to save player points. Return code: " + operationResponse.ReturnCode);
		}
	}

	private void HandleGetTopPlayersResponse(OperationResponse operationResponse)
	{
		// The return code is not checked here; only the presence of the statistics parameter
		// decides whether TopPlayersReceived fires.
		iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling Get Top Players Response");

		object obj;

		if (operationResponse.Parameters.TryGetValue( (byte)ParameterCode.LabGameStatistics, out obj ))
		{
			var statistics = (LabGameStatisticsDTO)obj;

			// A null DayTopPlayers or MonthTopPlayers yields an empty list, so the event always
			// carries two non-null lists; the level is derived from each pet's experience, and the
			// other fields are copied in the server's order.
			var dayItems = new List<FriendScoreItem>();
			if (statistics.DayTopPlayers != null)
			{
				foreach (LabGameRatingDTO labGameRatingDTO in statistics.DayTopPlayers)
				{
					var dayItem = new FriendScoreItem
					              	{
					              		PetLevel = Pet.GetLevelByExperience(labGameRatingDTO.Pet.Experience),
										PetName = labGameRatingDTO.Pet.Nickname,
										PetScore = labGameRatingDTO.Points,
										PetId = labGameRatingDTO.Pet.Id,
										PetPosition = labGameRatingDTO.Position
					              	};

					dayItems.Add(dayItem);
				}
			}

			var monthItems = new List<FriendScoreItem>();
			if (statistics.MonthTopPlayers != null)
			{
				foreach (LabGameRatingDTO labGameRatingDTO in statistics.MonthTopPlayers)
				{
					var monthItem = new FriendScoreItem
					{
						PetLevel = Pet.GetLevelByExperience(labGameRatingDTO.Pet.Experience),
						PetName = labGameRatingDTO.Pet.Nickname,
						PetScore = labGameRatingDTO.Points,
						PetId = labGameRatingDTO.Pet.Id,
						PetPosition = labGameRatingDTO.Position
					};

					monthItems.Add(monthItem);
				}
			}

			OnTopPlayersReceived(new TopPlayersReceivedEventArgs(dayItems, monthItems));
		}
	}

	#endregion

	/// <summary>
	/// Public, unlike the other raisers, so code outside the class can raise CraftingItem as well.
	/// </summary>
	public void OnCraftingItem( CraftItemReceivedEventArgs args )
	{
		if (CraftingItem != null)
		{
			CraftingItem(this, args);
		}
	}
	private void OnGameResultsSaved(LabMatch3EndedEventArgs args)
	{
		if (GameResultsSaved != null)
		{
			GameResultsSaved(this, args);
		}
	}

	private void OnEmptyResultReceived(EventArgs args)
	{
		if (EmptyResultReceived != null)
		{
			EmptyResultReceived(this, args);
		}
	}

	private void OnTopPlayersReceived(TopPlayersReceivedEventArgs args)
	{
		if (TopPlayersReceived != null)
		{
			TopPlayersReceived(this, args);
		}
	}


	#region ActionStrategy Members

	public void TryCraftItem( List<String> sourceIds, String resultId )
	{
		// The log reads sourceIds[0] and [1], so fewer than two ids throws
		// ArgumentOutOfRangeException before anything is sent; extra ids are sent but not logged.
		iPetLogger.Log( iPetLogger.LogTypes.Strategy, "Sending items {0} and {1} to crafting {2}", sourceIds[0], sourceIds[1], resultId );

		var recipeDTO = new CraftingRecipeDTO { 
			SourceItemIds = sourceIds,
			ResultItemId = resultId
		};

		server.SendCustomOperation((byte)OperationCode.CraftCommonItem, 
			                       (byte)ParameterCode.ItemDTO, 
			                       recipeDTO);
	}

	#endregion

	public void GetTopPlayers()
	{
		iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Sending Get top players request");

		// The reply is consumed by HandleGetTopPlayersResponse when a response with this code
		// arrives.
		server.SendCustomOperation((byte)OperationCode.GetTopPlayers);
	}

	/// <summary>
	/// Always returns true once the request has been passed on; the outcome comes later through
	/// GameResultsSaved, EmptyResultReceived or an error log.
	/// </summary>
	public bool TrySendMatch3Result(int points)
	{
		iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Sending {0} match3 minigame points", points);

		// Points are cast to short, so values outside -32768..32767 do not reach the server
		// unchanged.
		server.SendCustomOperation((byte)OperationCode.SaveGameResults, (byte)ParameterCode.GameResults, (short) points);

		return true;
	}
}
