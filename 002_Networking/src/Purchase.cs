using System;
using renbeMex.iPet.Common.DataContracts;

/// <summary>
/// Store product description as passed in; setters stay public so fields can be changed after
/// construction.
/// </summary>
public class Purchase
{

    /// <summary>
    /// Init new Purchase with all parameters
    /// </summary>
    /// <param name="productId">Product unique ID in the store</param>
    /// <param name="title">Product title</param>
    /// <param name="desrciption">Product description</param>
    /// <param name="price">Product price</param>
    /// <param name="type">Product type</param>
    public Purchase(string productId, string title, string desrciption, float price, ProductType type)
    {
        
        // Values are stored as given; nothing here checks ids, title or price.
        this.ProductId = productId;
        this.Title = title;
        this.Description = desrciption;
        this.Price = price;
        this.Type = type;
    }

    /// <summary>
    /// Product ID
    /// </summary>
    public string ProductId { get; set; }
    /// <summary>
    /// Product's description
    /// </summary>
    public string Description { get; set; }
    /// <summary>
    /// Product's title
    /// </summary>
    public string Title { get; set; }
    /// <summary>
    /// Product's price
    /// </summary>
    public float Price { get; set; }
    /// <summary>
    /// Product's type (represented as enum)
    /// </summary>
    public ProductType Type { get; set; }
}
