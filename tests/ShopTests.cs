/*
 * Drives the shop, medal, recipe, bank, crafting and training screens with scripted player
 * commands, then checks both the client state and the server's account records. One server from
 * Serve(0) is shared by every test. Each test reaches its screen through Enter, which restarts the
 * client, registers a new user and keeps that user's name in the static user field. Account then
 * finds that same user on the server. ToCraftTable builds on Enter to give the items to both
 * server and client and lay them on the crafting table. Dispose runs Unhook after each test.
 */
extern alias Stand;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static PlayerSteps;

/// <summary>
/// J11-J14, J16 and J18 through the player's commands against the stand-in server, and the rules
/// they rest on: the buy buttons, the energy crafting needs and spends, learning against levelling up.
/// </summary>
public class ShopTests : IDisposable
{
    /// <summary>
    /// Built once, the first time the class is used, and kept for every test, so tests tell their
    /// data apart by the new user each registers rather than by a new server.
    /// </summary>
    private static readonly Stand::GameServer.Server server = Serve(0);
    /// <summary>
    /// Set by Enter; Account reads it, so it only points at the current test's user after Enter has
    /// run in that test.
    /// </summary>
    private static string user;

    public void Dispose()
    {
        // xUnit disposes the class instance after each test whether it passed or failed, so Unhook
        // always runs.
        Unhook();
    }

    /// <summary>A fresh start of the player; a new user registers and takes a pet, which then goes to location.</summary>
    private static void Enter(string location)
    {
        Restart(server, null);
        user = NewPet();
        // A newly taken pet lands in House_Room00, so only other locations need the trip back to
        // the Map and on from there.
        if (location != "House_Room00")
        {
            Go("tap BackToMainMenu", "Map");
            Go("tap " + location, location);
        }
    }

    private static void Go(string command, string scene)
    {
        Run(command);
        // The loop waits until the scene name matches; the short wait after it gives the loaded
        // scene a moment before the caller's next command or lookup.
        Until(() => Application.loadedLevelName == scene);
        Run("wait 2");
    }

    private static string PanelLabel(string name, Component panel)
    {
        // A missing child or a child without a SpriteText throws, which fails the test instead of
        // comparing against null.
        return panel.transform.Find(name).GetComponent<SpriteText>().Text;
    }

    private static T Find<T>() where T : Object
    {
        // Unity returns the first active loaded object of that type, or null when none is loaded.
        return (T)Object.FindObjectOfType(typeof(T));
    }

    private static Stand::GameServer.Account Account()
    {
        // First throws when no account has this name, for instance if Enter has not run in this
        // test.
        return server.Accounts.First(a => a.Username == user);
    }

    private static bool InChest(string id)
    {
        // Looks only at the client's chest; checks on the server's chest go through Account.
        return Game.MyPet.Chest.Slots.Any(s => s.ChestItem.Id == id);
    }

    /// <summary>The pet gets the items (server and client alike), enters crafting and puts them on the table.</summary>
    private static LabCraftingController ToCraftTable(params string[] ids)
    {
        Enter("Lab");
        Go("tap GoToCrafting", "LabCraft");
        foreach (var id in ids)
        {
            // Each item goes to both the server account and the client pet, so both sides hold it
            // before the drag.
            Account().AddItem(id, "ChestItems");
            var item = (ChestItem)ItemsFactory.GetItemByID(id);
            Game.MyPet.AddItem(item);
            // The item's category, cast to a number, names the tab to tap, and the spawned clone
            // is then dragged onto the table.
            Run("tap " + (int)item.Category, "drag " + id + "(Clone) Table");
        }
        var craft = Find<LabCraftingController>();
        // Guards the setup: every id passed in must now be on the table, for example three for
        // J16.
        Assert.Equal(ids.Length, craft.Table.ItemsCount);
        return craft;
    }

    [Fact]
    public void J11_MedalOfACategoryBoughtIsEarnedAndPaid()
    {
        // A new pet starts with 1000 in virtual currency, so the 80-price medal bought below
        // leaves 920.
        Enter("House_Room00");
        var medals = Find<MedalsController>();
        Assert.Equal("Охотник", PanelLabel("nameLabel", medals));
        // The panel opens on the first category's medal; switching to the PvP tab changes the
        // name, price and defence bonus shown.
        Run("tap ShowMedals", "tap MedalsPvP");
        Assert.Equal("Воин", PanelLabel("nameLabel", medals));
        Assert.Equal("80", PanelLabel("priceLabel", medals));
        Assert.Equal("+2", Label("defenceInfoValue"));
        Run("tap BuyMedalButton");
        Until(() => Game.MyPet.HasMedal("medal_warrior"));
        Assert.Equal("Поздравляем, Вы получили медаль", Label("textMessage"));
        Assert.Equal(920, Game.MyPet.Balance.Virtual);
        // Once the medal is owned, its buy button stays disabled, and the server account records
        // it as well.
        Assert.False(medals.buyButton.controlIsEnabled);
        Assert.Contains("medal_warrior", Account().Pet.Medals);
        Run("tap okButton");
    }

