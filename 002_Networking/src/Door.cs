using UnityEngine;

/// <summary>
/// Door on location. After clicking on it it loads new location
/// </summary>
public class Door : MonoBehaviour
{
    /// <summary>
    /// Name of new location
    /// </summary>
    public LocationNames roomName;
}
