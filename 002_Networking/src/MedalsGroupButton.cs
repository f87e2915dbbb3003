/*
 * Radio tab for one MedalType. Awake routes clicks to Click by name, Start marks the tab selected
 * when its type is active, and Click switches the controller's category.
 */
using renbeMex.iPet.Common.Configuration;

public class MedalsGroupButton : UIRadioBtn
{
    public MedalsController medalController;
    public MedalType type;

    protected override void Awake()
    {
        base.Awake();
        scriptWithMethodToInvoke = this;
        methodToInvoke = "Click";
    }

    public override void Start()
    {
        base.Start();
        SetState(type == medalController.activeCategory ? 0 : 1);
    }

    public void Click()
    {
        medalController.SelectCategory(type);
        SoundPlayer.PlaySound("ButtonClick");
    }
}
