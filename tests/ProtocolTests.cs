/*
 * Sends each data-contract type through DataContractsSerializer and back, then compares the copy
 * with the original field by field. Three sources feed one theory. RegisteredTypes gives a filled
 * instance per DataContractsCodes key. Subtypes puts each entity subtype and a DateTimeDTO inside
 * an InventoryUpdateActionDTO. EnumValues gives every value of the enums the DTOs carry. The
 * theory calls the generic serializer methods by reflection with each object's runtime type, and
 * AssertSame walks both object graphs together, building a path that names the first field that
 * differs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using renbeMex.iPet.Common.DataContracts;
using renbeMex.iPet.Common.Serialization;
using Xunit;

/// <summary>
/// J24: DTOs sent through DataContractsSerializer come back with the same fields and types.
/// </summary>
public class ProtocolTests
{
    /// <summary>
    /// Hit points and each stone count differ, so a value read into the wrong field shows up as a
    /// mismatch.
    /// </summary>
    static FighterStatsDTO Stats(short hp) { return new FighterStatsDTO { HitPoints = hp, RedStones = 1, GreenStones = 2, BlueStones = 3 }; }

    /// <summary>
    /// Fills every field, nested lists included. Chest mixes a ChestItemDTO with a RecipeItemDTO,
    /// so the list has to keep each element's own type.
    /// </summary>
    static PetDTO Pet()
    {
        return new PetDTO {
            Id = "p1", Nickname = "Rex", Genome = "_1_2_3_4", Experience = 120, VirtualMoney = 50, RealMoney = 5, UserId = "u1",
            Chest = new List<ChestItemDTO> { new ChestItemDTO { Id = "c1", ItemsCount = 3 },
                new RecipeItemDTO { Id = "r1", ItemsCount = 1, Recipe = Recipe() } },
            Bag = new List<RigItemDTO> { new RigItemDTO { Id = "b1", SlotIndex = 2 } },
            Rigging = new List<RigItemDTO> { new RigItemDTO { Id = "g1", SlotIndex = 1 } },
            House = new List<HouseItemDTO> { new HouseItemDTO { Id = "h1", RoomIndex = 1, SlotIndex = 4 } },
            Skills = new List<SkillDTO> { new SkillDTO { Id = "s1", Level = 2 } },
            Recipes = new List<CraftingRecipeDTO> { Recipe() },
            Medals = new List<string> { "m1", "m2" }
        };
    }

    /// <summary>
    /// Builds a new object on each call, so no two DTOs share an instance.
    /// </summary>
    static CraftingRecipeDTO Recipe() { return new CraftingRecipeDTO { SourceItemIds = new List<string> { "a", "b" }, ResultItemId = "c" }; }

    /// <summary>
    /// Two entries of different types under string keys.
    /// </summary>
    static ContextDataDTO Context()
    {
        var context = new ContextDataDTO();
        context["point"] = new PointDTO { X = 3, Y = 7 };
        context["count"] = new GenericTypeDTO<int>(9);
        return context;
    }

    /// <summary>
    /// Every type PhotonServer.Initialize registers, keyed by its DataContractsCodes value.
    /// </summary>
    public static IEnumerable<object[]> RegisteredTypes()
    {
        // A duplicate key would make the collection initialiser throw, so each code appears once.
        // The InventoryUpdateActionDTO context holds one GenericTypeDTO each for byte, short, int,
        // long, string, bool and DateTime, plus a PointDTO.
        var dtos = new Dictionary<DataContractsCodes, object> {
            { DataContractsCodes.RegistrationRequestDTO, new RegistrationRequestDTO { Username = "user", Password = "pw", Email = "a@b.c", FacebookAccessToken = "t", RegistrationMode = RegistrationMode.Application } },
            { DataContractsCodes.LoginRequestDTO, new LoginRequestDTO { Email = "a@b.c", Password = "pw", FacebookAccessToken = "t", LoginMode = LoginMode.Application } },
            { DataContractsCodes.UserDTO, new UserDTO { Id = "u1", Email = "a@b.c", Username = "user", FacebookId = 42 } },
            { DataContractsCodes.PetDTO, Pet() },
            { DataContractsCodes.DateTimeDTO, new DateTimeDTO(new DateTime(2024, 5, 6, 7, 8, 9)) },
            { DataContractsCodes.InventoryUpdateActionDTO, new InventoryUpdateActionDTO { ActionType = UpdateActionType.Add, Source = InventoryItemSource.Chest,
                ItemDTO = new ChestItemDTO { Id = "c1", ItemsCount = 2 },
                Context = new List<AbstractTypeDTO> { new GenericTypeDTO<byte>(1), new GenericTypeDTO<short>(2), new GenericTypeDTO<int>(3), new GenericTypeDTO<long>(4),
                    new GenericTypeDTO<string>("s"), new GenericTypeDTO<bool>(true), new GenericTypeDTO<DateTime>(new DateTime(2020, 1, 2)), new PointDTO { X = 1, Y = 2 } } } },
            { DataContractsCodes.BattleStateDTO, new BattleStateDTO { ClientStats = Stats(10), EnemyStats = Stats(20), EnemyPet = Pet(),
                Match3Grid = new[] { BattleObjectKind.Skull, BattleObjectKind.RedStone, BattleObjectKind.BlueStone } } },
            { DataContractsCodes.CollectBattleObjectsDTO, new CollectBattleObjectsDTO { ClientStats = Stats(10), EnemyStats = Stats(20),
                BattleObjectsSwap = new BattleObjectsSwapDTO { X1 = 1, Y1 = 2, X2 = 3, Y2 = 4 } } },
            { DataContractsCodes.BattleObjectsSwap, new BattleObjectsSwapDTO { X1 = 1, Y1 = 2, X2 = 3, Y2 = 4 } },
            { DataContractsCodes.SkillDTO, new SkillDTO { Id = "s1", Level = 3 } },
            { DataContractsCodes.UseBattleSkillDTO, new UseBattleSkillDTO { ClientStats = Stats(10), EnemyStats = Stats(20), Skill = new SkillDTO { Id = "s1", Level = 1 }, ContextData = Context() } },
            { DataContractsCodes.GeoLocationDTO, new GeoLocationDTO { Longitude = 37.6173m, Latitude = 55.7558m } },
            { DataContractsCodes.LabGameStatisticsDTO, new LabGameStatisticsDTO {
                DayTopPlayers = new List<LabGameRatingDTO> { new LabGameRatingDTO { Position = 1, Pet = Pet(), Points = 300 } },
                MonthTopPlayers = new List<LabGameRatingDTO> { new LabGameRatingDTO { Position = 2, Pet = Pet(), Points = 900 } } } },
            { DataContractsCodes.BattleStatisticsDTO, new BattleStatisticsDTO {
                DayTopFighters = new List<BattleRatingDTO> { new BattleRatingDTO { Position = 1, Pet = Pet(), ELO = 1500 } },
                TopFighters = new List<BattleRatingDTO> { new BattleRatingDTO { Position = 3, Pet = Pet(), ELO = 1700 } } } },
            { DataContractsCodes.ContextDataDTO, Context() },
            { DataContractsCodes.CraftingRecipeDTO, Recipe() },
            { DataContractsCodes.PurchaseDTO, new PurchaseDTO { ProductId = "gold", Title = "Gold", Description = "d", ProductType = ProductType.VirtualMoney, Price = 0.99f } },
            { DataContractsCodes.ProductDTO, new ProductDTO { Id = "pr1", Type = ProductType.VirtualMoney, Content = new GenericTypeDTO<int>(100) } },
            { DataContractsCodes.BattleStatsDTO, new BattleStatsDTO { ClientStats = Stats(10), EnemyStats = Stats(20) } },
            { DataContractsCodes.UseBattleItemDTO, new UseBattleItemDTO { ClientStats = Stats(10), EnemyStats = Stats(20), ItemId = "e1" } }
        };
        // Each pair becomes the (label, dto) arguments the theory takes, and the code's name
        // labels any failure.
        return dtos.Select(pair => new object[] { pair.Key, pair.Value });
    }

    /// <summary>
    /// Each entity subtype behind a GenericEntityDTO field, and a DateTimeDTO behind an AbstractTypeDTO.
    /// </summary>
    public static IEnumerable<object[]> Subtypes()
    {
        // Typed as GenericEntityDTO<string>, so each element is a subtype. Each is stored in
        // ItemDTO and must come back as the same subclass, which AssertSame checks by exact type.
        var entities = new GenericEntityDTO<string>[] { new UserDTO { Id = "u1" }, Pet(), new RigItemDTO { Id = "g1", SlotIndex = 1 },
            new ChestItemDTO { Id = "c1", ItemsCount = 2 }, new RecipeItemDTO { Id = "r1", ItemsCount = 1, Recipe = Recipe() },
            new HouseItemDTO { Id = "h1", RoomIndex = 1, SlotIndex = 2 }, new SkillDTO { Id = "s1", Level = 1 }, new ProductDTO { Id = "pr1" } };
        foreach (var entity in entities)
        {
            // The runtime type's name is the label, so a failure names the subtype.
            yield return new object[] { entity.GetType().Name, new InventoryUpdateActionDTO { Source = InventoryItemSource.Rigging, ItemDTO = entity } };
        }
        // A DateTimeDTO inside the AbstractTypeDTO list must likewise come back as a DateTimeDTO.
        yield return new object[] { "DateTimeDTO", new InventoryUpdateActionDTO { Context = new List<AbstractTypeDTO> { new DateTimeDTO(new DateTime(2021, 3, 4)) } } };
    }

    /// <summary>
    /// Every value of each 003 enum, in the DTO field that carries it.
    /// </summary>
    public static IEnumerable<object[]> EnumValues()
    {
        // Enum.GetValues lists each defined value, so a value added to one of these enums is
        // covered without changing this method.
        foreach (RegistrationMode v in Enum.GetValues(typeof(RegistrationMode)))
        {
            yield return new object[] { v, new RegistrationRequestDTO { RegistrationMode = v } };
        }
        foreach (LoginMode v in Enum.GetValues(typeof(LoginMode)))
        {
            yield return new object[] { v, new LoginRequestDTO { LoginMode = v } };
        }
        foreach (UpdateActionType v in Enum.GetValues(typeof(UpdateActionType)))
        {
            yield return new object[] { v, new InventoryUpdateActionDTO { ActionType = v } };
        }
        foreach (InventoryItemSource v in Enum.GetValues(typeof(InventoryItemSource)))
        {
            yield return new object[] { v, new InventoryUpdateActionDTO { Source = v } };
        }
        foreach (ProductType v in Enum.GetValues(typeof(ProductType)))
        {
            yield return new object[] { v, new PurchaseDTO { ProductType = v } };
            // ProductType is carried by two DTOs, so each of its values is checked in both.
            yield return new object[] { v, new ProductDTO { Id = "pr1", Type = v } };
        }
        // All BattleObjectKind values go into one grid array, under a single label.
        yield return new object[] { "BattleObjectKind", new BattleStateDTO { Match3Grid = (BattleObjectKind[])Enum.GetValues(typeof(BattleObjectKind)) } };
    }

    [Theory]
    [MemberData(nameof(RegisteredTypes))]
    [MemberData(nameof(Subtypes))]
    [MemberData(nameof(EnumValues))]
    public void RoundTripKeepsFieldsAndTypes(object label, object dto)
    {
        var type = dto.GetType();
        // MakeGenericMethod with the runtime type makes the call as if it were written with that
        // type, so one theory serves every DTO. The methods are static, so Invoke gets null as the
        // target.
        var bytes = typeof(DataContractsSerializer).GetMethod("SerializeDataContract").MakeGenericMethod(type).Invoke(null, new[] { dto });
        // The serialized result is passed back as it came, whatever its type.
        var back = typeof(DataContractsSerializer).GetMethod("DeserializeDataContract").MakeGenericMethod(type).Invoke(null, new[] { bytes });
        AssertSame(dto, back, label.ToString());
    }

    static void AssertSame(object expected, object actual, string path)
    {
        // Strings and value types (enums, DateTime, decimal, structs) are compared with Equals. A
        // string has to be handled here, because the IEnumerable branch below would otherwise
        // compare it char by char.
        if (expected == null || expected is string || expected is ValueType)
        {
            Assert.True(Equals(expected, actual), path + ": " + expected + " != " + actual);
        }
        else if (expected is IDictionary)
        {
            // Dictionaries are tested before IEnumerable, so entries are matched by key rather
            // than by order. For Dictionary and Hashtable, a key missing from actual reads back as
            // null through this indexer, which fails unless the expected value is null too.
            var dictionary = (IDictionary)actual;
            Assert.Equal(((IDictionary)expected).Count, dictionary.Count);
            foreach (DictionaryEntry entry in (IDictionary)expected)
            {
                AssertSame(entry.Value, dictionary[entry.Key], path + "[" + entry.Key + "]");
            }
        }
        else if (expected is IEnumerable)
        {
            // Lists must match in count, and element by element in order.
            var items = ((IEnumerable)actual).Cast<object>().ToList();
            var expectedItems = ((IEnumerable)expected).Cast<object>().ToList();
            Assert.Equal(expectedItems.Count, items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                AssertSame(expectedItems[i], items[i], path + "[" + i + "]");
            }
        }
        else
        {
            // Exact runtime types must match, so a RecipeItemDTO read back as a ChestItemDTO fails
            // here. For the PetDTO entry, a path grows to names such as
            // PetDTO.Chest[1].Recipe.ResultItemId.
            Assert.True(actual != null && expected.GetType() == actual.GetType(), path + ": " + expected.GetType().Name + " read back as " + actual);
            // Indexers are skipped because GetValue on them would need an index argument. Every
            // other public property is compared recursively.
            foreach (var property in expected.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0))
            {
                AssertSame(property.GetValue(expected), property.GetValue(actual), path + "." + property.Name);
            }
        }
    }
}
