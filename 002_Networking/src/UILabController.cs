/// <summary>
/// Управление лабораторией.
/// </summary> 
public class UILabController : UIRiggingViewController
{
    #region Public methods

    /// <summary>
    /// Пойти в крафтинг.
    /// </summary>
    public void GoToCrafting()
    {
        // The energy cost is read from the per-level config at index Level - 1. If the config
        // cannot be loaded, the method throws before any sound plays.
        LevelDependentStatsConfig levelDependentStatsConfig = ConfigReader.LoadLevelDependentStatsConfig();
        int energy;
        if (levelDependentStatsConfig != null)
        {
            energy = levelDependentStatsConfig.CraftEnergyFlow[Game.MyPet.Level - 1];
        }
        else
        {
            throw new System.InvalidOperationException("Can't load energy config for crafting.");
        }

        // Not enough energy shows a message box with the required amount. Enough energy subtracts
        // the cost from the pet's Energy and opens crafting.
        if (Game.MyPet.Energy < energy)
        {
            var messageBoxInfo = new MessageBoxInfo(string.Format("Недостаточно энергии. Нужно более {0}", energy), false, null);
            MessageBox.Show(messageBoxInfo, true);
        }
        else
        {
            Game.MyPet.Energy -= energy;
            LocationManager.ChangeLocation(LocationNames.LabCraft, false);
        }

        // The click sound plays in both branches, but not when the config load throws.
        SoundPlayer.PlaySound("ButtonClick");
    }

    /// <summary>
    /// Отправиться в мини игру.
    /// </summary>
    public void GoToMiniGame()
    {
        LocationManager.ChangeLocation(LocationNames.LabMiniGame, false);
        SoundPlayer.PlaySound("ButtonClick");
    }
    #endregion
}
