/*
 * Scroll list entry for one recipe. It holds anchors for the two source icons and the result icon,
 * plus a highlight sprite found as the child named "Highlight". A press selects the entry through
 * the controller and plays a click sound. The highlight state is stored, and it is shown only once
 * the base control has started.
 */
using UnityEngine;

public class RecipeListItem : UIListItemContainer
{
    public CraftRecipesController controller;
    public Recipe recipe;
    public Transform src1;
    public Transform src2;
    public Transform res;
    public PackedSprite highlight;

    private bool highlighted;

    protected override void Awake()
    {
        // Sets the render camera before base.Awake runs.
        RenderCamera = UIManager.instance.camera;
        base.Awake();
        highlight = transform.FindChild("Highlight").GetComponent<PackedSprite>();
    }

    public override void OnInput(POINTER_INFO ptr)
    {
        base.OnInput(ptr);
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            controller.SelectRecipeListItem(this);
            SoundPlayer.PlaySound("ButtonClick");
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();
        Highlight(highlighted);
    }

    public override void Start()
    {
        base.Start();
        highlight.SetCamera(UIManager.instance.camera);
        highlight.CalcSize();
    }

    /// <summary>
    /// Before the control has started, this only records the flag, and a later OnEnable applies it.
    /// </summary>
    public void Highlight(bool on)
    {
        highlighted = on;
        if (!m_started)
        {
            return;
        }
        highlight.gameObject.SetActiveRecursively(on);
    }
}
