using UnityEngine;

/// <summary>
/// Short forms for changing layers, depth and alpha.
/// </summary>
public static class UnityExtensions
{
    public static void SetLayerRecursively(this Transform transform, string layerName)
    {
        transform.SetLayerRecursively(LayerMask.NameToLayer(layerName));
    }

    /// <summary>
    /// Sets the layer of the object and of all its children.
    /// </summary>
    public static void SetLayerRecursively(this Transform transform, int layer)
    {
        transform.gameObject.layer = layer;
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).SetLayerRecursively(layer);
        }
    }

    /// <summary>
    /// Moves the object to the given world z, keeping x and y.
    /// </summary>
    public static void Z(this Transform transform, float z)
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, z);
    }

    /// <summary>
    /// Returns the colour with the given alpha.
    /// </summary>
    public static Color A(this Color color, float alpha)
    {
        return new Color(color.r, color.g, color.b, alpha);
    }
}
