using UnityEngine;

/// <summary>
/// Marks an object that a drag may start on without locking the house camera's swiping.
/// </summary>
public class DropTransferer : MonoBehaviour
{
}
