/*
 * Drives a shader progress value. SetProgress divides the input by fullValue, clamps the result to
 * 0–1 and writes it to the material's "_Progress" float. For example, with fullValue 200, an input
 * of 50 gives 0.25 and 300 gives 1.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class ProgressBar : MonoBehaviour
{
    private Renderer thisRenderer;
    public float fullValue = 1;

    public float progress { get; private set; }

    void Awake()
    {
        SetRenderer();
    }

    private void SetRenderer()
    {
        if (thisRenderer == null)
        {
            thisRenderer = renderer;
        }
    }

    public void SetProgress(float value)
    {
        SetRenderer();

        // A non-positive full value is reset to 1 so the division never uses zero or a negative
        // divisor.
        if (fullValue <= 0)
        {
            fullValue = 1;
        }

        progress = Mathf.Clamp01( value / fullValue );

        thisRenderer.material.SetFloat("_Progress", progress);
    }
}
