/*
 * Turns the battle part of a Photon client session into method calls and static C# events. The
 * public action methods pack their arguments into byte-keyed parameter dictionaries and pass them
 * to SendCustomOperation. Server replies come back through HandleOperationResponse and pushed
 * server events through HandleEvent. Both switch on the code, hand the payload to a private
 * handler, and mark the data as handled. Each handler pulls typed values out of the Parameters
 * dictionary, converts DTOs through TypesConverter or a factory, and raises one event through a
 * matching On... helper. The events are static, so subscribers hear every BattleStrategy instance,
 * and the sender argument tells them apart.
 */
using System;
using renbeMex.iPet.Client.Networking;
using UnityEngine;
using ExitGames.Client.Photon;
using renbeMex.iPet.Common;
using renbeMex.iPet.Common.DataContracts;
using int32 = System.Int32;
using System.Collections.Generic;

/// <summary>
/// Battle Strategy.
/// </summary>
public class BattleStrategy : AuthorisedStrategy
{
    //---------------- Events ------------------//
    public static event EventHandler NotYourTurn;
    /// <summary>
    /// Like every event here this is static: a handler attached once receives raises from all
    /// instances and stays attached until it is removed explicitly.
    /// </summary>
    public static event EventHandler<PlayerWinBattleEventArgs> EnemyPetOfflineInBattle;
    public static event EventHandler BattleRejected;
    public static event EventHandler<BattleOperationEventArgs> TurnTimeout;
    public static event EventHandler<BattleConfirmedEventArgs> BattleConfirmed;
    public static event EventHandler<BattleSkillUsedEventArgs> BattleSkillUsed;
    public static event EventHandler<BattleItemUsedEventArgs> BattleItemUsed;
    public static event EventHandler EnemyPetInBattle;
    public static event EventHandler EnemyPetNotAvailable;
    public static event EventHandler BattleRequestSent;
    public static event EventHandler SkillNotAvaliableNow;
    public static event EventHandler SkillManaRequired;
    public static event EventHandler CantSwapBattleObjects;
    public static event EventHandler InvalidBattleObjectsCount;
    public static event EventHandler ElixirNotFound;
    public static event EventHandler ElixirNotAvaliableNow;
    public static event EventHandler<PlayerWinBattleEventArgs> PlayerWinBattle;
    public static event EventHandler<GridGeneratedEventArgs> BattleGridGenerated;
    public static event EventHandler<EnemyDataReceivedArgs> BattleRequestReceived;
    public static event EventHandler<BattleObjectsCollectedEventArgs> BattleObjectsCollected;
    public static event EventHandler<TextMessageEventArgs> TextMessageReceived;
    public static event EventHandler<TopFightersReceivedEventArgs> TopFightersReceived;
    
    /// <summary>
    /// Keeps no battle state of its own; everything it reports is rebuilt from each incoming
    /// response or event and handed straight to subscribers.
    /// </summary>
    public BattleStrategy(PhotonServer photonServer)
        : base(photonServer)
    {
    }

    //-------------- Override Methods -------------//

    #region Operation Responses

    /// <summary>
    /// Handles the operation response.
    /// </summary>
    /// <param name="operationHandlingData">The operation handling data.</param>
    public override void HandleOperationResponse(OperationHandlingData operationHandlingData)
    {
        // The base class sees the response first. The switch below then sets IsHandled only for
        // the five battle operation codes it recognises.
        base.HandleOperationResponse(operationHandlingData);

        // Responses to AcceptBattle, FightWithMob and SendBattleMessage have no case, so no
        // response handler here runs for those operations.
        switch (operationHandlingData.OperationResponse.OperationCode)
        {
            case CustomOperationCodes.BattleInvite:
                HandleBattleInviteResponse(operationHandlingData.OperationResponse);
                operationHandlingData.IsHandled = true;
                break;
            case CustomOperationCodes.UseBattleSkill:
                HandleUseBattleSkillResponse(operationHandlingData.OperationResponse);
                operationHandlingData.IsHandled = true;
                break;
            case CustomOperationCodes.UseElixir:
                HandleUseElixirResponse(operationHandlingData.OperationResponse);
                operationHandlingData.IsHandled = true;
                break;
            case CustomOperationCodes.CollectBattleObjects:
                HandleCollectBattleObjectsResponse(operationHandlingData.OperationResponse);
                operationHandlingData.IsHandled = true;
                break;
            case CustomOperationCodes.GetTopFighters:
                HandleGetTopFightersResponse(operationHandlingData.OperationResponse);
                operationHandlingData.IsHandled = true;
                break;
                
            // Unmatched codes leave IsHandled exactly as the base call or the caller left it.
            default:
                break;
        }
    }

