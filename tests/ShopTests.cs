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
    private static readonly Stand::GameServer.Server server = new Stand::GameServer.Server();
    private static string user;

    /// <summary>The player quits (singletons, location, pet, dialogs, last location) and is unhooked.</summary>
    public void Dispose()
    {
        Host.Quit();
        Array.ForEach(Object.FindObjectsOfType(typeof(BaseSingleton)), singleton => Object.Destroy(((Component)singleton).gameObject));
        Game.CurrentLocation?.Dispose();
        Game.CurrentLocation = null;
        Game.MyPet = null;
        Game.LastLocationName = LocationNames.Unknown;
        Array.ForEach(MessageBox.GetQueue(), box => box.Close());
        Player.Program.Frames(1);
        Host.LoadScene = null;
    }

    /// <summary>A fresh start of the player; a new user registers and takes a pet, which then goes to location.</summary>
    private static void NewPet(string location = "House_Room00")
    {
        if (server.Port == 0)
            server.Start(0);
        Player.Scenes.ServerAddress = "127.0.0.1:" + server.Port;
        Host.LoadScene = Player.Scenes.Load;
        Host.LoadAsset = Player.Assets.Load;
        Host.PrefsPath = Path.Combine(Path.GetTempPath(), "ipet-shop-" + Guid.NewGuid() + ".json");
        Application.LoadLevel("FirstScene");
        Player.Program.Frames(1);
        Until(() => Application.loadedLevelName == "Start");
        Until(() => PhotonServer.Instance.CurrentState.StateType == renbeMex.iPet.Client.Networking.StateType.Connected);
        user = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
        Run("type regUserName " + user, "type regEmail " + user + "@mail.ru", "type regPass 123", "type regPassConfirm 123");
        Go("tap ServerRegister", "PetSelection");
        Go("tap SelectPet", "House_Room00");
        if (location != "House_Room00")
        {
            Go("tap BackToMainMenu", "Map");
            Go("tap " + location, location);
        }
    }

    private static void Go(string command, string scene)
    {
        Run(command);
        Until(() => Application.loadedLevelName == scene);
        Run("wait 2");
    }

    private static string Label(string name, Component panel = null) =>
        (panel == null ? GameObject.Find(name).transform : panel.transform.Find(name)).GetComponent<SpriteText>().Text;

    private static T Find<T>() where T : Object => (T)Object.FindObjectOfType(typeof(T));
    private static Stand::GameServer.Account Account() => server.Accounts.First(a => a.Username == user);
    private static bool InChest(string id) => Game.MyPet.Chest.Slots.Any(s => s.ChestItem.Id == id);

    /// <summary>The pet gets the items (server and client alike), enters crafting and puts them on the table.</summary>
    private static LabCraftingController ToCraftTable(params string[] ids)
    {
        NewPet("Lab");
        Go("tap GoToCrafting", "LabCraft");
        foreach (var id in ids)
        {
            Account().AddItem(id, "ChestItems");
            var item = (ChestItem)ItemsFactory.GetItemByID(id);
            Game.MyPet.AddItem(item);
            Run("tap " + (int)item.Category, "drag " + id + "(Clone) Table");
        }
        var craft = Find<LabCraftingController>();
        Assert.Equal(ids.Length, craft.Table.ItemsCount);
        return craft;
    }

    [Fact]
    public void J11_MedalOfACategoryBoughtIsEarnedAndPaid()
    {
        NewPet();
        var medals = Find<MedalsController>();
        Assert.Equal("Охотник", Label("nameLabel", medals));
        Run("tap ShowMedals", "tap MedalsPvP");
        Assert.Equal("Воин", Label("nameLabel", medals));
        Assert.Equal("80", Label("priceLabel", medals));
        Assert.Equal("+2", Label("defenceInfoValue"));
        Run("tap BuyMedalButton");
        Until(() => Game.MyPet.HasMedal("medal_warrior"));
        Assert.Equal("Поздравляем, Вы получили медаль", Label("textMessage"));
        Assert.Equal(920, Game.MyPet.Balance.Virtual);
        Assert.False(medals.buyButton.controlIsEnabled);
        Assert.Contains("medal_warrior", Account().Pet.Medals);
        Run("tap okButton");
    }

    [Fact]
    public void BuyButtonsNeedBothCurrenciesAndAMedalNotYetOwned()
    {
        NewPet("Shop");
        var buyItem = GameObject.Find("BuyItemButton").GetComponent<UIButton>();
        var buyMedal = GameObject.Find("BuyMedalButton").GetComponent<UIButton>();
        Game.MyPet.SetBalance(new Money(0, 1000));
        Run("tap FoodItems", "tap food_cake(Clone)");
        Assert.False(buyItem.controlIsEnabled);
        Run("tap food_apple(Clone)");
        Assert.True(buyItem.controlIsEnabled);
        Run("tap medal_tower(Clone)");
        Assert.False(buyMedal.controlIsEnabled);
        Run("tap medal_hunter(Clone)");
        Assert.True(buyMedal.controlIsEnabled);
        Game.MyPet.AddMedal(MedalsFactory.GetMedalItemByID("medal_hunter"));
        Assert.False(buyMedal.controlIsEnabled);
    }

    [Fact]
    public void J12_RecipesPanelListsKnownRecipesWithTheirDescriptions()
    {
        NewPet();
        Game.MyPet.AddRecipe(new Recipe { ResultItemId = "mount_lamp", SourceItemIds = new List<string> { "res_stone", "res_wood" } });
        Game.MyPet.AddRecipe(new Recipe { ResultItemId = "elixir_health", SourceItemIds = new List<string> { "food_apple", "res_crystal" } });
        Run("tap ShowRecipes");
        var recipes = Find<CraftRecipesController>();
        var items = recipes.recipeList.GetComponentsInChildren<RecipeListItem>();
        Assert.Equal(new[] { "mount_lamp", "elixir_health" }, items.Select(i => i.recipe.ResultItemId));
        Assert.Equal("Лампа: дерево и камень", recipes.recipesDescription.Text);
        items[1].Tap();
        Assert.Equal("Эликсир здоровья: кристалл и яблоко", recipes.recipesDescription.Text);
    }

    [Fact]
    public void J13_ShopItemBoughtOnlyWhenConfirmedGoesToChestAndBalance()
    {
        NewPet("Shop");
        Run("tap ResoursesItems", "tap res_stone(Clone)");
        Assert.Equal("Камень", Label("nameLabel", Find<ShopController>()));
        Run("tap BuyItemButton", "tap noButton", "wait 10");
        Assert.False(InChest("res_stone"));
        Run("tap BuyItemButton", "tap yesButton");
        Until(() => InChest("res_stone"));
        Assert.Equal("Вы купили Камень за 3 золотых монет!", Label("textMessage"));
        Assert.Equal("997", Label("virtLabel"));
        Assert.Contains(Account().Pet.Chest, c => c.Id == "res_stone");
        Run("tap okButton");
    }

    [Fact]
    public void J14_BankListsProductsAndBillingLeavesThePurchaseUnpaid()
    {
        NewPet("Bank");
        Run("tap AddMoney");
        var bank = Find<PurchasePanel>();
        var products = bank.scrollList.GetComponentsInChildren<PurchaseItem>();
        Assert.Equal(new[] { "1 кристалл", "10 кристаллов", "20 кристаллов" }, products.Select(p => p.buyLabel.Text));
        Assert.Equal("0.99$", products[0].buyButton.Text);
        var output = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        Run("tap BuyProductButton", "wait 10");
        Console.SetOut(output);
        Assert.Contains("[billing] unpaid: com.dranera.onecrystal", log.ToString());
        Assert.True(string.IsNullOrEmpty(bank.messageLabel.Text));
        Assert.Equal(10, Game.MyPet.Balance.Real);
    }

    [Fact]
    public void J16_TwoItemsCraftedByARuleOthersNotAndADoubleTapReturnsOne()
    {
        var craft = ToCraftTable("res_stone", "res_wood", "food_apple");
        Run("drag food_apple(Clone) res_wood(Clone)", "wait 10");
        Assert.Equal(3, craft.Table.ItemsCount);
        Run("tap food_apple(Clone)", "tap food_apple(Clone)");
        Assert.Equal(2, craft.Table.ItemsCount);
        Assert.True(InChest("food_apple"));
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
        NewPet("Training");
        var training = Find<UITrainingController>();
        Run("tap skill_cross");
        Assert.Equal("КРЕСТ", Label("nameLabel", training));
        Assert.Equal("Цена: 50   Уровень пета: 1", Label("costLevelLabel", training));
        Assert.Equal("x 6", Label("redInfoValue", training.redInfo));
        Assert.Equal("Изучить", training.learnButton.Text);
        Run("tap LearnButton");
        Until(() => Game.MyPet.LearnedSkills.GetSkillById("skill_cross") != null);
        Assert.Equal("1", Label("skill_crossLevel"));
        Assert.Equal("950", Label("virtLabel"));
        Assert.Equal("Улучшить", training.learnButton.Text);
        Run("tap LearnButton");
        Until(() => Game.MyPet.LearnedSkills.GetSkillById("skill_cross").SkillLevel == 2);
        Assert.Equal(2, Account().Pet.Skills.Single().Level);
        Assert.Equal("850", Label("virtLabel"));
        Assert.Equal("Цена: 200   Уровень пета: 4", Label("costLevelLabel", training));
        Assert.False(training.learnButton.controlIsEnabled);
    }
}
