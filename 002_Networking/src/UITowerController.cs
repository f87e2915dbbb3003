/*
 * Tower screen. Up and down buttons step through levels 1 to maxLevel, and each level change swaps
 * the background texture, the level panel, the mob name and which buttons are shown. Fighting
 * charges pet energy, stores the current level in PlayerPrefs and asks the battle strategy for the
 * fight. Start reads that key back and deletes it, so returning from a fight reopens the same
 * level.
 */
using UnityEngine;

public class UITowerController : UIRiggingViewController
{
    public SpriteText levelLabel;
    public SpriteText mobName;
    public GameObject upButton;
    public GameObject downButton;
    public MeshRenderer background;

    public int maxLevel = 10;

    private int currentLevel;
    private Texture curBackground;
    private MobsConfig mobsConfig;

    protected override void Start()
    {
        base.Start();
        mobsConfig = ConfigReader.LoadMobsConfig();
        // Missing key defaults to level 1; the key is deleted once it has been read.
        currentLevel = PlayerPrefs.GetInt("TowerLevelKey", 1);
        PlayerPrefs.DeleteKey("TowerLevelKey");
        ChangeLevel(currentLevel);
    }

    public void DownButtonPressed()
    {
        ChangeLevel(currentLevel - 1);

        SoundPlayer.PlaySound("ButtonClick");
    }

    public void UpButtonPressed()
    {
        ChangeLevel(currentLevel + 1);

        SoundPlayer.PlaySound("ButtonClick");
    }

    private void ChangeLevel(int level)
    {
        // Out-of-range levels are clamped: 11 with maxLevel 10 becomes 10, and 0 becomes 1.
        currentLevel = Mathf.Clamp(level, 1, maxLevel);
        levelLabel.Text = string.Format("Уровень {0}", currentLevel);
        if (curBackground != null)
        {
            // The previous level's texture is unloaded before the next one is loaded from
            // Tower/<level>.
            Resources.UnloadAsset(curBackground);
        }

        curBackground = (Texture) Resources.Load("Tower/" + currentLevel);

        background.material.mainTexture = curBackground;
        panelManager.Dismiss();
        // The old panel is dismissed first, then the panel numbered by level is shown.
        panelManager.BringIn(currentLevel);

        // Mobs are indexed from zero, so level 3 reads entry 2.
        mobName.Text = mobsConfig.Mobs[currentLevel - 1].Name;

        // Up is hidden at the top level and down at level 1, so the buttons cannot step out of
        // range.
        if (currentLevel == maxLevel)
        {
            upButton.SetActiveRecursively(false);
        }
        else
        {
            upButton.SetActiveRecursively(true);
        }

        if (currentLevel == 1)
        {
            downButton.SetActiveRecursively(false);
        }
        else
        {
            downButton.SetActiveRecursively(true);
        }
    }

    public void MobFight()
    {
        // Energy equal to the cost is enough here. Level 1 pets read cost entry 0.
        if (Game.MyPet.Energy >= Game.LevelDependentConfig.TowerEnergyFlow[Game.MyPet.Level - 1])
        {
            Game.MyPet.Energy -= Game.LevelDependentConfig.TowerEnergyFlow[Game.MyPet.Level - 1];
            // Saved before the fight request so Start can restore this level afterwards.
            PlayerPrefs.SetInt("TowerLevelKey", currentLevel);
            PhotonServer.Instance.GetStrategy<BattleStrategy>().FightWithMob(currentLevel);
        }
        else
        {
            MessageBoxInfo info = new MessageBoxInfo("Недостаточно энергиии чтобы сразиться с мобом.", false, null);
            MessageBox.Show(info, false);
        }

        SoundPlayer.PlaySound("ButtonClick");
    }
}
