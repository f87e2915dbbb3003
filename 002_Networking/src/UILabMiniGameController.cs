/*
 * Runs the lab match-3 minigame screen. Starting a round charges pet energy, spawns the grid
 * prefab and points its cameras at the UI camera; exiting tears the round down again. Static
 * events drive the flow: a lab operation locks input, the end of the turn animation refreshes the
 * score and unlocks input, and game exit stops the round, returns to the lobby and requests the
 * top-ten lists again. Round state lives in the current LabMiniGameLocation, whose TotalCollected
 * counts feed the score label.
 */
using System;
using UnityEngine;

public class UILabMiniGameController : UIRiggingViewController
{
    public TopTenView topTenView;
    public GameObject gridViewPrefab;
    public GameObject bonusControllerPrefab;
    public SpriteText score;
    public TopTenController topTenController;
    public UIProgressBar energyBar;
    public GameObject lockUI;
    public Match3TimerLab timer;

    /// <summary>
    /// Cast from Game.CurrentLocation in Start; stays null when no current location is set.
    /// </summary>
    private LabMiniGameLocation location;
    /// <summary>
    /// Created by StartGame and destroyed by StopGame, so a round owns exactly one grid object.
    /// </summary>
    private GameObject gridViewInstance;

    protected override void Start()
    {
        base.Start();

        if (Game.CurrentLocation != null)
        {
            location = (LabMiniGameLocation)Game.CurrentLocation;
        }

        // The handler is attached before the request is made, so the reply is not missed.
        topTenController.TopPlayersReceived += TopTenController_TopPlayersReceived;
        topTenController.GetTopPlayers();
    }

    protected void OnEnable()
    {
        // These are static events, so subscribing here and unsubscribing in OnDisable keeps a
        // disabled screen from reacting to another round's grid.
        LabMatch3Controller.LabOperationPerformed += LabMatch3Controller_LabOperationPerformed;
        GridView.TurnAnimationCompleted += GridView_TurnAnimationCompleted;
        GridView.GameExit += GridView_GameExit;
    }

    protected void OnDisable()
    {
        LabMatch3Controller.LabOperationPerformed -= LabMatch3Controller_LabOperationPerformed;
        GridView.TurnAnimationCompleted -= GridView_TurnAnimationCompleted;
        GridView.GameExit -= GridView_GameExit;
    }

    protected void Update()
    {
        if (Game.MyPet == null)
        {
            return;
        }

        // The float cast avoids integer division: energy 30 of a maximum of 60 gives 0.5 rather
        // than 0.
        energyBar.Value = (float)Game.MyPet.Energy / Game.MyPet.MaxEnergyWithEffects;
    }

    public void StartGame()
    {
        // The cost table is indexed by level minus one, so a level 1 pet reads entry 0. Energy
        // must be strictly greater than the cost: energy equal to the cost is refused.
        if (Game.MyPet.Energy > Game.LevelDependentConfig.LabEnergyFlow[Game.MyPet.Level - 1])
        {
            Game.MyPet.Energy -= Game.LevelDependentConfig.LabEnergyFlow[Game.MyPet.Level - 1];
            // The location is initialised before the grid prefab is instantiated.
            location.InitializeMiniGame();

            // Every IUseCamera under the new grid, inactive ones included, is pointed at the UI
            // camera so the grid renders in UI space.
            Camera uiCamera = UIManager.instance.camera;
            gridViewInstance = (GameObject)Instantiate(gridViewPrefab);

            // The new round begins with the input blocker hidden.
            SetUILock(false);

            var cameras = gridViewInstance.GetComponentsInChildren(typeof(IUseCamera), true);

            foreach (IUseCamera camera in cameras)
            {
                camera.RenderCamera = uiCamera;
            }

            panelManager.BringIn("01-Game");
            GoogleAnalyticsHelper.Instance.LogPage("Minigame.Start");
            timer.StartTimer();
        }
        else
        {
            MessageBoxInfo info = new MessageBoxInfo("Недостаточно энергии чтобы сыграть в миниигру.", false, null);
            MessageBox.Show(info, false);
        }

        // The click sound plays whether or not the round started.
        SoundPlayer.PlaySound("ButtonClick");
    }

    public void StopGame()
    {
        // The grid is destroyed first, then the counts are zeroed and the label is refreshed to
        // show 0, and finally the location's match-3 controller is disposed.
        Destroy(gridViewInstance);
        ResetTotalCollected();
        UpdateLabels();
        location.Match3Controller.Dispose();
    }

    public void BackToLab()
    {
        LocationManager.ChangeLocation(LocationNames.Lab, false);
        SoundPlayer.PlaySound("ButtonClick");
    }

    public void ToLobby()
    {
        panelManager.BringIn("00-Lobby");
        SoundPlayer.PlaySound("ButtonClick");
    }

    private void TopTenController_TopPlayersReceived(object sender, TopPlayersReceivedEventArgs e)
    {
        topTenView.InitializeLists(e.DayScores, e.MonthScores);
    }

    private void GridView_GameExit(object sender, EventArgs e)
    {
        StopGame();
        panelManager.BringIn("00-Lobby");
        topTenController.GetTopPlayers();
    }

    private void GridView_TurnAnimationCompleted(object sender, EventArgs e)
    {
        // The score is shown only after the turn animation ends, and input is released at the same
        // point.
        UpdateLabels();
        SetUILock(false);
    }

    private void LabMatch3Controller_LabOperationPerformed(object sender, EventArgs e)
    {
        // Input stays blocked from a lab operation until GridView reports that its turn animation
        // finished.
        SetUILock(true);
    }

    private void SetUILock(bool isLocked)
    {
        lockUI.SetActiveRecursively(isLocked);
    }

    private void ResetTotalCollected()
    {
        // All five item counts are cleared, Skull included.
        location.TotalCollected[Match3ItemType.Red] = 0;
        location.TotalCollected[Match3ItemType.Green] = 0;
        location.TotalCollected[Match3ItemType.Blue] = 0;
        location.TotalCollected[Match3ItemType.Yellow] = 0;
        location.TotalCollected[Match3ItemType.Skull] = 0;
    }

    private void UpdateLabels()
    {
        // Skull is left out of the score. For example, Red 3, Green 2, Blue 0, Yellow 1 and Skull
        // 5 show "6".
        score.Text = (location.TotalCollected[Match3ItemType.Red] +
                              location.TotalCollected[Match3ItemType.Green] +
                              location.TotalCollected[Match3ItemType.Blue] +
                              location.TotalCollected[Match3ItemType.Yellow]).ToString();
    }
}
