/*
 * Tags its object as "Background" on wake, sets its material to a fixed dim grey in Dim, and
 * tweens it back to white over 0.2 seconds in Brighten.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class BackgroundController : MonoBehaviour
{
    void Awake()
    {
        transform.tag = "Background";
    }

    private static readonly Color dimColor = new Color(0.3f, 0.3f, 0.3f, 1);

    public void Dim()
    {
        renderer.material.color = dimColor;
    }

    public void Brighten()
    {
        iTween.ColorTo(gameObject, Color.white, 0.2f);
    }
}
