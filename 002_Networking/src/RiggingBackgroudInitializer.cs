/*
 * On start, copies the main texture from the object tagged MainBackground onto this object's
 * renderer material, so both show the same background.
 */
using UnityEngine;

public class RiggingBackgroudInitializer : MonoBehaviour
{
    private void Start()
    {
        GameObject mainBackground = GameObject.FindGameObjectWithTag("MainBackground");

        renderer.material.mainTexture = mainBackground.renderer.material.mainTexture;
    }
}
