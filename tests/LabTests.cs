extern alias Stand;
using System;
using System.Linq;
using JsonFx.Json;
using Stand::GameServer;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static PlayerSteps;

/// <summary>
/// J15 (the lab: crafting for energy, the mini-game) and J17 (the mini-game: start for energy,
/// swaps, bonuses, timer, results saved, day and month top ten) through the player against the
/// stand-in server in-process.
/// </summary>
public class LabTests : IDisposable
{
    private static readonly Server server = Serve(0);
    private static readonly Match3ItemType[] kinds = { Match3ItemType.Red, Match3ItemType.Green, Match3ItemType.Blue, Match3ItemType.Skull, Match3ItemType.Yellow };
    private string name;

    public void Dispose()
    {
        Unhook();
    }

    private static void Scene(string name)
    {
        Until(() => Application.loadedLevelName == name && Game.CurrentLocation != null && Game.CurrentLocation.Name.ToString() == name);
        Run("wait 2");
    }

    /// <summary>A new user with a new pet (energy 50) goes from the house through the map to the lab.</summary>
    private void EnterLab()
    {
        Restart(server, null);
        name = NewPet();
        Scene("House_Room00");
        Run("tap BackToMainMenu");
        Scene("Map");
        Run("tap Lab");
        Scene("Lab");
    }

    [Fact]
    public void J15_LabLeadsToCraftingForItsEnergyAndToTheMiniGame()
    {
        EnterLab();
        Game.MyPet.Energy = 2;
        Run("tap GoToCrafting");
        Assert.Equal("Недостаточно энергии. Нужно более 3", Label("textMessage"));
        Run("tap okButton", "wait 5");
        Assert.Equal("Lab", Application.loadedLevelName);
        Assert.Equal(2, Game.MyPet.Energy);

        Game.MyPet.Energy = 3;
        Run("tap GoToCrafting");
        Scene("LabCraft");
        Assert.Equal(0, Game.MyPet.Energy);

        Run("tap ReturnToLab");
        Scene("Lab");
        Run("tap GoToMiniGame");
        Scene("LabMiniGame");
    }

