/*
 * Sends a logged-in player's location changes, enemy searches and purchase-list requests as custom
 * operations, and turns the matching replies and server notifications into static events. Each
 * Enter method sends a bare operation code, except park entry. HandleOperationResponse first lets
 * the base strategy see the reply, then dispatches it by operation code and marks the replies it
 * handles. HandleEvent dispatches award, medal and exit notifications the same way. Because the
 * events are static, every instance shares one set of subscribers, and they stay attached until
 * removed. A handler that reads a required parameter by indexer throws when that parameter is
 * absent, and then raises no event.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using ExitGames.Client.Photon;

using renbeMex.iPet.Common.DataCodes;
using renbeMex.iPet.Common.DataContracts;
using renbeMex.iPet.Common.EventCodes;
using renbeMex.iPet.Common.OperationCodes;
using renbeMex.iPet.Common.OperationReturnCodes;

using StateChangeOperations = renbeMex.iPet.Common.OperationCodes.CommonGameOperations.StateChangeOperations;
using PurchaseOperations = renbeMex.iPet.Common.OperationCodes.CommonGameOperations.PurchaseOperations;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Strategy of the synchronized state: moves the player between locations, finds enemies,
    /// asks for purchases and turns the server notifications into static events.
    /// </summary>
    public class CommonAuthorisedStrategy : AuthorisedStrategy
    {
        /// <summary>
        /// Raised when the server confirms a location change.
        /// </summary>
        public static event EventHandler ClientStateChanged;
        /// <summary>
        /// Raised on the exit game notification, with EventArgs.Empty as its only data.
        /// </summary>
        public static event EventHandler ExitGame;
        public static event EventHandler PurchaseSucceded;
        /// <summary>
        /// Raised with the enemy page built from a FindEnemy reply whose return code is Ok; the
        /// page may be empty.
        /// </summary>
        public static event EventHandler<EnemyReceivedEventArgs> EnemyReceived;
        /// <summary>
        /// The award and medal events are raised only after every required parameter has been read
        /// and converted.
        /// </summary>
        public static event EventHandler<LabAwardReceivedEventArgs> AwardLabGamePlayer;
        public static event EventHandler<BattleAwardReceivedEventArgs> AwardBattleFighter;
        public static event EventHandler<MedalEarnedEventArgs> MedalEarned;

        public CommonAuthorisedStrategy(PhotonServer server) : base(server) { }

        public void EnterToMap()
        {
            SendCustomOperation((byte)StateChangeOperations.EnterToMap);
        }

        public void EnterToArenaLobby()
        {
            SendCustomOperation((byte)StateChangeOperations.EnterToArenaLobby);
        }

        public void EnterToHouse()
        {
            SendCustomOperation((byte)StateChangeOperations.EnterToHouse);
        }

        /// <summary>
        /// Park entry is the only location change here that carries data: longitude and latitude
        /// packed into one GeoLocationDTO, keyed by its contract code.
        /// </summary>
        public void EnterToPark(decimal lon, decimal lat)
        {
            SendCustomOperation((byte)StateChangeOperations.EnterToPark, (byte)DataContractsCodes.GeoLocationDTO,
                new GeoLocationDTO { Longitude = lon, Latitude = lat });
        }

        public void EnterToLab()
        {
            SendCustomOperation((byte)StateChangeOperations.EnterToLab);
        }

        public void EnterToShop()
        {
            SendCustomOperation((byte)StateChangeOperations.EnterToShop);
        }

        public void EnterToTower()
        {
            SendCustomOperation((byte)StateChangeOperations.EnterToTower);
        }

        public void EnterToTraining()
        {
            SendCustomOperation((byte)StateChangeOperations.EnterToTrainingCamp);
        }

        public void EnterToBank()
        {
            SendCustomOperation((byte)StateChangeOperations.EnterToBank);
        }

        /// <summary>
        /// The enemies arrive through EnemyReceived.
        /// </summary>
        public void FindEnemy(int pageIndex, int pageSize)
        {
            // Page index and size are sent unchanged. No range check is made here, so a negative
            // or zero value reaches the server as it is.
            SendCustomOperation((byte)ArenaLobbyOperations.FindEnemy, new Dictionary<byte, object>
            {
                { (byte)CommonDataCodes.PageIndex, pageIndex },
                { (byte)CommonDataCodes.PageSize, pageSize }
            });
        }

        public void GetAvailablePurchases()
        {
            SendCustomOperation((byte)PurchaseOperations.GetAvailablePurchases);
        }

        /// <summary>
        /// Ends the session by disconnecting; the peer then connects again for the next login.
        /// </summary>
        public void Logout()
        {
            server.Disconnect();
        }

        public override void HandleOperationResponse(OperationHandlingData operationHandlingData)
        {
            // The base strategy sees every reply before this switch, including the ones handled
            // below.
            base.HandleOperationResponse(operationHandlingData);

            OperationResponse operationResponse = operationHandlingData.OperationResponse;
            // Codes not listed here fall through the switch and leave IsHandled as it was.
            switch (operationResponse.OperationCode)
            {
                // All nine location changes share one handler, because their replies are read the
                // same way.
                case (byte)StateChangeOperations.EnterToMap:
                case (byte)StateChangeOperations.EnterToArenaLobby:
                case (byte)StateChangeOperations.EnterToHouse:
                case (byte)StateChangeOperations.EnterToPark:
                case (byte)StateChangeOperations.EnterToLab:
                case (byte)StateChangeOperations.EnterToShop:
                case (byte)StateChangeOperations.EnterToTower:
                case (byte)StateChangeOperations.EnterToTrainingCamp:
                case (byte)StateChangeOperations.EnterToBank:
                    HandleStateChangeResponse(operationResponse);
                    operationHandlingData.IsHandled = true;
                    break;
                case (byte)ArenaLobbyOperations.FindEnemy:
                    HandleFindEnemyResponse(operationResponse);
                    operationHandlingData.IsHandled = true;
                    break;
                case (byte)PurchaseOperations.GetAvailablePurchases:
                    // Nothing here shows the server's list; the bank lists the store's products.
                    iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling GetAvailablePurchases response");
                    operationHandlingData.IsHandled = true;
                    break;
            }
        }

        public override void HandleEvent(EventHandlingData eventHandlingData)
        {
            EventData eventData = eventHandlingData.EventData;
            // Only these four codes are marked handled; any other event code leaves IsHandled
            // unchanged.
            switch (eventData.Code)
            {
                case (byte)NotificationEvents.AwardLabGamePlayer:
                    HandleAwardLabGamePlayerEvent(eventData);
                    eventHandlingData.IsHandled = true;
                    break;
                case (byte)NotificationEvents.AwardBattleFighter:
                    HandleAwardBattleFighterEvent(eventData);
                    eventHandlingData.IsHandled = true;
                    break;
                case (byte)NotificationEvents.MedalsEarned:
                    HandleMedalsEarnedEvent(eventData);
                    eventHandlingData.IsHandled = true;
                    break;
                case (byte)CommonGameEvents.ExitGame:
                    iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling Exit Game Event");
                    // The null check skips the call when nobody has subscribed, because invoking a
                    // null delegate would throw NullReferenceException.
                    if (ExitGame != null)
                    {
                        ExitGame(this, EventArgs.Empty);
                    }
                    eventHandlingData.IsHandled = true;
                    break;
            }
        }

        private void HandleStateChangeResponse(OperationResponse operationResponse)
        {
            iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling state change response");
            // Success here is the ClientStateChanged code, not Ok. A reply carrying Ok is logged
            // as unknown and raises no event.
            if (operationResponse.ReturnCode == (short)GenericReturnCodes.ClientStateChanged)
            {
                if (ClientStateChanged != null)
                {
                    ClientStateChanged(this, EventArgs.Empty);
                }
            }
            else
            {
                iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Unknow operation return code received for the state change response. Return code: {0}. Dubug Message: {1}", operationResponse.ReturnCode, operationResponse.DebugMessage);
            }
        }

        /// <summary>
        /// A reply without a pet list gives an empty list.
        /// </summary>
        private void HandleFindEnemyResponse(OperationResponse operationResponse)
        {
            iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling FindEnemy response");
            // Any code other than Ok is only logged. EnemyReceived is not raised, so a caller
            // waiting for that event gets nothing.
            if (operationResponse.ReturnCode != (short)GenericReturnCodes.Ok)
            {
                iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Unknow operation return code received for the FindEnemy response. Return code: {0}. Dubug Message: {1}", operationResponse.ReturnCode, operationResponse.DebugMessage);
                return;
            }

            var enemies = new List<ArenaLobbyUserInfo>();
            object temp;
            if (operationResponse.Parameters.TryGetValue((byte)CommonDataCodes.PetList, out temp))
            {
                // The foreach casts each element to PetDTO. An element of another type throws
                // InvalidCastException partway through, and the event is then not raised.
                foreach (PetDTO petDto in (IEnumerable)temp)
                {
                    // The level is worked out from the raw experience by Pet.GetLevelByExperience;
                    // genome, nickname and user id are passed on as sent.
                    enemies.Add(new ArenaLobbyUserInfo(petDto.Genome, Pet.GetLevelByExperience(petDto.Experience), petDto.Nickname, petDto.UserId));
                }
            }
            if (EnemyReceived != null)
            {
                EnemyReceived(this, new EnemyReceivedEventArgs(enemies));
            }
        }

        /// <summary>
        /// The award item is optional; a missing flag, date, points or timestamp throws.
        /// </summary>
        private void HandleAwardLabGamePlayerEvent(EventData eventData)
        {
            iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling Award Lab Game Player Event");
            // Each value is unboxed with an exact-type cast, so the points must arrive as a boxed
            // short and then widen to int; a boxed int under that key would throw
            // InvalidCastException. Each DateTimeDTO is converted to the DateTime property type on
            // assignment.
            var args = new LabAwardReceivedEventArgs
            {
                Item = GetAwardItem(eventData),
                IsDailyAward = (bool)eventData.Parameters[(byte)AwardDataCodes.IsDailyAward],
                AwardDate = (DateTimeDTO)eventData.Parameters[(byte)AwardDataCodes.AwardDate],
                Points = (short)eventData.Parameters[(byte)LabDataCodes.GameResults],
                ServerTimestamp = (DateTimeDTO)eventData.Parameters[(byte)ParameterCode.RecordTimestamp]
            };
            if (AwardLabGamePlayer != null)
            {
                AwardLabGamePlayer(this, args);
            }
        }

        private void HandleAwardBattleFighterEvent(EventData eventData)
        {
            iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling Award Battle Fighter Event");
            // Read the same way as the lab award, except that ELO must arrive as a boxed int.
            var args = new BattleAwardReceivedEventArgs
            {
                Item = GetAwardItem(eventData),
                IsDailyAward = (bool)eventData.Parameters[(byte)AwardDataCodes.IsDailyAward],
                AwardDate = (DateTimeDTO)eventData.Parameters[(byte)AwardDataCodes.AwardDate],
                ELO = (int)eventData.Parameters[(byte)PetDataCodes.ELO],
                ServerTimestamp = (DateTimeDTO)eventData.Parameters[(byte)ParameterCode.RecordTimestamp]
            };
            if (AwardBattleFighter != null)
            {
                AwardBattleFighter(this, args);
            }
        }

        /// <summary>
        /// Medal ids, both balances and the timestamp are all required.
        /// </summary>
        private void HandleMedalsEarnedEvent(EventData eventData)
        {
            iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling Medals Earned Event");
            var medals = new List<Medal>();
            // The medal ids must come as an enumerable of strings. Each id becomes one Medal
            // through MedalsFactory, so the list keeps the order and count sent, duplicates
            // included.
            foreach (string medalId in (IEnumerable)eventData.Parameters[(byte)CommonDataCodes.MedalId])
            {
                medals.Add(MedalsFactory.GetMedalItemByID(medalId));
            }
            // Money takes the real amount first and the virtual amount second; both must be boxed
            // ints.
            var args = new MedalEarnedEventArgs
            {
                Medals = medals,
                Balance = new Money((int)eventData.Parameters[(byte)PetDataCodes.RealMoney], (int)eventData.Parameters[(byte)PetDataCodes.VirtualMoney]),
                ServerTimestamp = (DateTimeDTO)eventData.Parameters[(byte)ParameterCode.RecordTimestamp]
            };
            if (MedalEarned != null)
            {
                MedalEarned(this, args);
            }
        }

        private static Item GetAwardItem(EventData eventData)
        {
            object temp;
            // The item comes from a single inventory update action. Without that key the award has
            // no item, and the args carry null.
            if (eventData.Parameters.TryGetValue((byte)CommonDataCodes.InventoryUpdateActions, out temp))
            {
                return TypesConverter.InventoryActionToItem((InventoryUpdateActionDTO)temp);
            }
            return null;
        }
    }
}
