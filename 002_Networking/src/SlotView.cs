/*
 * Base for slot buttons. When highlighted, a locked slot turns red and an unlocked slot turns
 * green, and SetNormalState restores the normal color. Each change sets both the material's _Color
 * and the button's Color. Subclasses supply Slot, which HighlightSlot reads.
 */
using UnityEngine;

public abstract class SlotView : UIButton
{
    private static readonly Color greenColor = new Color(0.66f, 0.84f, 0f, 1);
    private static readonly Color redColor = new Color(0.79f, 0.04f, 0.04f, 1);
    private static readonly Color normalColor = new Color(1f, 0.914f, 0.655f, 1);

    public RiggingView RiggingView { get; set; }
    protected Slot Slot { get; set; }

    public void HighlightSlot()
    {
        if (Slot.IsLocked)
        {
            renderer.material.SetColor("_Color", redColor);
            Color = redColor;
        }
        else
        {
            renderer.material.SetColor("_Color", greenColor);
            Color = greenColor;
        }
    }

    public void SetNormalState()
    {
        renderer.material.SetColor("_Color", normalColor);
        Color = normalColor;
    }
}