    /// <summary>
    /// Handles the event.
    /// </summary>
    /// <param name="eventHandlingData">The event handling data.</param>
    public override void HandleEvent(EventHandlingData eventHandlingData)
    {
        // Unlike HandleOperationResponse, no base handler is called first. IsHandled becomes true
        // only for the eleven battle event codes listed, and any other code leaves it unchanged.
        switch (eventHandlingData.EventData.Code)
        {
            case CustomEventCodes.DecideStartBattle:
                HandleDecideStartBattleEvent(eventHandlingData.EventData);
                eventHandlingData.IsHandled = true;
                break;
            case CustomEventCodes.StartBattleRejected:
                HandleStartBattleRejectedEvent(eventHandlingData.EventData);
                eventHandlingData.IsHandled = true;
                break;
            case CustomEventCodes.StartBattleConfirmed:
                HandleStartBattleConfirmedEvent(eventHandlingData.EventData);
                eventHandlingData.IsHandled = true;
                break;
            case CustomEventCodes.BattleTurnTimeout:
                HandleBattleTurnTimeoutEvent(eventHandlingData.EventData);
                eventHandlingData.IsHandled = true;
                break;
            case CustomEventCodes.BattleObjectsCollected:
                HandleBattleObjectsCollectedEvent(eventHandlingData.EventData);
                eventHandlingData.IsHandled = true;
                break;
            case CustomEventCodes.BattleSkillUsed:
                HandleBattleSkillUsedEvent(eventHandlingData.EventData);
                eventHandlingData.IsHandled = true;
                break;
            case CustomEventCodes.BattleItemUsed:
                HandleBattleItemUsedEvent(eventHandlingData.EventData);
                eventHandlingData.IsHandled = true;
                break;
            case CustomEventCodes.PlayerWinBattle:
                HandlePlayerWinBattleEvent(eventHandlingData.EventData);
                eventHandlingData.IsHandled = true;
                break;
            case CustomEventCodes.EnemyPetOfflineInBattle:
                HandleEnemyPetOfflineEvent(eventHandlingData.EventData);
                eventHandlingData.IsHandled = true;
                break;
            case CustomEventCodes.BattleGridGenerated:
                HandleBattleGridGeneratedEvent(eventHandlingData.EventData);
                eventHandlingData.IsHandled = true;
                break;
            case CustomEventCodes.SendBattleMessage:
                HandleBattleMessageEvent(eventHandlingData.EventData);
                eventHandlingData.IsHandled = true;
                break;
            default:
                break;
        }
    }

    #endregion

    //-------------- Artificial Methods -------------//
    public void CollectBattleObjects(Point first, Point second)
    {
        // Grid coordinates travel as bytes, so each x and y is narrowed by an explicit cast before
        // the swap DTO is built.
        BattleObjectsSwapDTO swapData = new BattleObjectsSwapDTO { X1 = (byte)first.x, Y1 = (byte)first.y,
                                                                X2 = (byte)second.x, Y2 = (byte)second.y };

        Dictionary<byte, object> parameters = new Dictionary<byte, object> {
            { ParameterCodes.SwapData, swapData }};

        // The outcome arrives in two ways: failures come back in
        // HandleCollectBattleObjectsResponse, and the resulting board change comes through the
        // BattleObjectsCollected event.
        SendCustomOperation(CustomOperationCodes.CollectBattleObjects, parameters);
    }

    public void UseBattleSkill(ActiveSkill skill, ContextData context)
    {
        // Only the skill's Id is sent, not the whole skill object. The context is flattened into a
        // DTO first because the parameter dictionary carries serialisable data.
        ContextDataDTO contextDto = TypesConverter.CreateSkillContextDTO(context);
        
        Dictionary<byte, object> parameters = new Dictionary<byte, object> {
            { ParameterCodes.SkillId, skill.Id }, { ParameterCodes.ContextData, contextDto}};

        SendCustomOperation(CustomOperationCodes.UseBattleSkill, parameters);
    }

    public void UseElixir(ElixirItem elixir)
    {
        // Uses the single-key overload of SendCustomOperation; only the elixir's Id goes to the
        // server, and the answer is handled by HandleUseElixirResponse.
        SendCustomOperation(CustomOperationCodes.UseElixir, ParameterCodes.ItemId, elixir.Id);
    }

