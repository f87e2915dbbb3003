using UnityEngine;

/// <summary>
/// It makes first launch faster
/// </summary>
public class FirstScene : MonoBehaviour
{
    void Start()
    {
        // This scene only hands off to the "Start" scene.
        Application.LoadLevel("Start");
    }
}
