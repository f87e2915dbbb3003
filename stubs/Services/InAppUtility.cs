// Stand-in for the store billing plug-in: lists a few products and answers every purchase unpaid.
using System;
using System.Collections.Generic;
using renbeMex.iPet.Common.DataContracts;
using UnityEngine;

public static class InAppUtility
{
    public static event EventHandler<PurchasesReceivedEventArgs> ProductListReceived;

    public static void GetAvailablePurchases()
    {
        var purchases = new List<Purchase>
        {
            new Purchase("com.dranera.onecrystal", "1 кристалл", string.Empty, 0.99f, ProductType.RealMoney),
            new Purchase("com.dranera.tencrystals", "10 кристаллов", string.Empty, 8.99f, ProductType.RealMoney),
            new Purchase("com.dranera.twentycrystals", "20 кристаллов", string.Empty, 15.99f, ProductType.RealMoney)
        };
        if (ProductListReceived != null)
        {
            ProductListReceived(null, new PurchasesReceivedEventArgs(purchases));
        }
    }

    public static void PurchaseProduct(string productId)
    {
        Debug.Log("[billing] unpaid: " + productId);
    }
}