    public void InviteToBattle(string userId)
    {
        // The target is sent under the EnemyPetId code. The invite's reply is read in
        // HandleBattleInviteResponse, and the opponent's answer later comes back as a
        // StartBattleConfirmed or StartBattleRejected event.
        Dictionary<byte, object> parameters = new Dictionary<byte, object> {
            { ParameterCodes.EnemyPetId, userId }};

        SendCustomOperation(CustomOperationCodes.BattleInvite, parameters);
    }

    public void AcceptBattle()
    {
        // Accepting and declining share the AcceptBattle operation; the boolean under IsBattleConfirmed
        // tells them apart, true here.
        Dictionary<byte, object> parameters = new Dictionary<byte, object> {
            { ParameterCodes.IsBattleConfirmed, true }};

        SendCustomOperation(CustomOperationCodes.AcceptBattle, parameters);
    }

    public void DeclineBattle()
    {
        // Sends the same AcceptBattle operation as AcceptBattle, with false under
        // IsBattleConfirmed, through the single-key overload.
        SendCustomOperation(CustomOperationCodes.AcceptBattle, ParameterCodes.IsBattleConfirmed, false);
    }

    public void FightWithMob(int towerLevel)
    {
        // The tower level is sent as a byte under the TowerLevel code; the unchecked cast wraps
        // levels above 255 (256 becomes 0).
        Dictionary<byte, object> parameters = new Dictionary<byte, object> {
            { ParameterCodes.TowerLevel, (byte) towerLevel }};

        SendCustomOperation(CustomOperationCodes.FightWithMob, parameters);
    }

    public void SendMessage(string message)
    {
        // The text goes out as a plain string under BattleMessageData, the same code
        // HandleBattleMessageEvent reads when a message arrives.
        SendCustomOperation(CustomOperationCodes.SendBattleMessage, ParameterCodes.BattleMessageData, message);
    }
    
    public void GetTopFighters()
    {
        // No parameters are sent; the lists come back in HandleGetTopFightersResponse under the
        // Rating parameter.
        SendCustomOperation(CustomOperationCodes.GetTopFighters);
    }

    //------------- Responses ---------------//

    private void HandleBattleInviteResponse(OperationResponse operationResponse)
    {
        // This line is logged for every invite response, whatever its return code, before the code
        // is examined.
        iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Battle invite sent, waiting for confrimation");

        // Each of the three known return codes raises its own event; the two refusal codes also
        // show a message box first (see the matching On... helpers).
        switch (operationResponse.ReturnCode)
        {
            // Inviting sent successfully
            case ErrorCodes.OK:
                OnBattleRequestSent(new EventArgs());
                break;
            // Enemy pet in battle right now
            case ErrorCodes.EnemyPetInBattle:
                OnEnemyPetInBattle(new EventArgs());
                break;
            // Enemy pet not avaliable
            case ErrorCodes.EnemyPetNotAvaliable:
                OnEnemyPetNotAvailable(new EventArgs());
                break;
            // Any other return code is only logged as a warning, so callers waiting on one of the
            // three invite events get nothing.
            default:
                iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Unknown Return code recieved for InviteToBattle Operation Responce");
                break;
        }
    }

    private void HandleGetTopFightersResponse(OperationResponse operationResponse)
    {
        iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling Get Top Fighters Response");
        object statisticsDTOObj;
        // If the Rating parameter is missing, the method ends quietly with no warning and no
        // TopFightersReceived event.
        if (operationResponse.Parameters.TryGetValue(ParameterCodes.Rating, out statisticsDTOObj))
        {
            BattleStatisticsDTO statisticsDTO = (BattleStatisticsDTO)statisticsDTOObj;
            List<FriendScoreItem> dayTopFighters = new List<FriendScoreItem>();
            // A null list from the server becomes an empty list, so subscribers always receive two
            // non-null lists.
            if (statisticsDTO.DayTopFighters != null)
            {
                foreach (var dayTopFighter in statisticsDTO.DayTopFighters)
                {
                   // The level is computed on the client from raw experience through
                   // Pet.GetLevelByExperience, and the fighter's ELO value becomes the displayed
                   // score.
                   dayTopFighters.Add(new FriendScoreItem { PetLevel = Pet.GetLevelByExperience(dayTopFighter.Pet.Experience),
                       PetName = dayTopFighter.Pet.Nickname, PetScore = dayTopFighter.ELO,
                       PetPosition = dayTopFighter.Position, PetId = dayTopFighter.Pet.Id });
                }
            }

            List<FriendScoreItem> topFighters = new List<FriendScoreItem>();
            if (statisticsDTO.TopFighters != null)
            {
                foreach (var topFighter in statisticsDTO.TopFighters)
                {
                    topFighters.Add(new FriendScoreItem { PetLevel = Pet.GetLevelByExperience(topFighter.Pet.Experience),
                        PetName = topFighter.Pet.Nickname, PetScore = topFighter.ELO,
                        PetPosition = topFighter.Position, PetId = topFighter.Pet.Id });
                }
            }

            // Both lists are passed in the order the server sent them; nothing is sorted or
            // re-numbered here.
            OnTopFightersReceived(new TopFightersReceivedEventArgs(dayTopFighters, topFighters));
        }
    }

