/*
 * Shop panel that lists in-app products and reports successful purchases. It listens for the
 * product list and purchase-success events only while enabled. On start in play mode it requests
 * the list, and each reply rebuilds the scroll list with one row per product. A purchase success
 * shows the OK screen with a message; Close hides the panel.
 */
using UnityEngine;

public class PurchasePanel : PackedSprite
{
    public UIScrollList scrollList;
    public GameObject listItemPrefab;
    public GameObject okScreen;
    public SpriteText messageLabel;

    protected override void OnEnable()
    {
        base.OnEnable();
        InAppUtility.ProductListReceived += CommonAuthorisedStrategy_PurchasesReceived;
        renbeMex.iPet.Client.Networking.CommonAuthorisedStrategy.PurchaseSucceded += CommonAuthorisedStrategy_PurchaseSucceded;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        InAppUtility.ProductListReceived -= CommonAuthorisedStrategy_PurchasesReceived;
        renbeMex.iPet.Client.Networking.CommonAuthorisedStrategy.PurchaseSucceded -= CommonAuthorisedStrategy_PurchaseSucceded;
    }

    public override void Start()
    {
        base.Start();

        // The request is only sent while the game is running, not when the sprite starts in the
        // editor.
        if (Application.isPlaying)
        {
            InAppUtility.GetAvailablePurchases();
        }
    }

    private void CommonAuthorisedStrategy_PurchaseSucceded(object sender, System.EventArgs e)
    {
        messageLabel.Text = "Покупка прошла успешно";
        okScreen.SetActiveRecursively(true);
    }

    /// <summary>
    /// Each reply replaces the whole list, so repeated replies do not duplicate rows.
    /// </summary>
    private void CommonAuthorisedStrategy_PurchasesReceived(object sender, PurchasesReceivedEventArgs e)
    {
        // Clear item list
        scrollList.ClearList(true);

        // Create items for list
        foreach (var purchase in e.Purchases)
        {
            GameObject itemPrefab = Instantiate(listItemPrefab) as GameObject;
            PurchaseItem purchaseItem = itemPrefab.GetComponent<PurchaseItem>();
            purchaseItem.buyLabel.Text = purchase.Title;
            // The price is shown with a "$" suffix, so a Price of 0.99 becomes "0.99$".
            purchaseItem.buyButton.Text = purchase.Price + "$";
            purchaseItem.itemId = purchase.ProductId;
            scrollList.AddItem(itemPrefab);
        }

        scrollList.ScrollListTo(0);
        scrollList.PositionItems();
    }

    public void Close()
    {
        gameObject.SetActiveRecursively(false);
        SoundPlayer.PlaySound("ButtonClick");
    }

    public void CloseOkScreen()
    {
        okScreen.SetActiveRecursively(false);
        SoundPlayer.PlaySound("ButtonClick");
    }
}
