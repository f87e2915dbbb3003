/*
 * Container in the inventory scroll list that shows an item count and picks one of two stack
 * graphics. The wide one is used for counts above 9, e.g. 10, and the normal one for 9 and below.
 */
using System;
using UnityEngine;

public class ChestSlotView : UIListItemContainer
{
    [SerializeField]
    private SpriteText countLabel = null;
    [SerializeField]
    private GameObject stackWide = null;
    [SerializeField]
    private GameObject stackNorm = null;
    private Int32 itemsCount = 0;   

    public override void OnEnable()
    {
        base.OnEnable();
        // Before m_started is set, Start makes the first choice; after that, each re-enable
        // applies the choice again for the stored count.
        if (m_started)
        {
            ChooseStack(itemsCount);
        }
    }

    protected override void Awake()
    {
        base.Awake();
        RenderCamera = UIManager.instance.camera;
    }

    public Int32 ItemsCount
    {
        get { return itemsCount; }
        set
        {
            itemsCount = value;
            countLabel.Text = value.ToString();
            ChooseStack(value);
        }
    }

    public override void Start()
    {
        base.Start();
        ChooseStack(itemsCount);
    }

    private void ChooseStack(Int32 value)
    {
        if (value > 9)
        {
            stackWide.SetActiveRecursively(true);
            stackNorm.SetActiveRecursively(false);
        }
        else
        {
            stackWide.SetActiveRecursively(false);
            stackNorm.SetActiveRecursively(true);
        }
    }
}