    private void HandleUseBattleSkillResponse(OperationResponse operationResponse)
    {
        iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handle Use Battle Skill Response");
        // A successful return code falls to the default branch and raises nothing here; the
        // skill's effect is reported separately by the BattleSkillUsed server event.
        switch (operationResponse.ReturnCode)
        {
            case ErrorCodes.SkillManaRequired:
                iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Skill Mana Required");
                OnSkillManaRequired();
                break;
            case ErrorCodes.SkillNotAvaliableNow:
                iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Skill Not Avaliable Now");
                OnSkillNotAvaliableNow();
                break;
            // This code is only logged; no event exists for it, so the UI is not told.
            case ErrorCodes.SkillNotFound:
                iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Skill Not Learned");
                break;
            // The same NotYourTurn event is raised by the skill, elixir and swap responses, so
            // subscribers cannot tell which action was refused.
            case ErrorCodes.NotYourTurn:
                iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Not Your turn");
                OnNotYourTurn(EventArgs.Empty);
                break;
            default:
                break;
        }
    }

    private void HandleUseElixirResponse(OperationResponse operationResponse)
    {
        iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handle Use Elixir Response");
        // As with skills, success raises nothing here; the consumed elixir is reported through the
        // BattleItemUsed event.
        switch (operationResponse.ReturnCode)
        {
            case ErrorCodes.ItemNotFound:
                iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Elixir is not found");
                OnElixirNotFound();
                break;
            case ErrorCodes.ItemNotAvaliableNow:
                iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Elixir is not avaliable now");
                OnElixirNotAvaliableNow();
                break;
            case ErrorCodes.NotYourTurn:
                iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Not Your turn");
                OnNotYourTurn(EventArgs.Empty);
                break;
            default:
                break;
        }
    }

    private void HandleCollectBattleObjectsResponse(OperationResponse operationResponse)
    {
        iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling Collect Battle Objects Response");

        // Only the two refusal codes are acted on; any other code, success included, raises
        // nothing from this handler.
        switch (operationResponse.ReturnCode)
        {
            case ErrorCodes.CantSwapBattleObjects:
                iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Cant Swap Battle Objects");
                OnCantSwapBattleObjects(new EventArgs());
                break;
            case ErrorCodes.NotYourTurn:
                iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Not Your turn");
                OnNotYourTurn(EventArgs.Empty);
                break;
            default:
                break;
        }
    }


    //------------------ Events ------------------//

    private void HandleBattleGridGeneratedEvent(EventData eventData)
    {
        iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling Battle Grid Generated Event");
        object gridDtoObj;
        if (eventData.Parameters.TryGetValue(ParameterCodes.BattleGrid, out gridDtoObj))
        {
            // The server sends a flat array of object kinds. CreateMatch3Grid reshapes it into a
            // jagged grid with width and height fixed at 6, the same size used when a battle is
            // confirmed.
            BattleObjectKind[] gridDto = (BattleObjectKind[])gridDtoObj;
            Match3Item[][] grid = TypesConverter.CreateMatch3Grid(gridDto, 6, 6);
            
            OnBattleGridGenerated(new GridGeneratedEventArgs(grid));
        }
    }

    private void HandleEnemyPetOfflineEvent(EventData eventData)
    {
        iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling Enemy Pet Offline Event");
        // Shares CreateWinBattleArgs with HandlePlayerWinBattleEvent, so an opponent going offline
        // yields the same payload shape as a normal win.
        PlayerWinBattleEventArgs args = CreateWinBattleArgs(eventData);

        OnEnemyPetOfflineInBattle(args);
    }

    private void HandlePlayerWinBattleEvent(EventData eventData)
    {
        iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling Player Win Battle Event");
        PlayerWinBattleEventArgs args = CreateWinBattleArgs(eventData);
        
        OnPlayerWinBattle(args);
    }

