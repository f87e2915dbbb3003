/*
 * Builds a scroll list with one entry per recipe the pet knows. Each entry shows the prefabs of
 * two source items and the result item, and selecting an entry shows the matching crafting rule's
 * description. Start loads the crafting config once into a static field shared by every instance,
 * then builds the list. The list is rebuilt whenever the pet raises RecipeAdded while this
 * component is enabled, and each rebuild selects the first entry again.
 */
using System;
using UnityEngine;

public class CraftRecipesController : MonoBehaviour
{
    public GameObject listItemPrefab;
    public UIScrollList recipeList;
    public SpriteText recipesDescription;
    public Transform iconPivot;
    public float moveToTime;

    private GameObject preview;
    private RecipeListItem selectedItem;
    private static CraftingConfig craftConfig;

    public void Start()
    {
        TryLoadCraftingConfig();
        CreateRecipes();
    }

    protected void OnEnable()
    {
        Game.MyPet.RecipeAdded += MyPet_RecipeAdded;    
    }

    protected void OnDisable()
    {
        Game.MyPet.RecipeAdded -= MyPet_RecipeAdded;
    }

    /// <summary>
    /// Turns off the previous highlight before highlighting the new entry. If no rule matches the
    /// recipe's source ids, the description keeps its previous text.
    /// </summary>
    public void SelectRecipeListItem(RecipeListItem listItem)
    {
        if (selectedItem != null)
        {
            selectedItem.Highlight(false);
        }

        selectedItem = listItem;
        selectedItem.Highlight(true);

        var rule = craftConfig.FindRule(listItem.recipe.SourceItemIds);

        if (rule != null)
        {
            recipesDescription.Text = rule.Description;
        }
    }

    public void CreateRecipes()
    {
        // Clears the old entries first so repeated rebuilds, such as one per RecipeAdded, do not
        // stack duplicate entries.
        recipeList.ClearList(true);

        for (int i = 0; i < Game.MyPet.Recipies.Count; i++)
        {
            var listItem = CreateListItem(Game.MyPet.Recipies[i]);
            recipeList.AddItem(listItem);

            // Only the first entry is auto-selected. With zero recipes nothing is selected and the
            // description is left as it was.
            if (i == 0)
            {
                SelectRecipeListItem(listItem);
            }
        }

        recipeList.ScrollListTo(0);
        recipeList.PositionItems();
    }

    private RecipeListItem CreateListItem(Recipe recipe)
    {
        var listItemGO = (GameObject) Instantiate(listItemPrefab, Vector3.zero, Quaternion.identity);
        var listItem = listItemGO.GetComponent<RecipeListItem>();

        listItem.controller = this;
        listItem.recipe = recipe;

        // Reads source ids at index 0 and 1, so each recipe needs at least two source ids. Prefabs
        // load from the Resources path "Items/" plus the id.
        var src1 = (GameObject) Instantiate(Resources.Load("Items/" + recipe.SourceItemIds[0]));
        var src2 = (GameObject) Instantiate(Resources.Load("Items/" + recipe.SourceItemIds[1]));
        var res = (GameObject) Instantiate(Resources.Load("Items/" + recipe.ResultItemId));

        src1.transform.parent = listItem.src1;
        src2.transform.parent = listItem.src2;
        res.transform.parent = listItem.res;

        src1.transform.localPosition = new Vector3(0, 0, -2);
        src2.transform.localPosition = new Vector3(0, 0, -2);
        res.transform.localPosition = new Vector3(0, 0, -2);

        return listItem;
    }

    /// <summary>
    /// Loads only while the static field is null, so the config is read once and reused. A null
    /// result throws InvalidOperationException, which stops Start before CreateRecipes runs.
    /// </summary>
    private static void TryLoadCraftingConfig()
    {
        if (craftConfig == null)
        {
            craftConfig = ConfigReader.LoadCraftingConfig();
            if (craftConfig == null)
            {
                throw new InvalidOperationException("Crafting config not loaded");
            }
        }
    }

    private void MyPet_RecipeAdded(object sender, EventArgs e)
    {
        CreateRecipes();
    }
}
