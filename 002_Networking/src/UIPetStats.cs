/*
 * Keeps the pet's experience and energy sliders, level, name and both currency labels in step with
 * Game.MyPet. It refreshes once in Start and again on each StatsUpdated event received while
 * enabled. The purchase panel starts hidden and AddMoney shows it.
 */
using System;

public class UIPetStats : UnityEngine.MonoBehaviour
{
    public NUISlider energy;
    public NUISlider experience;
    public SpriteText realLabel;
    public SpriteText virtLabel;
    public SpriteText levelLabel;
    public SpriteText nicknameLabel;
    public PurchasePanel purchasePanel;

    protected void Start()
    {
        Refresh();
        if (purchasePanel != null)
        {
            purchasePanel.gameObject.SetActiveRecursively(false);
        }
    }

    protected void OnEnable()
    {
        // Removing a freshly created delegate in OnDisable works because delegates compare equal
        // by target and method.
        Game.MyPet.StatsUpdated += new EventHandler(this.PlayerPet_OnStatsUpdate);
    }

    protected void OnDisable()
    {
        Game.MyPet.StatsUpdated -= new EventHandler(this.PlayerPet_OnStatsUpdate);
    }

    private void PlayerPet_OnStatsUpdate(object sender, EventArgs e)
    {
        Refresh();
    }

    private void Refresh()
    {
        experience.sliderValue = Game.MyPet.GetExpPercentage();
        energy.sliderValue = Game.MyPet.GetEnergyPercentage();
        levelLabel.Text = Game.MyPet.Level.ToString();
        nicknameLabel.Text = Game.MyPet.Name;
        // Until Balance exists, the currency labels keep their previous text.
        if (Game.MyPet.Balance != null)
        {
            realLabel.Text = Game.MyPet.Balance.Real.ToString();
            virtLabel.Text = Game.MyPet.Balance.Virtual.ToString();
        }
    }

    private void AddMoney()
    {
        if (purchasePanel != null)
        {
            purchasePanel.gameObject.SetActiveRecursively(true);
        }
        SoundPlayer.PlaySound("ButtonClick");
    }
}