    private PlayerWinBattleEventArgs CreateWinBattleArgs(EventData eventData)
    {
        object idObj;
        string enemyPetId;
        // The pet id is the one required field. Without it an InvalidOperationException is thrown,
        // which escapes HandleEvent and raises neither win event.
        if (eventData.Parameters.TryGetValue(ParameterCodes.PetId, out idObj))
        {
            enemyPetId = (string)idObj;
        }
        else
        {
            throw new InvalidOperationException("Could not get Pet Id from End Battle event data.");
        }
        
       object timestampObj;
       DateTime timestamp;
       // The timestamp is optional, and DateTime.MinValue stands for "not sent" so a subscriber
       // can test for it.
       if (eventData.Parameters.TryGetValue(ParameterCodes.OperationTimestamp, out timestampObj))
       {
           // Two steps: the boxed object is cast to DateTimeDTO, then the conversion operator on
           // DateTimeDTO produces the DateTime.
           timestamp = (DateTime)(DateTimeDTO)timestampObj;
       }
       else
       {
           timestamp = DateTime.MinValue;
       }

        PlayerWinBattleEventArgs args = new PlayerWinBattleEventArgs(enemyPetId, timestamp);

        object experienceObj;
        // Experience is optional. Unboxing needs the value to be boxed exactly as a short; any
        // other numeric type throws InvalidCastException.
        if (eventData.Parameters.TryGetValue(ParameterCodes.Experience, out experienceObj))
        {
            args.Experience = (short)experienceObj;
        }

        object moneyObj;
        if (eventData.Parameters.TryGetValue(ParameterCodes.MoneyAmount, out moneyObj))
        {
            // The received short becomes the second constructor argument of Money, and the first
            // is fixed at 0. The same exact-type unboxing rule applies as for experience.
            Money money = new Money(0, (short)moneyObj);
            args.Money = money;
        }

        object inventoryUpdActObj;
        // An optional inventory action is turned into an item through TypesConverter; when it is
        // absent, args.Item keeps whatever default PlayerWinBattleEventArgs sets.
        if (eventData.Parameters.TryGetValue(ParameterCodes.InventoryUpdateAction, out inventoryUpdActObj))
        {
            InventoryUpdateActionDTO inventoryUpdActDto = (InventoryUpdateActionDTO)inventoryUpdActObj;
            args.Item = TypesConverter.InventoryActionToItem(inventoryUpdActDto);
        }
        return args;
    }

    private void HandleDecideStartBattleEvent(EventData eventData)
    {
        iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling Battle Request Received Event");

        object enemyDto;
        // A missing EnemyPet parameter is reported through Unity's Debug.LogError, not iPetLogger,
        // and no BattleRequestReceived event is raised.
        if (eventData.Parameters.TryGetValue(ParameterCodes.EnemyPet, out enemyDto))
        {
            PetDTO petDto = (PetDTO)enemyDto;
            iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Battle request received from {0}, waiting for confrimation", petDto.Nickname);
            OnBattleRequestReceived(new EnemyDataReceivedArgs(TypesConverter.PetDtoToEnemyPet(petDto)));
        }
        else
        {
            Debug.LogError("Could not get pet dto from data received");
        }
    }

    private void HandleBattleSkillUsedEvent(EventData eventData)
    {
        iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling Battle Skill Used Event");

        object isClientTurnObj;
        object playerIdObj;
        object useBattleSkillObj;

        // All three parameters are required and are checked with short-circuit &&. If any is
        // missing the event is dropped silently, with no warning logged.
        if (eventData.Parameters.TryGetValue(ParameterCodes.IsClientTurn, out isClientTurnObj) &&
            eventData.Parameters.TryGetValue(ParameterCodes.PetId, out playerIdObj) &&
            eventData.Parameters.TryGetValue(ParameterCodes.SkillUsageData, out useBattleSkillObj))
        {
            UseBattleSkillDTO useBattleSkill = (UseBattleSkillDTO)useBattleSkillObj;
            // The skill is rebuilt from the Id and level in the DTO. The cast throws
            // InvalidCastException if the factory returns something that is not an ActiveSkill.
            ActiveSkill skill = (ActiveSkill)SkillFactory.CreateSkill(useBattleSkill.Skill.Id, useBattleSkill.Skill.Level);
            BattleSkillUsedEventArgs args = new BattleSkillUsedEventArgs((bool)isClientTurnObj,
                                            (string)playerIdObj, skill );
            // UseBattleSkillDTO is passed where BattleStatsDTO is expected, so it carries the same
            // client and enemy stats that InitBattleOperationArgs copies.
            InitBattleOperationArgs(args, useBattleSkill);
            // The skill context is converted back from its DTO after the stats are copied; it is
            // the reverse of the conversion done in UseBattleSkill.
            args.ContextData = TypesConverter.CreateSkillcontext(useBattleSkill.ContextData);

            OnBattleSkillUsed(args);
        }
    }
    
