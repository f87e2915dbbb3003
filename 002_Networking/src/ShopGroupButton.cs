/*
 * Shop tab button: a press, routed by name to Click, makes the controller show its group.
 * Toggle(true) deactivates the button's object and activates its first child; Toggle(false)
 * reverses that.
 */
using UnityEngine;

public class ShopGroupButton : UIButton
{
    public ShopGroupType type;

    public ShopController controller;

    protected override void Awake()
    {
        base.Awake();
        scriptWithMethodToInvoke = this;
        methodToInvoke = "Click";
    }

    public void Click()
    {
        controller.SelectGroup(type);
        SoundPlayer.PlaySound("ButtonClick");
    }

    public void Toggle(bool toggle)
    {
        transform.gameObject.active = !toggle;
        transform.GetChild(0).gameObject.SetActiveRecursively(toggle);
    }
}
