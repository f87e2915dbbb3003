/*
 * Pairs a result item id with its source item ids, which start as an empty list.
 */
using System.Collections.Generic;

public class Recipe
{
    public Recipe()
    {
        SourceItemIds = new List<string>();
    }

    public string ResultItemId { get; set; }
    public List<string> SourceItemIds { get; set; }
}