    private void HandleBattleItemUsedEvent(EventData eventData)
    {
        iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling Battle Item Used Event");

        object isClientTurnObj;
        object playerIdObj;
        object usedItemObj;

        if (eventData.Parameters.TryGetValue(ParameterCodes.IsClientTurn, out isClientTurnObj) &&
            eventData.Parameters.TryGetValue(ParameterCodes.PetId, out playerIdObj) &&
            eventData.Parameters.TryGetValue(ParameterCodes.ItemUsageData, out usedItemObj))
        {
            UseBattleItemDTO usedItemData = (UseBattleItemDTO)usedItemObj;
            // Only the item Id is sent; the item comes from the local ItemsFactory and must be an
            // ElixirItem, or the cast throws.
            ElixirItem consumedElixir = (ElixirItem)ItemsFactory.GetChestItemByID(usedItemData.ItemId);
            BattleItemUsedEventArgs args = new BattleItemUsedEventArgs((bool)isClientTurnObj,
                        (string)playerIdObj, consumedElixir);
            InitBattleOperationArgs(args, usedItemData);
            object timestampObj;
            // Of all the battle events, only this one sets ServerTimestamp on its args; if the
            // parameter is absent the property keeps its default.
            if (eventData.Parameters.TryGetValue(ParameterCodes.OperationTimestamp, out timestampObj))
            {
                args.ServerTimestamp = (DateTime)(DateTimeDTO)timestampObj;
            }
            OnBattleItemUsed(args);
        }
    }
    
    private void HandleStartBattleConfirmedEvent(EventData eventData)
    {
        iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling Battle Request Confirmed Event");

        object isClientTurnObj;
        object statsObj;
        // Both the turn flag and the full battle state are required; if either is missing an error
        // is logged and BattleConfirmed is not raised.
        if (eventData.Parameters.TryGetValue(ParameterCodes.IsClientTurn, out isClientTurnObj) &&
            eventData.Parameters.TryGetValue(ParameterCodes.BattleState, out  statsObj))
        {
            BattleStateDTO stats = (BattleStateDTO)statsObj;
            
            // BattleInfo takes its own mana dictionaries, so they are built here by hand rather
            // than with InitBattleOperationArgs. Each stone count is cast to int per colour.
            Dictionary<BattleManaTypes, int> clientMana = new Dictionary<BattleManaTypes, int>();
            Dictionary<BattleManaTypes, int> enemyMana = new Dictionary<BattleManaTypes, int>();
            clientMana[BattleManaTypes.Red] = (int) stats.ClientStats.RedStones;
            clientMana[BattleManaTypes.Green] = (int) stats.ClientStats.GreenStones;
            clientMana[BattleManaTypes.Blue] = (int) stats.ClientStats.BlueStones;
            enemyMana[BattleManaTypes.Red] = (int) stats.EnemyStats.RedStones;
            enemyMana[BattleManaTypes.Green] = (int) stats.EnemyStats.GreenStones;
            enemyMana[BattleManaTypes.Blue] = (int) stats.EnemyStats.BlueStones;

            // The starting board is rebuilt with the same fixed 6 by 6 size as in
            // HandleBattleGridGeneratedEvent, and the opponent comes from the state's EnemyPet.
            BattleInfo battleInfo = new BattleInfo {
                ClientMana = clientMana,
                ClientHealth = stats.ClientStats.HitPoints,
                EnemyMana = enemyMana,
                EnemyHealth = stats.EnemyStats.HitPoints,
                EnemyPet = TypesConverter.PetDtoToEnemyPet(stats.EnemyPet),
                ItemsMartix = TypesConverter.CreateMatch3Grid(stats.Match3Grid, 6, 6)
            };

            bool isClientTurn = (bool)isClientTurnObj;

            BattleConfirmedEventArgs args = new BattleConfirmedEventArgs(battleInfo, isClientTurn);
            OnBattleConfirmed(args);
        }
        else
        {
            Debug.LogError("Could not get parameters from StartBattleConfirmedEvent");
        }
    }

