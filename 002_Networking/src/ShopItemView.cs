using UnityEngine;

/// <summary>
/// A shop slot: holds the item's icon under iconPivot, shows its price and a highlight when the
/// item is selected.
/// </summary>
public class ShopItemView : MonoBehaviour
{
    public Transform iconPivot;
    public SpriteText priceLabel;
    public GameObject highlight;

    public Item Item { get; set; }

    /// <summary>
    /// Shows the real price when the item has one, otherwise the virtual price.
    /// </summary>
    public void Setup()
    {
        priceLabel.Text = (Item.Cost.Real > 0 ? Item.Cost.Real : Item.Cost.Virtual).ToString();
    }

    public void Highlight(bool on)
    {
        highlight.SetActiveRecursively(on);
    }
}