    [Fact]
    public void J17_MiniGameForEnergyScoresSwapsAndBonusesThenSavesTheAwardAndRefreshesTheTopTen()
    {
        EnterLab();
        Run("tap GoToMiniGame");
        Scene("LabMiniGame");
        var location = (LabMiniGameLocation)Game.CurrentLocation;
        Func<int> total = () => kinds.Sum(k => location.TotalCollected[k]);

        // Start needs more energy than the game costs (5 at level 1), and spends it.
        Game.MyPet.Energy = 5;
        Run("tap StartGame");
        Assert.Equal("Недостаточно энергии чтобы сыграть в миниигру.", Label("textMessage"));
        Run("tap okButton");
        Assert.Null(Object.FindObjectOfType(typeof(GridView)));
        Game.MyPet.Energy = 50;
        Run("tap StartGame");
        Assert.Equal(45, Game.MyPet.Energy);
        Assert.NotNull(Object.FindObjectOfType(typeof(GridView)));

        // A swap that makes no line is refused; one that makes a line scores.
        var before = string.Join(",", location.Grid.SelectMany(column => column).Select(item => item.Type));
        Run(Swap(location.Grid, false));
        Assert.Equal(before, string.Join(",", location.Grid.SelectMany(column => column).Select(item => item.Type)));
        Assert.Equal(0, total());
        Run(Swap(location.Grid, true));
        Assert.True(total() >= 3);
        Assert.Equal(kinds.Where(k => k != Match3ItemType.Skull).Sum(k => location.TotalCollected[k]).ToString(), Label("score"));

        // The cross bonus (5 energy) takes the row and column of the tapped stone, while energy lasts.
        for (int energy = 40; energy >= 0; energy -= 5)
        {
            int collected = total();
            Run("tap Bonus_1", "tap Item_2_3");
            Assert.Equal(energy, Game.MyPet.Energy);
            Assert.True(total() >= collected + 11);
        }
        int points = total();

        // Time's up: the server's award is shown, added to the pet and saved.
        Host.Frame(61f);
        Host.Frame(61f);
        Until(() =>
        {
            if (Label("textMessage") != null && Label("textMessage").StartsWith("Вы первый(ая)"))
            {
                Run("tap okButton");
            }
            return Label("textMessage") == "Вы завершили миниигру!\nВаш результат: " + points + ". Вы получаете:";
        });
        Assert.NotEqual(string.Empty, Label("itemInfo"));
        lock (server.Sync)
        {
            var pet = server.Accounts.First(a => a.Username == name).Pet;
            Assert.True(pet.Experience > 0);
            Assert.Equal(pet.Experience, Game.MyPet.TotalExperience);
            Assert.Equal(pet.VirtualMoney, Game.MyPet.Balance.Virtual);
            Assert.Equal(pet.Chest.Sum(c => c.ItemsCount), Game.MyPet.Chest.Slots.Sum(s => s.ItemsCount));
        }
        var saved = JsonReader.Deserialize<PetSaveData>(PlayerPrefs.GetString("Pet_" + Game.PlayerInfo.ID));
        Assert.Equal(Game.MyPet.TotalExperience, saved.Experience);
        Assert.Equal(Game.MyPet.Balance.Virtual, saved.Balance.Virtual);

        // Closing it ends the game; the day and month top ten show the new result.
        Run("tap okButton", "wait 5");
        Assert.Null(Object.FindObjectOfType(typeof(GridView)));
        Until(() => TopTen().Contains(name + " Результат: " + points));
        Run("tap OveralTabButtonPressed");
        Assert.Contains(name + " Результат: " + points, TopTen());

        // First of the month too: the month's award and its item.
        Until(() => Label("textMessage") != null && Label("textMessage").StartsWith("Вы первый(ая) в рейтинге миниигры за "));
        Assert.NotEqual(string.Empty, Label("itemInfo"));
        Run("tap okButton", "wait 5");

        // A second game with no move sends 0 points: the last game's skulls don't carry over.
        Game.MyPet.Energy = 10;
        Run("tap StartGame");
        Host.Frame(61f);
        Host.Frame(61f);
        Until(() => Label("textMessage") == "Вы завершили миниигру c нулевым результатом! Попробуйте еще раз.");
    }

    private static string[] TopTen()
    {
        return Object.FindObjectsOfType(typeof(TopTenItemView)).Cast<TopTenItemView>().Select(v => v.nickname.Text + " " + v.score.Text).ToArray();
    }

    /// <summary>Taps on the first two neighbours whose swap makes a line of three, or makes none.</summary>
    private static string[] Swap(Match3Item[][] g, bool line)
    {
        for (int x = 0; x < g.Length; x++)
        {
            for (int y = 0; y < g[x].Length; y++)
            {
                foreach (var n in new[] { new Point(x + 1, y), new Point(x, y + 1) })
                {
                    if (n.x < g.Length && n.y < g[x].Length)
                    {
                        var type = g[x][y].Type;
                        g[x][y].Type = g[n.x][n.y].Type;
                        g[n.x][n.y].Type = type;
                        bool made = HasLine(g);
                        g[n.x][n.y].Type = g[x][y].Type;
                        g[x][y].Type = type;
                        if (made == line)
                        {
                            return new[] { "tap Item_" + x + "_" + y, "tap Item_" + n.x + "_" + n.y, "wait 2" };
                        }
                    }
                }
            }
        }
        throw new InvalidOperationException("no such swap");
    }

    private static bool HasLine(Match3Item[][] g)
    {
        for (int x = 0; x < g.Length; x++)
        {
            for (int y = 0; y < g[x].Length; y++)
            {
                if ((x + 2 < g.Length && g[x + 1][y].Type == g[x][y].Type && g[x + 2][y].Type == g[x][y].Type) ||
                    (y + 2 < g[x].Length && g[x][y + 1].Type == g[x][y].Type && g[x][y + 2].Type == g[x][y].Type))
                {
                    return true;
                }
            }
        }
        return false;
    }
}