    private void HandleStartBattleRejectedEvent(EventData eventData)
    {
        iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling Battle Request Rejected Event");
        // The rejection event's parameters are not read; subscribers only learn that the invite
        // was refused.
        OnBattleRejected(new EventArgs());
    }


    
    
    
    private void HandleBattleObjectsCollectedEvent(EventData eventData)
    {
        iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling Battle Objects Collected Event");

        object isClientTurnObj;
        // The nested checks log a separate warning naming whichever parameter is missing first; in
        // either case no event is raised.
        if (eventData.Parameters.TryGetValue(ParameterCodes.IsClientTurn, out isClientTurnObj))
        {
            object collectObj;
            if (eventData.Parameters.TryGetValue(ParameterCodes.BattleObjectsCollectedData, out collectObj))
            {
                CollectBattleObjectsDTO collectResult = (CollectBattleObjectsDTO)collectObj;

                // The server echoes the swapped cells, and its byte coordinates become Points
                // again in the same first-then-second order that CollectBattleObjects sent.
                BattleObjectsCollectedEventArgs args =
                    new BattleObjectsCollectedEventArgs((bool)isClientTurnObj,
                        new Point(collectResult.BattleObjectsSwap.X1, collectResult.BattleObjectsSwap.Y1),
                        new Point(collectResult.BattleObjectsSwap.X2, collectResult.BattleObjectsSwap.Y2));
                // CollectBattleObjectsDTO is passed as a BattleStatsDTO, so the stats after the
                // swap are copied onto the args.
                InitBattleOperationArgs(args, collectResult);
                
                OnBattleObjectsCollected(args);
            }
            else
            {
                iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Can't get \"BattleObjectsCountDTO\"");
            }
        }
        else
        {
            iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Can't get \"IsClientTurn\" value");
        }
    }

    private void HandleBattleTurnTimeoutEvent(EventData eventData)
    {
        iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling Battle Turn Timeout Event");

        object isClientTurnObj;
        if (eventData.Parameters.TryGetValue(ParameterCodes.IsClientTurn, out isClientTurnObj))
        {
            object dtoObj;
            // On a timeout the stats arrive directly as a BattleStatsDTO under FighterStats, with
            // no wrapping usage DTO.
            if (eventData.Parameters.TryGetValue(ParameterCodes.FighterStats, out dtoObj))
            {
                BattleStatsDTO dto = (BattleStatsDTO)dtoObj;

                BattleOperationEventArgs args = new BattleOperationEventArgs((bool)isClientTurnObj);
                InitBattleOperationArgs(args, dto);
                OnTurnTimeout(args);
            }
            else
            {
                iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Can't get \"FighterStatsDTO\"");
            }
        }
        else
        {
            iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Can't get \"IsClientTurn\" value");
        }
    }

    /// <summary>
    /// Shared by the swap, skill, item and timeout handlers. It copies hit points and the red,
    /// green and blue stone counts for both sides into collections the args object already holds.
    /// ClientMana and EnemyMana must therefore be non-null when the args are constructed.
    /// </summary>
    private void InitBattleOperationArgs(BattleOperationEventArgs args, BattleStatsDTO dto)
    {
        args.ClientHealth = dto.ClientStats.HitPoints;
        args.ClientMana[BattleManaTypes.Red] = (int) dto.ClientStats.RedStones;
        args.ClientMana[BattleManaTypes.Green] = (int) dto.ClientStats.GreenStones;
        args.ClientMana[BattleManaTypes.Blue] = (int) dto.ClientStats.BlueStones;
        args.EnemyHealth = dto.EnemyStats.HitPoints;
        args.EnemyMana[BattleManaTypes.Red] = (int) dto.EnemyStats.RedStones;
        args.EnemyMana[BattleManaTypes.Green] = (int) dto.EnemyStats.GreenStones;
        args.EnemyMana[BattleManaTypes.Blue] = (int) dto.EnemyStats.BlueStones;
    }
    
    private void HandleBattleMessageEvent(EventData eventData)
    {
        iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling Battle Message Event");
        object msgDataObj;
        if (eventData.Parameters.TryGetValue(ParameterCodes.BattleMessageData, out msgDataObj))
        {
            // The message is passed on exactly as received; an absent parameter raises nothing and
            // logs nothing.
            string msgData = (string) msgDataObj;
            OnTextMessageReceived(new TextMessageEventArgs(msgData));
        }
    }

    //---------------- Event handerls --------------//
    private void OnTextMessageReceived(TextMessageEventArgs args)
    {
        // Each On... helper follows this pattern: test the static event for subscribers, then
        // raise it with this instance as sender. With no subscribers the call does nothing.
        if (TextMessageReceived != null)
        {
            TextMessageReceived(this, args);
        }
    }

