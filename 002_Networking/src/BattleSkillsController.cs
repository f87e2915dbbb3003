using UnityEngine;

/// <summary>
/// The pet's learned active skills on the battle screen, each with its mana cost; a skill that
/// needs a target cell waits for a tap on the board and then goes to the server.
/// </summary>
public class BattleSkillsController : UIScrollList, IPowerController
{
    private BattleLocation location;

    private IPower selectedPower;

    public override void OnEnable()
    {
        base.OnEnable();
        GridView.ItemSelected += GridView_ItemSelected;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        GridView.ItemSelected -= GridView_ItemSelected;
    }

    /// <summary>
    /// One view per skill from its prefab "Skills/" + id; the current location must be the battle.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        location = (BattleLocation)Game.CurrentLocation;
        location.Match3Controller.PowerController = this;

        foreach (Skill skill in Game.MyPet.LearnedSkills)
        {
            ActiveSkill activeSkill = skill as ActiveSkill;
            if (activeSkill == null)
            {
                continue;
            }

            GameObject item = Instantiate(Resources.Load("Skills/" + skill.Id)) as GameObject;
            AddItem(item);
            SkillView view = item.GetComponent<SkillView>();
            view.redLabel.Text = activeSkill.ManaCost[BattleManaTypes.Red.ToString()].ToString();
            view.greenLabel.Text = activeSkill.ManaCost[BattleManaTypes.Green.ToString()].ToString();
            view.blueLabel.Text = activeSkill.ManaCost[BattleManaTypes.Blue.ToString()].ToString();
            view.Power = activeSkill;
            view.Controller = this;

            foreach (IUseCamera useCameraComponent in item.GetComponentsInChildren(typeof(IUseCamera), true))
            {
                useCameraComponent.RenderCamera = UIManager.instance.camera;
            }
        }
    }

    /// <summary>
    /// The skill waiting for a target cell, or null.
    /// </summary>
    public IPower SelectedPower
    {
        get { return selectedPower; }
    }

    /// <summary>
    /// A skill that can't apply without a "Point" stays selected until a cell is tapped.
    /// </summary>
    public void UsePower(IPower power, ContextData data)
    {
        AssertUtils.NotNull(power, "power");
        AssertUtils.NotNull(data, "data");

        selectedPower = power;
        data.Set("Location", location);
        if (power.Validate(data))
        {
            if (power.CanApply(data))
            {
                selectedPower = null;
                location.Match3Controller.UsePower(power, data);
            }
        }
        else
        {
            selectedPower = null;
        }
    }

    private void GridView_ItemSelected(object sender, ItemSelectedEventArgs e)
    {
        if (selectedPower != null)
        {
            ContextData data = new ContextData();
            data.Set("Point", e.Item);
            UsePower(selectedPower, data);
        }
    }
}
