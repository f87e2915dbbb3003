/*
 * Each button handler starts an in-app purchase for a fixed product identifier. One handler asks
 * the server for the purchases that are available.
 */
using renbeMex.iPet.Client.Networking;
using renbeMex.iPet.Common;

public class UIBankController : UIRiggingViewController 
{
	public void BuyItem1() 
	{
		InAppUtility.PurchaseProduct("com.dranera.onecrystal");
	}
	
	public void BuyItem2() 
	{
		InAppUtility.PurchaseProduct("com.dranera.tencrystals");
	}
	
	public void BuyItem3() 
	{
		InAppUtility.PurchaseProduct("com.dranera.twentycrystals");		
	}

    public void GetAvailablePurchases()
    {
        // Unlike the arena and battle code, the strategy is used here without a null check.
        var commonStrategy = BaseGenericSingleton<PhotonServer>.Instance.GetStrategy<CommonAuthorisedStrategy>();
        commonStrategy.GetAvailablePurchases();
    }

    public void TryPurchased()
    {
        InAppUtility.PurchaseProduct("android.test.purchased");
    }

    public void TryCanceled()
    {
        InAppUtility.PurchaseProduct("android.test.canceled");
    }

    public void TryRefunded()
    {
        InAppUtility.PurchaseProduct("android.test.refunded");
    }
}
