/*
 * On Awake, keeps the first instance alive across scene loads and destroys any later duplicate's
 * whole game object.
 */
using UnityEngine;

public abstract class BaseSingleton : MonoBehaviour {
	protected abstract BaseSingleton GetInstance();

	protected abstract void StoreInstance();

	/// <summary>
	/// Overrides must call base.Awake, or the instance is never stored and duplicates survive.
	/// </summary>
	protected virtual void Awake() {
		if (IsUnique()) {
			StoreInstance();
			DontDestroyOnLoad(gameObject);
		} else {
			Debug.LogWarning(string.Format("There is another instance of the {0} in the scene. Destroying excess object.", gameObject.name));
			Destroy(gameObject);
		}
	}

	public bool IsUnique() {
		if (GetInstance() != null && !GetInstance().Equals(this)) {
			return false;
		}
		return true;
	}
}
