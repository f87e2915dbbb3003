/*
 * Client side of the shop protocol: GetAvailableItems and BuyItem send custom operations, and
 * HandleOperationResponse routes the matching replies to handlers that check the return code,
 * unpack the parameters and raise static events. Because the events are static, every subscriber
 * hears replies from any ShopStrategy instance, with that instance as sender. Replies for other
 * operation codes are left unmarked so other handling can take them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using renbeMex.iPet.Client.DAL;
using renbeMex.iPet.Client.Logic;
using renbeMex.iPet.Client.Networking;
using renbeMex.iPet.Common.Serialization;
using renbeMex.iPet.Common.DataContracts;

public class ShopStrategy : AuthorisedStrategy
{
	public static event EventHandler<ShopItemsReceivedEventArgs> ShopItemsReceived;
	public static event EventHandler<ItemBoughtEventArgs> ItemBought;
	public static event EventHandler ImpossibleBuyItem;
#region Main
	public ShopStrategy(PhotonServer photonServer) : base(photonServer)
	{
	}

	public void GetAvailableItems()
	{
		iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Sending Get available items in shop request");
		
		// No parameters are sent; the reply is matched by operation code in
		// HandleOperationResponse.
		SendCustomOperation(OperationCodes.GetAvailableItems);
	}

	public void BuyItem(string itemId)
	{
		AssertUtils.NotNull(itemId, "itemId");
		
		iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Sending Buy item in shop request");
		
		// The item id is sent under the ItemID parameter; the reply arrives later through
		// HandleOperationResponse.
		SendCustomOperation(OperationCodes.BuyItem, ParametersCodes.ItemID, itemId);
	}

	public override void HandleOperationResponse(OperationHandlingData operationHandlingData)
	{
		// The base class handles the reply first; IsHandled is set only after a handler returns,
		// so a parse exception leaves it unset and propagates to the caller.
		base.HandleOperationResponse(operationHandlingData);
		
		switch (operationHandlingData.OperationResponse.OperationCode)
		{
		case OperationCodes.GetAvailableItems:
			HandleGetAvailableItemsResponse(operationHandlingData.OperationResponse);
			operationHandlingData.IsHandled = true;
			break;
			
		case OperationCodes.BuyItem:
			HandleBuyItemResponse(operationHandlingData.OperationResponse);
			operationHandlingData.IsHandled = true;
			break;
			
		}
	}
	

#endregion

#region Events

	protected virtual void OnShopItemsReceived(ShopItemsReceivedEventArgs e)
	{
        if (ShopItemsReceived != null)
        {
	        ShopItemsReceived(this, e);
        }
	}

    protected virtual void OnItemBought(ItemBoughtEventArgs e)
    {
        if (ItemBought != null)
        {
            ItemBought(this, e);
        }
    }

    protected virtual void OnImpossibleBuyItem(EventArgs e)
    {
        if (ImpossibleBuyItem != null)
        {
            ImpossibleBuyItem(this, e);
        }
    }


#endregion

#region Operation Responsing

    private void HandleGetAvailableItemsResponse(OperationResponse operationResponse)
    {
        iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling GetAvailableItems response");
        switch (operationResponse.ReturnCode)
        {
        case ReturnCodes.Ok:
            // Parsing throws InvalidOperationException when the item list is missing, and the
            // event is then not raised.
            var args = ParseGetAvailableItemsResponse(operationResponse);
            OnShopItemsReceived(args);
            break;

        // Any return code other than Ok is only logged as a warning; no event is raised.
        default:
            iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Unknow operation return code received for the GetAvailableItems response. Return code: {0}. Dubug Message: {1}", operationResponse.ReturnCode, operationResponse.DebugMessage);
            break;
        }
    }

    private void HandleBuyItemResponse(OperationResponse operationResponse)
    {
        iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling BuyItem response");
        switch (operationResponse.ReturnCode)
        {
        case ReturnCodes.Ok:
            var args = ParseBuyItemResponse(operationResponse);
            OnItemBought(args);
            break;

        // A refused purchase raises ImpossibleBuyItem with empty arguments instead of ItemBought.
        case ReturnCodes.ImpossibleBuyInShop:
            OnImpossibleBuyItem(new EventArgs());
            break;
        default:
            iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Unknow operation return code received for the BuyItem response. Return code: {0}. Dubug Message: {1}", operationResponse.ReturnCode, operationResponse.DebugMessage);
            break;
        }
    }

    private ShopItemsReceivedEventArgs ParseGetAvailableItemsResponse(OperationResponse operationResponse)
    {
        object availableItemIds;
        IList<string> itemIds = new List<string>();
        if (operationResponse.Parameters.TryGetValue(ParametersCodes.AvailableItemIDs, out availableItemIds))
        {
            var availableIds = (IEnumerable)availableItemIds;
            
            // The string loop variable casts each element, so a non-string entry throws
            // InvalidCastException; an empty collection gives an empty list.
            foreach (string itemId in availableIds)
            {
                itemIds.Add(itemId);
            }
            
            return new ShopItemsReceivedEventArgs(itemIds);
        }
        else
        {
            throw new InvalidOperationException("Can't get AvailableItemIds from GetAvailableItems response.");
        }
    }

    private ItemBoughtEventArgs ParseBuyItemResponse(OperationResponse operationResponse)
    {
        Item item;
        object temp;
        DateTime time;
        int virtualMoney;
        int realMoney;
        
        // All four parameters are required and read in this order; the first missing one throws
        // and no event is raised.
        if (operationResponse.Parameters.TryGetValue(ParametersCodes.TargetItem, out temp))
        {
            var inventoryUpdateActionDto = (InventoryUpdateActionDTO)temp;
            item = TypesConverter.InventoryActionToItem(inventoryUpdateActionDto);
        }
        else
        {
            throw new InvalidOperationException("Can't get InventoryUpdateActionDTO from BuyItem response.");
        }
        
        if (operationResponse.Parameters.TryGetValue(ParametersCodes.ServerTime, out temp))
        {
            time = (DateTime)((DateTimeDTO)temp);
        }
        else
        {
            throw new InvalidOperationException("Can't get DateTimeDTO from BuyItem response.");
        }
        
        if (operationResponse.Parameters.TryGetValue(ParametersCodes.VirtualMoney, out temp))
        {
            // Unboxing with (int) needs a boxed int exactly; a boxed long or short throws
            // InvalidCastException.
            virtualMoney = (int)temp;
        }
        else
        {
            throw new InvalidOperationException("Can't get VirtualMoney from BuyItem response.");
        }
        
        if (operationResponse.Parameters.TryGetValue(ParametersCodes.RealMoney, out temp))
        {
            realMoney = (int)temp;
        }
        else
        {
            throw new InvalidOperationException("Can't get RealMoney from BuyItem response.");
        }
        
        // Money takes the real amount first and the virtual amount second, the reverse of the
        // order they were read in.
        return new ItemBoughtEventArgs(item, new Money(realMoney, virtualMoney), time);
    }


#endregion

}
