/*
 * Turns pet data into scene objects: each public entry point prepares a Pet, PreviewPet or Genom
 * and passes it to one private assembler. Pets and blanc previews load a prefab from Resources by
 * a config-derived path, instantiate it at the origin, texture it and move it to the requested
 * pose. Full pets are then dressed, and mobs are loaded by body id alone.
 */
using UnityEngine;
 
/// <summary>
/// PetLoader instantiates pet views and mobs from the resources
/// described by the pet parts config.
/// </summary>
public class PetLoader 
{		
    public static PetView InstantiatePlayerPetView(PlayerPet pet, Vector3 position, Quaternion rotation)
    {
        AssemblePet(pet, position, rotation);
        // AssemblePet stored the new view on the pet, so the view returned here is the one just
        // built.
        return pet.PetView;
    }

    public static PreviewPet InstantiatePreviewPetView(Genom genom, Vector3 position, Quaternion rotation)
    {
        PreviewPet preview = new PreviewPet(Game.PlayerInfo.Nickname, genom);
        AssemblePet(preview, position, rotation);
        return preview;
    }
	
	public static PreviewPet InstantiatePreviewPetView(Pet template, Vector3 position, Quaternion rotation)
	{
		PreviewPet preview = new PreviewPet(template);
		preview.TotalExperience = template.TotalExperience;
		AssemblePet(preview, position, rotation);
		return preview;
	}

    public static PreviewPet InstantiateBlancPetView(Genom genom, Vector3 position, Quaternion rotation)
    {
        PreviewPet pet = new PreviewPet(genom.ToString(), genom);
		AssembleDummy(pet, position, rotation);		
        return pet;
    }
	
	public static PetView InstantiateEnemyPetView(EnemyPet pet, Vector3 position, Quaternion rotation)
	{		
		AssemblePet(pet, position, rotation);
		return pet.PetView;
	}
	
	public static GameObject InstantiateMob(Genom genom){
		return AssembleMob(genom);
	}	

	#region Assembling
	private static GameObject AssembleDummy(Pet pet, Vector3 position, Quaternion rotation){
		PetPartsConfig cfg = Game.PetPartsConfig;
        GameObject g = Object.Instantiate(Resources.Load(cfg.GetMainMeshPath(pet), typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		
		PetView petView = g.GetComponent<PetView>();
		pet.PetView = petView;
				
        // Unlike AssemblePet, the blanc view loses its collider and is not dressed, and any
        // earlier view on the pet is not destroyed.
        Object.Destroy(petView.collider);
		
        Texture2D tex = Resources.Load(cfg.GetTexturePath(pet)) as Texture2D;
		petView.ApplyTexture(tex);
		
		g.transform.parent = g.transform;
        g.transform.position = position;
        g.transform.rotation = rotation;
        g.name += pet.Genom;
		
		return g;
	}

	private static GameObject AssemblePet(Pet pet, Vector3 position, Quaternion rotation){
		// An earlier view of the same pet is destroyed first, so rebuilding a pet does not leave
		// its old model in the scene; Unity carries out the destruction at the end of the frame.
		if(pet.PetView != null)
			Object.Destroy(pet.PetView.gameObject);
		
		PetPartsConfig cfg = Game.PetPartsConfig;		
		GameObject g = null;
        g = Object.Instantiate(Resources.Load(cfg.GetMainMeshPath(pet), typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		
		PetView petView = g.GetComponent<PetView>();
		pet.PetView = petView;
		
		Texture2D tex = Resources.Load(cfg.GetTexturePath(pet)) as Texture2D;
		pet.PetView.ApplyTexture(tex);

		g.transform.parent = g.transform;
		g.transform.position = position;
		g.transform.rotation = rotation;
		g.name += pet.Genom;
		
		ApplyRigging(pet);
		
		return g;
	}

	private static GameObject AssembleMob(Genom genom){
		// The prefab path is the body id appended to Mobs/, so BodyId 3 loads Mobs/3; the prefab
		// must carry a PackedSprite, which is pointed at the UI camera.
		GameObject g = Object.Instantiate(Resources.Load("Mobs/"+genom.BodyId, typeof(GameObject))) as GameObject;
		g.AddComponent<PetView>();
		
		PackedSprite ps = g.GetComponent<PackedSprite>();
		ps.RenderCamera = UIManager.instance.camera;
		
		return g;
	}

	private static void ApplyRigging(Pet pet){
		pet.PetView.DressAll();
	}
	#endregion
}