    [Fact]
    public void BuyButtonsNeedBothCurrenciesAndAMedalNotYetOwned()
    {
        Enter("Shop");
        var buyItem = GameObject.Find("BuyItemButton").GetComponent<UIButton>();
        var buyMedal = GameObject.Find("BuyMedalButton").GetComponent<UIButton>();
        // One currency is set to zero and the other to 1000, so the cake's buy button stays
        // disabled while the apple's is enabled.
        Game.MyPet.SetBalance(new Money(0, 1000));
        Run("tap FoodItems", "tap food_cake(Clone)");
        Assert.False(buyItem.controlIsEnabled);
        Run("tap food_apple(Clone)");
        Assert.True(buyItem.controlIsEnabled);
        Run("tap medal_tower(Clone)");
        Assert.False(buyMedal.controlIsEnabled);
        Run("tap medal_hunter(Clone)");
        Assert.True(buyMedal.controlIsEnabled);
        // The medal is added directly, with no tap, and the button still disables, so its state
        // follows the pet's medals.
        Game.MyPet.AddMedal(MedalsFactory.GetMedalItemByID("medal_hunter"));
        Assert.False(buyMedal.controlIsEnabled);
    }

    [Fact]
    public void J12_RecipesPanelListsKnownRecipesWithTheirDescriptions()
    {
        Enter("House_Room00");
        Game.MyPet.AddRecipe(new Recipe { ResultItemId = "mount_lamp", SourceItemIds = new List<string> { "res_stone", "res_wood" } });
        Game.MyPet.AddRecipe(new Recipe { ResultItemId = "elixir_health", SourceItemIds = new List<string> { "food_apple", "res_crystal" } });
        // A second recipe for the lamp is added once, however its sources are ordered.
        Game.MyPet.AddRecipe(new Recipe { ResultItemId = "mount_lamp", SourceItemIds = new List<string> { "res_stone", "res_crystal" } });
        Game.MyPet.AddRecipe(new Recipe { ResultItemId = "mount_lamp", SourceItemIds = new List<string> { "res_crystal", "res_stone" } });
        Run("tap ShowRecipes");
        var recipes = Find<CraftRecipesController>();
        var items = recipes.recipeList.GetComponentsInChildren<RecipeListItem>();
        // The entries follow the order the recipes were added, and the first entry's description
        // is shown until another entry is tapped.
        Assert.Equal(new[] { "mount_lamp", "elixir_health", "mount_lamp" }, items.Select(i => i.recipe.ResultItemId));
        Assert.Equal("Лампа: дерево и камень", recipes.recipesDescription.Text);
        items[1].Tap();
        Assert.Equal("Эликсир здоровья: кристалл и яблоко", recipes.recipesDescription.Text);
    }

    [Fact]
    public void J13_ShopItemBoughtOnlyWhenConfirmedGoesToChestAndBalance()
    {
        Enter("Shop");
        Run("tap ResoursesItems", "tap res_stone(Clone)");
        Assert.Equal("Камень", PanelLabel("nameLabel", Find<ShopController>()));
        // Declining and then waiting shows that nothing is bought without the yes button.
        Run("tap BuyItemButton", "tap noButton", "wait 10");
        Assert.False(InChest("res_stone"));
        Run("tap BuyItemButton", "tap yesButton");
        Until(() => InChest("res_stone"));
        Assert.Equal("Вы купили Камень за 3 золотых монет!", Label("textMessage"));
        // Paying 3 coins out of the starting 1000 leaves 997.
        Assert.Equal("997", Label("virtLabel"));
        Assert.Contains(Account().Pet.Chest, c => c.Id == "res_stone");
        Run("tap okButton");
    }

