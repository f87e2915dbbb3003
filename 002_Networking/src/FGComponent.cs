using UnityEngine;

/// <summary>
/// Base component for all FigerGestures components
/// </summary>
public abstract class FGComponent : MonoBehaviour
{
    public delegate void EventDelegate<T>( T source ) where T : FGComponent;

    /// <summary>
    /// The main update method. Called whenever FingerGestures.OnFingersUpdated events is raised
    /// </summary>
    protected abstract void OnUpdate( FingerGestures.IFingerList touches );

    protected FGComponent()
    {
    }

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    ///<summary>
    /// Register to the FingerGestures.OnFingersUpdated event
    ///</summary>
	protected virtual void OnEnable()
    {       
        FingerGestures.OnFingersUpdated += FingerGestures_OnFingersUpdated;
    }

    ///<summary>
    /// Unregister from the FingerGestures.OnFingersUpdated event
    ///</summary>
    protected virtual void OnDisable()
    {
        FingerGestures.OnFingersUpdated -= FingerGestures_OnFingersUpdated;
	}

    private void FingerGestures_OnFingersUpdated()
	{
        OnUpdate( FingerGestures.Touches );
    }
}
