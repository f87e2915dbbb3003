/*
 * Builds the opponent shown in a battle: on Start it takes the enemy pet from the current
 * BattleLocation and creates either a mob or a full pet view through PetLoader, at a named child
 * pivot if one exists, else at the world origin. Pet views go into a static field, so the static
 * PlayRandomAnimation drives the most recently created enemy view of any instance.
 */
using UnityEngine;

public class EnemyPetController : MonoBehaviour {
	private BattleLocation location;
	private static PetView enemyPetView;
	public float petScale = 200f;
	public string layer = "UI";
	public bool hasCollider = true;
	
	void Start () {
		if(Game.CurrentLocation != null)
			location = Game.CurrentLocation as BattleLocation;
		
		CreateEnemyPetInstance(location.BattleInfo.EnemyPet);
	}

	public void CreateEnemyPetInstance(EnemyPet pet)
    {
		Transform defaultPetPosition = transform.FindChild("DefaultPetPosition");
		Transform defaultMobPosition = transform.FindChild("DefaultMobPosition");
		
		// Mobs skip the scaling and layer steps and leave the stored enemyPetView as it was.
		if(pet.Genom.Gender == (int)Gender.Mob){ //virtual
			if(defaultMobPosition != null)
				CreateMobInstance(pet.Genom, defaultMobPosition);
			else
				CreateMobInstance(pet.Genom, Vector3.zero, Quaternion.identity);
		}else{
			if(defaultPetPosition != null)
				enemyPetView = CreateEnemyPetInstance(pet, defaultPetPosition);
			else
				enemyPetView = CreateEnemyPetInstance(pet, Vector3.zero, Quaternion.identity);
			
			// The default petScale of 200 gives a local scale of (200, 200, 200).
			enemyPetView.transform.localScale = new Vector3(petScale, petScale, petScale);
			enemyPetView.transform.SetLayerRecursively(LayerMask.NameToLayer(layer));
		}
	}

	public GameObject CreateMobInstance(Genom genom, Vector3 position, Quaternion rotation)
    {
		GameObject mob = PetLoader.InstantiateMob(genom);
		mob.transform.position = position;
		mob.transform.rotation = rotation;
		return mob;
	}

	public GameObject CreateMobInstance(Genom genom, Transform pivot)
	{
		return CreateMobInstance(genom, pivot.position, pivot.rotation);
	}
	
	public PetView CreateEnemyPetInstance(EnemyPet pet, Vector3 position, Quaternion rotation)
    {
		return PetLoader.InstantiateEnemyPetView(pet, position, rotation);
	}

	public PetView CreateEnemyPetInstance(EnemyPet pet, Transform pivot)
    {
		return CreateEnemyPetInstance(pet, pivot.position, pivot.rotation);
	}
	
	public static void PlayRandomAnimation(AnimationPlayMode playMode, AnimationType type)
	{
		if(enemyPetView != null)
			enemyPetView.PlayRandomAnimation(playMode, type);
	}
}
