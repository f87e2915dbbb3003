/*
 * Base for screens that show crafting recipes. Start caches the scene's CraftRecipesController for
 * subclasses. The static RecipesShow and RecipesClose events are raised through the protected On
 * methods.
 */
using System;
using UnityEngine;

public class UIRecipesController : UIBaseController
{
    protected CraftRecipesController craftRecipesController;

    protected override void Start()
    {
        base.Start();
        // Looked up once in Start; the field is null if the scene has none.
        craftRecipesController = (CraftRecipesController) FindObjectOfType(typeof(CraftRecipesController));
    }

    public static event EventHandler RecipesShow;
    public static event EventHandler RecipesClose;

    protected virtual void OnRecipesShow(EventArgs args)
    {
        // The null check skips raising the event when it has no subscribers.
        if (RecipesShow != null)
        {
            RecipesShow(this, args);
        }
    }

    protected virtual void OnRecipesClose(EventArgs args)
    {
        if (RecipesClose != null)
        {
            RecipesClose(this, args);
        }
    }
}
