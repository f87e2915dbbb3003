/*
 * Adds inventory (rigging), medals and recipes panels to a screen. A panel is shown by placing it
 * at z = -25 and hidden by translating it far along world z. Opening the inventory snapshots the
 * pet's bag and rigging slots. Closing takes a second snapshot, compares the two, and sends the
 * resulting move and delete actions to the server, all through shared static state in
 * InventoryUtility. The static RiggingShow and RiggingClose events announce opening and closing.
 */
using System;
using renbeMex.iPet.Client.Networking;
using UnityEngine;

public class UIRiggingViewController : UIRecipesController
{
    public RiggingView riggingView;
    public MedalsController medals;

    public static event EventHandler RiggingShow;
    public static event EventHandler RiggingClose;

    protected virtual void ShowInventory()
    {
        // Without a pet, no old-state snapshot is taken, but the view still refreshes and shows.
        if (Game.MyPet != null)
        {
            Game.MyPet.RecalculateEffects();
            // Previous snapshots are cleared before the old state is recorded, so the later
            // comparison covers only this session.
            InventoryUtility.ClearRigStates();
            InventoryUtility.SaveRigOldState(Game.MyPet.Bag.ItemsInSlots, Game.MyPet.Rigging.ItemsInSlots);
        }
        riggingView.RefreshView();
        riggingView.transform.position = new Vector3(0, 0, -25);

        OnRiggingShow(new EventArgs());
        // The main panel moves out after the rigging view is placed in front.
        MoveOutPanel();
        GoogleAnalyticsHelper.Instance.LogPage("Location.Rig");

        SoundPlayer.PlaySound("ButtonClick");
    }

    protected virtual void CloseInventory()
    {
        // Order matters here: the new state must be saved before CompareRigInventoryStates, which
        // fills the MoveActions, MoveFromActions and DeleteActions sent in the next call.
        InventoryUtility.SaveRigNewState(Game.MyPet.Bag.ItemsInSlots, Game.MyPet.Rigging.ItemsInSlots);
        InventoryUtility.CompareRigInventoryStates();
        PhotonServer.Instance.GetStrategy<PetUpdateStrategy>().UpdateRigInventory(
            InventoryUtility.MoveActions, InventoryUtility.MoveFromActions, InventoryUtility.DeleteActions);
        riggingView.transform.Translate(0, 0, 100000, Space.World);

        if (Game.MyPet.PetView != null)
        {
            // The pet is undressed and redressed with the Idle001 animation so its view shows the
            // changed equipment.
            Game.MyPet.PetView.UndressAll();
            Game.MyPet.PetView.DressAll("Idle001");
        }

        OnRiggingClose(new EventArgs());
        MoveInPanel();
        SoundPlayer.PlaySound("ButtonClick");
    }

    public virtual void ShowMedals()
    {
        // Medals move to the front while the rigging view is pushed 100000 units away.
        medals.transform.position = new Vector3(0, 0, -25);
        riggingView.transform.Translate(0, 0, 100000, Space.World);
        
        SoundPlayer.PlaySound("ButtonClick");
    }

    public virtual void HideMedals()
    {
        medals.transform.Translate(0, 0, -1000000, Space.World);
        riggingView.transform.position = new Vector3(0, 0, -25);
        
        SoundPlayer.PlaySound("ButtonClick");
    }

    public virtual void ShowRecipes()
    {
        // The recipes panel takes the rigging view's place, and RecipesShow is raised afterwards.
        craftRecipesController.transform.position = new Vector3(0, 0, -25);
        riggingView.transform.Translate(0, 0, 100000, Space.World);
        OnRecipesShow(new EventArgs());

        SoundPlayer.PlaySound("ButtonClick");
    }

    public virtual void HideRecipes()
    {
        // Hiding reverses ShowRecipes: the recipes panel is moved away, the rigging view returns
        // to z = -25, and RecipesClose is raised.
        craftRecipesController.transform.Translate(0, 0, -1000000, Space.World);
        riggingView.transform.position = new Vector3(0, 0, -25);
        OnRecipesClose(new EventArgs());

        SoundPlayer.PlaySound("ButtonClick");
    }

    protected virtual void OnRiggingShow(EventArgs args)
    {
        if (RiggingShow != null)
        {
            RiggingShow(this, args);
        }
    }

    protected virtual void OnRiggingClose(EventArgs args)
    {
        if (RiggingClose != null)
        {
            RiggingClose(this, args);
        }
    }
}
