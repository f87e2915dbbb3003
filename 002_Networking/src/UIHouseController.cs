/*
 * Runs the house screen. Start fills the shared inventory view from the pet's chest. Showing the
 * panel hides the background renderer and enables the room camera, and hiding it does the reverse.
 */
using UnityEngine;

public class UIHouseController : UIRiggingViewController
{
	public Camera roomCamera;
	
	protected override void Start()
	{
	    base.Start();
		InventoryView.Instance.Initialize(Game.MyPet.Chest, new ChestItemStrategy());
	}
	
	protected override void MoveInPanel()
	{
		base.MoveInPanel();
		if (backgroundController != null)
		{
			backgroundController.renderer.enabled = false;
			roomCamera.enabled = true;
		}
	}
	
	protected override void MoveOutPanel()
	{
		base.MoveOutPanel();
		if (backgroundController != null)
		{
			backgroundController.gameObject.renderer.enabled = true;
			roomCamera.enabled = false;
		}
	}
}
