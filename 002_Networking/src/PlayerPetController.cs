/*
 * Shows the player's own pet: on Start it builds Game.MyPet through PetLoader at a named child
 * pivot or the origin, optionally strips its collider, then scales it and sets its layer. The view
 * lives in a static field that both the static PlayRandomAnimation and the timer handler use.
 */
using UnityEngine;
using System.Collections;

public class PlayerPetController : MonoBehaviour {
	public bool playRandomAnimations = false;
	private static PetView playerPetView;
	public float petScale = 200f;
	public string layer = "UI";
	public bool hasCollider = true;

	void Start () {
		CreatePlayerPetInstance(Game.MyPet);
	}

	// The subscription depends on the flag at OnEnable. If the flag changes before OnDisable, the
	// unsubscribe does not match the subscribe.
	private void OnEnable()
	{
		if(playRandomAnimations)
			Timer.BigTick += Timer_BigTick;	
	}

	private void OnDisable()
	{
		if(playRandomAnimations)
			Timer.BigTick -= Timer_BigTick;
	}

	private void Timer_BigTick (object sender, System.EventArgs e)
	{
		if(playerPetView == null) 
			return;
		
		// Random.value lies in [0, 1], so about four of every five big ticks queue an idle
		// animation.
		if(Random.value > 0.2f)
			playerPetView.PlayRandomAnimation(AnimationPlayMode.Queue, AnimationType.Idle);
	}

	public PetView CreatePlayerPetInstance(PlayerPet pet)
    {
		Transform defaultPetPosition = transform.FindChild("DefaultPetPosition");
		
		if(defaultPetPosition != null)
			playerPetView = CreatePlayerPetInstance(pet, defaultPetPosition);
		else
			playerPetView = CreatePlayerPetInstance(pet, Vector3.zero, Quaternion.identity);
		
		// The collider is kept unless hasCollider is false, and the step is skipped when the view
		// has no collider.
		if(!hasCollider && playerPetView.collider != null)
			Destroy(playerPetView.collider);
		
		playerPetView.transform.localScale = new Vector3(petScale, petScale, petScale);
		playerPetView.transform.SetLayerRecursively(layer);
		
		return playerPetView;
	}

	public PetView CreatePlayerPetInstance(PlayerPet pet, Transform position)
	{
		return CreatePlayerPetInstance(pet, position.position, position.rotation);
	}
	
	public PetView CreatePlayerPetInstance(PlayerPet pet, Vector3 position, Quaternion rotation)
    {
		return PetLoader.InstantiatePlayerPetView(pet, position, rotation);
	}

	
	public void OnEZDragDrop(EZDragDropParams param)
	{
	}
	
	public static void PlayRandomAnimation(AnimationPlayMode playMode, AnimationType type)
	{
		if(playerPetView != null)
			playerPetView.PlayRandomAnimation(playMode, type);
	}
}