    private void OnCantSwapBattleObjects(EventArgs args)
    {
        if (CantSwapBattleObjects != null)
        {
            CantSwapBattleObjects(this, args);
        }
    }

    private void OnInvalidBattleObjectsCount(EventArgs args)
    {
        if (InvalidBattleObjectsCount != null)
        {
            InvalidBattleObjectsCount(this, args);
        }
    }

    private void OnNotYourTurn(EventArgs args)
    {
        if (NotYourTurn != null)
        {
            NotYourTurn(this, args);
        }
    }

    private void OnBattleGridGenerated(GridGeneratedEventArgs args)
    {
        if (BattleGridGenerated != null)
        {
            BattleGridGenerated(this, args);
        }
    }

    private void OnEnemyPetOfflineInBattle(PlayerWinBattleEventArgs args)
    {
        if (EnemyPetOfflineInBattle != null)
        {
            EnemyPetOfflineInBattle(this, args);
        }
    }

    private void OnPlayerWinBattle(PlayerWinBattleEventArgs args)
    {
        if (PlayerWinBattle != null)
        {
            PlayerWinBattle(this, args);
        }
    }

    private void OnBattleObjectsCollected(BattleObjectsCollectedEventArgs args)
    {
        if (BattleObjectsCollected != null)
        {
            BattleObjectsCollected(this, args);
        }
    }

    private void OnEnemyPetInBattle(EventArgs args)
    {
        // The fixed Russian-language notice is shown before the event is raised, even when nobody
        // subscribes. It is not a modal dialog the code waits on, since the next line runs
        // straight after Show.
        MessageBoxInfo msgBoxInfo = new MessageBoxInfo("Извините, пользователь уже в битве", false, null);
        MessageBox.Show(msgBoxInfo, false);
        if (EnemyPetInBattle != null)
        {
            EnemyPetInBattle(this, args);
        }
    }

    private void OnEnemyPetNotAvailable(EventArgs args)
    {
        MessageBoxInfo msgBoxInfo = new MessageBoxInfo("Извините, пользователь временно недоступен", false, null);
        MessageBox.Show(msgBoxInfo, false);
        if (EnemyPetNotAvailable != null)
        {
            // Subscribers receive EventArgs.Empty here rather than the args passed in; the helper
            // ignores its parameter.
            EnemyPetNotAvailable(this, EventArgs.Empty);
        }
    }

    private void OnBattleRejected(EventArgs args)
    {
        if (BattleRejected != null )
        {
            BattleRejected(this, args);
        }
    }

    private void OnSkillNotAvaliableNow()
    {
        if (SkillNotAvaliableNow != null)
        {
            SkillNotAvaliableNow(this, EventArgs.Empty);
        }
    }

    private void OnSkillManaRequired()
    {
        if (SkillManaRequired != null)
        {
            SkillManaRequired(this, EventArgs.Empty);
        }
    }

    private void OnElixirNotFound()
    {
        if (ElixirNotFound != null)
        {
            ElixirNotFound(this, EventArgs.Empty);
        }
    }

    private void OnElixirNotAvaliableNow()
    {
        if (ElixirNotAvaliableNow != null)
        {
            ElixirNotAvaliableNow(this, EventArgs.Empty);
        }
    }

    private void OnBattleConfirmed(BattleConfirmedEventArgs args)
    {
        if (BattleConfirmed != null)
        {
            BattleConfirmed(this, args);
        }
    }

    private void OnBattleRequestSent(EventArgs args)
    {
        if (BattleRequestSent != null)
        {
            BattleRequestSent(this, args);
        }
    }

    private void OnBattleRequestReceived(EnemyDataReceivedArgs args)
    {
        if (BattleRequestReceived != null)
        {
            BattleRequestReceived(this, args);
        }
    }

    private void OnTurnTimeout(BattleOperationEventArgs args)
    {
        if (TurnTimeout != null)
        {
            TurnTimeout(this, args);
        }
    }

    private void OnBattleSkillUsed(BattleSkillUsedEventArgs args)
    {
        if (BattleSkillUsed != null)
        {
            BattleSkillUsed(this, args);
        }
    }

    private void OnBattleItemUsed(BattleItemUsedEventArgs args)
    {
        if (BattleItemUsed != null)
        {
            BattleItemUsed(this, args);
        }
    }

    
    /// <summary>
    /// Raised only from HandleGetTopFightersResponse, and only when the Rating parameter is
    /// present.
    /// </summary>
    private void OnTopFightersReceived(TopFightersReceivedEventArgs args)
    {
        if (TopFightersReceived != null)
        {
            TopFightersReceived(this, args);
        }
    }
    
}
