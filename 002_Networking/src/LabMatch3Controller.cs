/*
 * Runs the lab match-3 minigame on the current LabMiniGameLocation. Each swap or power use changes
 * the board, adds that turn's five colour counts to the location's running totals, then clears the
 * turn counts. When the game timer ends, the totals are summed and sent through LabStrategy. Its
 * saved-result event credits the pet and saves it, and its empty-result event shows a retry
 * message; both end the game with a message box. The static subscriptions made in the constructor
 * last until Dispose.
 */
using System;
using renbeMex.iPet.Client.Networking;
using renbeMex.iPet.ConfigSchema;

public class LabMatch3Controller : IDisposable, IMatch3Operations
{
    private LabMiniGameLocation location;

    public LabMatch3Controller()
    {
        // Without a current location the field stays null. A current location of another type
        // makes the cast throw.
        if (Game.CurrentLocation != null)
        {
            location = (LabMiniGameLocation)Game.CurrentLocation;
        }

        // These are static events, so this instance stays subscribed and reachable until Dispose
        // removes the handlers.
        LabStrategy.GameResultsSaved += LabStrategy_GameResultsSaved;
        LabStrategy.EmptyResultReceived += LabStrategy_EmptyResultReceived;
        Match3Timer.TimeEnds += Match3Timer_TimeEnds;
    }

    /// <summary>
    /// Static event raised before each swap or power use, ahead of any board change.
    /// </summary>
    public static event EventHandler<EventArgs> LabOperationPerformed;

	public void CollectObjects(Point firstItem, Point secondItem)
    {
        AssertUtils.NotNull(firstItem, "firstItem");
        AssertUtils.NotNull(secondItem, "secondItem");

        OnLabOperationPerformed(EventArgs.Empty);

        location.Match3Controller.Swap(firstItem, secondItem);
        // Swap leaves this turn's counts in TurnCollected, and each colour is added before
        // ResetStats so the totals build up. Example: a Red total of 4 plus a turn of Red 3 gives
        // 7.
        location.TotalCollected[Match3ItemType.Red] += location.Match3Controller.TurnCollected[Match3ItemType.Red];
        location.TotalCollected[Match3ItemType.Green] += location.Match3Controller.TurnCollected[Match3ItemType.Green];
        location.TotalCollected[Match3ItemType.Blue] += location.Match3Controller.TurnCollected[Match3ItemType.Blue];
        location.TotalCollected[Match3ItemType.Skull] += location.Match3Controller.TurnCollected[Match3ItemType.Skull];
        location.TotalCollected[Match3ItemType.Yellow] += location.Match3Controller.TurnCollected[Match3ItemType.Yellow];

        // Clearing the turn counts here keeps the next turn from adding them a second time.
        location.Match3Controller.ResetStats();
    }
	
	public void RequestNewGrid()
    {
        LabMatch3GridGenerator generator = new LabMatch3GridGenerator();
        // The fresh grid uses the location's fixed dimensions, 6 by 6.
        Match3Item[][] grid = generator.GenerateGrid(location.Match3GridWidth, location.Match3GridHeight);

        location.Match3Controller.SetNewGrid(grid);
    }

    public void SendMessage(string text)
    {
    }

    public void UsePower(IPower power, ContextData context)
    {
        AssertUtils.NotNull(power, "power");
        AssertUtils.NotNull(context, "context");

        OnLabOperationPerformed(EventArgs.Empty);

        // Whatever the power leaves in TurnCollected is added to the totals and reset, the same
        // way as after a swap.
        power.Apply(context);
        location.TotalCollected[Match3ItemType.Red] += location.Match3Controller.TurnCollected[Match3ItemType.Red];
        location.TotalCollected[Match3ItemType.Green] += location.Match3Controller.TurnCollected[Match3ItemType.Green];
        location.TotalCollected[Match3ItemType.Blue] += location.Match3Controller.TurnCollected[Match3ItemType.Blue];
        location.TotalCollected[Match3ItemType.Skull] += location.Match3Controller.TurnCollected[Match3ItemType.Skull];
        location.TotalCollected[Match3ItemType.Yellow] += location.Match3Controller.TurnCollected[Match3ItemType.Yellow];

        location.Match3Controller.ResetStats();
    }

    public void Dispose()
    {
		// Removes all three static subscriptions, so a disposed controller no longer reacts to
		// timer or result events.
		LabStrategy.GameResultsSaved -= LabStrategy_GameResultsSaved;
        Match3Timer.TimeEnds -= Match3Timer_TimeEnds;
        LabStrategy.EmptyResultReceived -= LabStrategy_EmptyResultReceived;
    }

    protected virtual void OnLabOperationPerformed(EventArgs args)
    {
        if (LabOperationPerformed != null)
        {
            LabOperationPerformed(this, args);
        }
    }

    void LabStrategy_GameResultsSaved(object sender, LabMatch3EndedEventArgs e)
    {
		// Rewards are applied before SavePet so that the save includes them. The item is optional
		// and is skipped when null.
		Game.MyPet.TotalExperience += e.Experience;
        Game.MyPet.AddMoney(e.Money);
        if (e.Item != null)
        {
            Game.MyPet.AddItem(e.Item);
        }
        // The save uses the timestamp carried in the event arguments.
        SavesManager.SavePet(e.ServerTimestamp);
        MessageBoxViewData viewData = new MessageBoxShare("Вы завершили миниигру!\nВаш результат: " + e.GameResults + ". Вы получаете:",
                                                            null,
                                                            e.Item,
                                                            e.Money.Virtual,
                                                            e.Experience, false);
        location.Match3Controller.EndGame(new Match3GameEndedEventArgs{ ViewData = viewData, IsImpotrant = true });
    }

    void Match3Timer_TimeEnds(object sender, EventArgs e)
    {
        // The score is the sum of all five colour totals. Example: Red 5, Green 3, Blue 0, Skull 2
        // and Yellow 1 give 11.
        int gameResult = 0;
        gameResult += location.TotalCollected[Match3ItemType.Red];
        gameResult += location.TotalCollected[Match3ItemType.Green];
        gameResult += location.TotalCollected[Match3ItemType.Blue];
        gameResult += location.TotalCollected[Match3ItemType.Skull];
        gameResult += location.TotalCollected[Match3ItemType.Yellow];
        PhotonServer.Instance.GetStrategy<LabStrategy>().TrySendMatch3Result(gameResult);
    }

    void LabStrategy_EmptyResultReceived(object sender, EventArgs e)
    {
        // Ends the game with a message and no rewards.
        MessageBoxViewData viewData = new MessageBoxInfo("Вы завершили миниигру c нулевым результатом! Попробуйте еще раз.", false, null);
        location.Match3Controller.EndGame(new Match3GameEndedEventArgs { ViewData = viewData, IsImpotrant = true });
    }
}
