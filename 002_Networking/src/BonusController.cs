/*
 * Shows the bonuses chosen for the lab mini-game as buttons in a scroll list, and serves as the
 * location's power controller. Start runs Initialize, which registers this object with the match-3
 * controller, adds each bonus view and starts a coroutine that refreshes the buttons' enabled
 * state every half second. A button click calls UsePower. A power that validates but cannot yet
 * apply stays selected, and the next grid cell pick supplies its Point and tries again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BonusController: UIScrollList, IPowerController
{
	private LabMiniGameLocation location;

    /// <summary>
    /// Power waiting for more input, such as a grid point; null when nothing is pending.
    /// </summary>
    private IPower selectedPower = null;

    /// <summary>
    /// Keyed by bonus Id, so two selected bonuses with the same Id make Dictionary.Add throw in
    /// Initialize.
    /// </summary>
    private Dictionary<string, PowerView> views = new Dictionary<string, PowerView>();


    private ContextData validateData = new ContextData();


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

    protected override void Start()
    {
        base.Start();
        Initialize();
    }

    public void Initialize()
    {
        location = (LabMiniGameLocation)Game.CurrentLocation;
        location.Match3Controller.PowerController = this;

        foreach (IUseCamera child in GetComponentsInChildren(typeof(IUseCamera), true))
        {
            child.RenderCamera = UIManager.instance.camera;
        }

        foreach (var bonusView in location.SelectedBonuses)
        {
            AddItem(bonusView.gameObject);
            // Moves the view one unit along z toward the camera and keeps x and y.
            bonusView.transform.localPosition = new Vector3(bonusView.transform.localPosition.x, bonusView.transform.localPosition.y, bonusView.transform.localPosition.z - 1);
            bonusView.Controller = this;
            views.Add(((Bonus)bonusView.Power).Id, bonusView);
        }

        // Производим валидацию и включение кнопок способностей
        validateData.Set("PlayerPet", Game.MyPet);
		StartCoroutine(ValidateBonuses());
    }

    /// <summary>
    /// Switching to a different power clears the data gathered for the old one. After a successful
    /// apply, or a failed Validate, the selection is dropped and data is emptied. If Validate
    /// passes but CanApply fails, both are kept for the next call.
    /// </summary>
    public void UsePower(IPower power, ContextData data)
    {
        AssertUtils.NotNull(power, "power");
        AssertUtils.NotNull(data, "data");
        if (selectedPower != null && selectedPower != power)
        {
            data.Clear();
        }
        selectedPower = power;
        data.Set("Location", location);
        data.Set("PlayerPet", Game.MyPet);
        if (selectedPower.Validate(data))
        {
            if (selectedPower.CanApply(data))
            {
                location.Match3Controller.UsePower(power, data);
                selectedPower = null;
                data.Clear();
            }
        }
        else
        {
            selectedPower = null;
            data.Clear();
        }
    }

    public IPower SelectedPower
    {
        get { return selectedPower; }
    }

    void GridView_ItemSelected(object sender, ItemSelectedEventArgs e)
    {
        if (SelectedPower != null)
        {
            var data = new ContextData();
            data.Set("Point", e.Item);
            UsePower(SelectedPower, data);
        }
    }

    IEnumerator ValidateBonuses()
    {
        while (true)
        {
            foreach (var view in views.Values)
            {
                // validateData holds only PlayerPet, so this checks whether a bonus is available
                // without needing a Location or Point.
                view.controlIsEnabled = view.Power.Validate(validateData);
            }
            yield return new WaitForSeconds(0.5f);
        }
    }
}
