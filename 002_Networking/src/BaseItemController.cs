using UnityEngine;

/// <summary>
/// Has no members; it only serves as a common base type.
/// </summary>
public abstract class BaseItemController : MonoBehaviour
{
}
