/*
 * Returns fresh copies of configured items by id. The item catalogue is loaded lazily into a
 * static field on the first lookup and kept after that. Each lookup clones the stored entry, so a
 * caller can change its copy without touching the catalogue. GetItemByID searches the rig, chest,
 * recipe and elixir tables in that order, GetChestItemByID skips the rig table, and an id found in
 * none of them yields null.
 */
using UnityEngine;

public class ItemsFactory
{
    private static ItemsConfig itemsConfig;

    public static Item GetItemByID(string id)
    {
        AssertUtils.NotEmpty(id, "id");
        TryLoadConfig();

        if (itemsConfig.RigItems.ContainsKey(id))
        {
            // If an id appears in more than one table, the first table in this order wins.
            return itemsConfig.RigItems[id].Clone() as RigItem;
        }

        if (itemsConfig.ChestItems.ContainsKey(id))
        {
            return itemsConfig.ChestItems[id].Clone() as ChestItem;
        }

        if (itemsConfig.RecipeItems.ContainsKey(id))
        {
            return itemsConfig.RecipeItems[id].Clone() as RecipeItem;
        }

        if (itemsConfig.ElixirItems.ContainsKey(id))
        {
            return itemsConfig.ElixirItems[id].Clone() as ElixirItem;
        }

        return null;
    }

    public static RigItem GetRigItemByID(string id)
    {
        AssertUtils.NotEmpty(id, "id");
        TryLoadConfig();

        if (itemsConfig.RigItems.ContainsKey(id))
        {
            return itemsConfig.RigItems[id].Clone() as RigItem;
        }

        return null;
    }

    public static ChestItem GetChestItemByID(string id)
    {
        AssertUtils.NotEmpty(id, "id");
        TryLoadConfig();

        if (itemsConfig.ChestItems.ContainsKey(id))
        {
            return itemsConfig.ChestItems[id].Clone() as ChestItem;
        }

        if (itemsConfig.RecipeItems.ContainsKey(id))
        {
            return itemsConfig.RecipeItems[id].Clone() as RecipeItem;
        }

        if (itemsConfig.ElixirItems.ContainsKey(id))
        {
            return itemsConfig.ElixirItems[id].Clone() as ElixirItem;
        }

        return null;
    }
    
    private static void TryLoadConfig()
    {
        if (itemsConfig == null)
        {
            itemsConfig = ConfigReader.LoadItems();
            // A failed load is only logged and itemsConfig stays null, so the next lookup tries to
            // load again.
            if (itemsConfig == null)
            {
                Debug.LogError("items config not loaded");
            }
        }
    }
}
