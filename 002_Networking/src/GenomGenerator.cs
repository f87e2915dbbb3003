/*
 * Builds a random Genom: a gender, then a body index within the kid parts array and a texture
 * index within that body's textures.
 */
using UnityEngine;

public class GenomGenerator : MonoBehaviour {
	public static Genom GenerateGenom(PetPartsConfig cfg)
	{
		Genom g = new Genom();
		// The integer Random.Range excludes its maximum, so this is 0 or 1.
		g.Gender = Random.Range(0,2);
		switch((Gender)g.Gender)
		{
		case Gender.Male:
			g.BodyId = Random.Range(0, cfg.Kid.MaleParts.Length);
			g.TextureId = Random.Range(0, cfg.Kid.MaleParts[g.BodyId].Textures.Length);
			break;
		case Gender.Female:
			g.BodyId = Random.Range(0, cfg.Kid.MaleParts.Length);
			g.TextureId = Random.Range(0, cfg.Kid.MaleParts[g.BodyId].Textures.Length);
			break;
		default:
			Debug.LogError("Invalid gender");
			return null;
		}
		return g;
	}
}
