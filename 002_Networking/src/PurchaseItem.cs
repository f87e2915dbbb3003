/// <summary>
/// List row for one purchasable product; its buy button requests the purchase of itemId by
/// name-based callback, then plays a click sound.
/// </summary>
public class PurchaseItem : UIListItemContainer {
    public UIButton buyButton;
    public SpriteText buyLabel;
    public string itemId = string.Empty;

    protected override void Awake()
    {
        base.Awake();
        buyButton.scriptWithMethodToInvoke = this;
        buyButton.methodToInvoke = "BuyItem";
    }

    private void BuyItem()
    {
        InAppUtility.PurchaseProduct(itemId);
        SoundPlayer.PlaySound("ButtonClick");
    }
}
