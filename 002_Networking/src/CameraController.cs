using UnityEngine;

/// <summary>
/// Base camera controller; the last one to wake becomes Game.CurrentCameraController.
/// </summary>
public class CameraController : MonoBehaviour
{
    // Is Locked camera swiping?
    public bool Locked { get; set; }

    protected Transform targetTransform;

    public Camera targetCamera;

    // Use this for initialization
    protected virtual void Awake()
    {
        Locked = false;
        // targetCamera must be assigned in the inspector before Awake, or this throws.
        targetTransform = targetCamera.transform;
        Game.CurrentCameraController = this;
    }
}