    [Fact]
    public void J14_BankListsProductsAndBillingLeavesThePurchaseUnpaid()
    {
        Enter("Bank");
        Run("tap AddMoney");
        var bank = Find<PurchasePanel>();
        var products = bank.scrollList.GetComponentsInChildren<PurchaseItem>();
        Assert.Equal(new[] { "1 кристалл", "10 кристаллов", "20 кристаллов" }, products.Select(p => p.buyLabel.Text));
        Assert.Equal("0.99$", products[0].buyButton.Text);
        // The billing result is read from Console output, so Out is swapped for a StringWriter
        // only around the tap and put back before any assert runs.
        var output = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        Run("tap BuyProductButton", "wait 10");
        Console.SetOut(output);
        Assert.Contains("[billing] unpaid: com.dranera.onecrystal", log.ToString());
        // No message appears and the real balance stays at 10, so nothing was credited.
        Assert.True(string.IsNullOrEmpty(bank.messageLabel.Text));
        Assert.Equal(10, Game.MyPet.Balance.Real);
    }

    [Fact]
    public void J16_TwoItemsCraftedByARuleOthersNotAndADoubleTapReturnsOne()
    {
        var craft = ToCraftTable("res_stone", "res_wood", "food_apple");
        // Apple and wood match no rule, so the drag leaves all three items on the table.
        Run("drag food_apple(Clone) res_wood(Clone)", "wait 10");
        Assert.Equal(3, craft.Table.ItemsCount);
        // Two taps on the same item send it back to the chest, leaving two items on the table.
        Run("tap food_apple(Clone)", "tap food_apple(Clone)");
        Assert.Equal(2, craft.Table.ItemsCount);
        Assert.True(InChest("food_apple"));
        // Stone and wood match the lamp rule: both leave the table, the recipe becomes known, and
        // the lamp lands in the client and server chests.
        Run("drag res_stone(Clone) res_wood(Clone)");
        Until(() => InChest("mount_lamp"));
        Assert.Equal(0, craft.Table.ItemsCount);
        Assert.Contains(Game.MyPet.Recipies, r => r.ResultItemId == "mount_lamp");
        Assert.Equal("Лампа: дерево и камень", Label("recipesDescription"));
        Assert.Contains(Account().Pet.Chest, c => c.Id == "mount_lamp");
        Run("tap okButton");
        Go("tap ReturnToLab", "Lab");
    }

    [Fact]
    public void CraftingNeedsMoreEnergyThanTheRuleAndSpendsIt()
    {
        var craft = ToCraftTable("res_stone", "res_wood");
        // The rule costs 5 and the energy must be above it. At 5 the craft is refused and both
        // items stay on the table; at 6 it goes through and spends 5, leaving 1.
        Game.MyPet.Energy = 5;
        Run("drag res_stone(Clone) res_wood(Clone)", "wait 10");
        Assert.Equal("Недостаточно энергии. Необходимо более 5", Label("textMessage"));
        Assert.Equal(2, craft.Table.ItemsCount);
        Run("tap okButton");
        Game.MyPet.Energy = 6;
        Run("drag res_stone(Clone) res_wood(Clone)");
        Until(() => InChest("mount_lamp"));
        Assert.Equal(1, Game.MyPet.Energy);
        Run("tap okButton");
    }

    [Fact]
    public void J18_SkillPickedShowsCostAndManaIsLearnedThenLevelledUp()
    {
        Enter("Training");
        var training = Find<UITrainingController>();
        // A new pet at level 1 can learn the skill for 50, which takes the balance from 1000 to
        // 950.
        Run("tap skill_cross");
        Assert.Equal("КРЕСТ", PanelLabel("nameLabel", training));
        Assert.Equal("Цена: 50   Уровень пета: 1", PanelLabel("costLevelLabel", training));
        Assert.Equal("x 6", PanelLabel("redInfoValue", training.redInfo));
        Assert.Equal("Изучить", training.learnButton.Text);
        Run("tap LearnButton");
        Until(() => Game.MyPet.LearnedSkills.GetSkillById("skill_cross") != null);
        Assert.Equal("1", Label("skill_crossLevel"));
        Assert.Equal("950", Label("virtLabel"));
        Assert.Equal("Улучшить", training.learnButton.Text);
        // Raising the skill to level 2 costs 100 (950 to 850); the next level asks for pet level
        // 4, and the button is then disabled.
        Run("tap LearnButton");
        Until(() => Game.MyPet.LearnedSkills.GetSkillById("skill_cross").SkillLevel == 2);
        Assert.Equal(2, Account().Pet.Skills.Single().Level);
        Assert.Equal("850", Label("virtLabel"));
        Assert.Equal("Цена: 200   Уровень пета: 4", PanelLabel("costLevelLabel", training));
        Assert.False(training.learnButton.controlIsEnabled);
    }
}
