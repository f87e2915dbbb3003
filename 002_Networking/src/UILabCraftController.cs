using System;

/// <summary>
/// Управления меню крафтинга.
/// </summary>
public class UILabCraftController : UIRecipesController
{
    #region Public members
    /// <summary>
    /// Gets or sets the lab crafting controller.
    /// </summary>
    public LabCraftingController labCraftingController;
    #endregion

    #region Public methods

    /// <summary>
    /// Вернутся в лабу.
    /// </summary>
    public void ReturnToLab()
    {
        // Items on the crafting table are returned to the inventory before leaving, so they are
        // not left on the table.
        labCraftingController.ReturnAllItemFromTableToInventory();
        LocationManager.ChangeLocation(LocationNames.Lab, false);
        SoundPlayer.PlaySound("ButtonClick");
    }

    /// <summary>
    /// Показываем окно с рецептами.
    /// </summary>
    public virtual void ShowRecipes()
    {
        // z -25 puts the recipes window in front; HideRecipes moves it 1000000 units back along z.
        craftRecipesController.transform.position = new UnityEngine.Vector3(0, 0, -25);
        MoveOutPanel();
        OnRecipesShow(new EventArgs());
        SoundPlayer.PlaySound("ButtonClick");
    }

    /// <summary>
    /// Прячем окно с рецептами.
    /// </summary>
    public virtual void HideRecipes()
    {
        craftRecipesController.transform.Translate(0, 0, -1000000);
        // Restores the panel position saved by MoveOutPanel in ShowRecipes; calling this without a
        // prior ShowRecipes uses a stale position.
        MoveInPanel();
        OnRecipesClose(new EventArgs());
        SoundPlayer.PlaySound("ButtonClick");
    }
    #endregion
}
