/*
 * Loads game configuration from JSON text assets under Unity's Resources folder and defines the
 * types that JSON is read into. Each ConfigReader loader loads a TextAsset by path and
 * deserializes its bytes with JsonFx. Most loaders log and return null when the asset is missing;
 * the level stats, mobs and audio loaders throw instead. Two loaders post-process their result:
 * drop entries are reordered by value, and each crafting rule's source IDs are sorted so that
 * CraftingConfig.FindRule can match them by concatenation. PetPartsConfig picks a parts array by
 * age and gender, then indexes into it with the pet's genom IDs.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// The class has no fields, so every call loads and parses its asset again; callers that need a
/// config often should keep the returned object.
/// </summary>
public class ConfigReader
{
    /// <summary>
    /// fileName is appended to "Locations/" to form a Resources path, which Resources.Load expects
    /// without a file extension; a missing asset logs an error and yields null.
    /// </summary>
    public static LocationConfig LoadLocation(string fileName) {
        TextAsset textAsset = Resources.Load("Locations/" + fileName, typeof(TextAsset)) as TextAsset;
        if (textAsset == null) {
            Debug.LogError("Could not find location " + fileName);
            return null;
        }

        // The raw bytes are wrapped in a MemoryStream for JsonFx's JsonReader; the direct cast on
        // the next line throws if Deserialize returns another type.
        JsonReader reader = new JsonReader(new MemoryStream(textAsset.bytes));
        LocationConfig loadConfig = (LocationConfig)reader.Deserialize(typeof(LocationConfig));

        return loadConfig;
    }

    public static HouseInfo LoadHouse() {
        TextAsset textAsset = Resources.Load("Configs/House", typeof(TextAsset)) as TextAsset;
        if (textAsset == null) {
            Debug.LogError("Could not find house configuration ");
            return null;
        }
        JsonReader reader = new JsonReader(new MemoryStream(textAsset.bytes));
        HouseInfo loadConfig = (HouseInfo)reader.Deserialize(typeof(HouseInfo));
        return loadConfig;
    }

    public static ItemsConfig LoadItems() {
        TextAsset textAsset = Resources.Load("Configs/Items", typeof(TextAsset)) as TextAsset;
        if (textAsset == null) {
            Debug.LogError("Could not find Items config.");
            return null;
        }
        JsonReader reader = new JsonReader(new MemoryStream(textAsset.bytes));
        ItemsConfig loadConfig = (ItemsConfig)reader.Deserialize(typeof(ItemsConfig));
        return loadConfig;
    }

    public static MedalsConfig LoadMedals() {
        TextAsset textAsset = Resources.Load("Configs/MedalsConfig", typeof(TextAsset)) as TextAsset;
        if (textAsset == null) {
            Debug.LogError("Could not find medals config.");
            return null;
        }
        JsonReader reader = new JsonReader(new MemoryStream(textAsset.bytes));
        MedalsConfig loadConfig = (MedalsConfig)reader.Deserialize(typeof(MedalsConfig));
        return loadConfig;
    }

    /// <summary>
    /// Unlike the null-returning loaders, a missing asset is treated as fatal here: after logging,
    /// a FileNotFoundException carrying the resource path is thrown, so callers never receive null.
    /// </summary>
    public static LevelDependentStatsConfig LoadLevelDependentStatsConfig() {
        TextAsset textAsset = Resources.Load("Configs/LevelDependentStatsConfig", typeof(TextAsset)) as TextAsset;
        if (textAsset == null)
        {
            Debug.LogError("Could not find LevelDependentStatsConfig.");
            throw new FileNotFoundException(string.Empty, "Configs/LevelDependentStatsConfig");
        }
        JsonReader reader = new JsonReader(new MemoryStream(textAsset.bytes));
        LevelDependentStatsConfig config = (LevelDependentStatsConfig)reader.Deserialize(typeof(LevelDependentStatsConfig));
        return config;
    }
    
    public static RigSlotsConfig LoadRigSlotsConfig() {
        TextAsset textAsset = Resources.Load("Configs/RigSlotsConfig", typeof(TextAsset)) as TextAsset;
        if (textAsset == null)
        {
            Debug.LogError("Could not find rig slots config.");
            return null;
        }
        JsonReader reader = new JsonReader(new MemoryStream(textAsset.bytes));
        // Using 'as' here turns a result of another type into null instead of throwing, which
        // differs from the casting loaders.
        return reader.Deserialize(typeof(RigSlotsConfig)) as RigSlotsConfig;
    }

    public static SkillsConfig LoadSkillsConfig() {
        TextAsset textAsset = Resources.Load("Configs/SkillsConfig", typeof(TextAsset)) as TextAsset;
        if (textAsset == null) {
            Debug.LogError("Could not find skills config.");
            return null;
        }
        JsonReader reader = new JsonReader(new MemoryStream(textAsset.bytes));
        return reader.Deserialize(typeof(SkillsConfig)) as SkillsConfig;
    }

    public static DropConfig LoadDropConfig() {
        TextAsset textAsset = Resources.Load("Configs/DropConfig", typeof(TextAsset)) as TextAsset;
        if (textAsset == null) {
            Debug.LogError("Could not find drop config.");
            return null;
        }

        JsonReader reader = new JsonReader(new MemoryStream(textAsset.bytes));
        DropConfig loadConfig = (DropConfig)reader.Deserialize(typeof(DropConfig));
        // Returns a new dictionary ordered by ascending value, not the deserialized instance; see
        // SortByValue.
        return loadConfig.SortByValue();
    }

    public static BonusesConfig LoadBonusesConfig() {
        TextAsset textAsset = Resources.Load("Configs/BonusesConfig", typeof(TextAsset)) as TextAsset;
        if (textAsset == null) {
            Debug.LogError("Could not find bonuses config.");
            return null;
        }

        JsonReader reader = new JsonReader(new MemoryStream(textAsset.bytes));
        BonusesConfig loadConfig = (BonusesConfig)reader.Deserialize(typeof(BonusesConfig));
        return loadConfig;
    }
    
    public static PetPartsConfig LoadPetConfig() {
        TextAsset textAsset = Resources.Load("Configs/PartsConfig", typeof(TextAsset)) as TextAsset;
        if (textAsset == null) {
            Debug.LogError("Could not find parts config.");
            return null;
        }

        JsonReader reader = new JsonReader(new MemoryStream(textAsset.bytes));
        PetPartsConfig loadConfig = (PetPartsConfig)reader.Deserialize(typeof(PetPartsConfig));
        return loadConfig;
    }

    public static AnimationsConfig LoadAnimationsConfig() {
        TextAsset textAsset = Resources.Load("Configs/AnimsConfig", typeof(TextAsset)) as TextAsset;
        if (textAsset == null)
        {
            Debug.LogError("Could not find animations config.");
            return null;
        }

        JsonReader reader = new JsonReader(new MemoryStream(textAsset.bytes));
        AnimationsConfig loadConfig = (AnimationsConfig)reader.Deserialize(typeof(AnimationsConfig));
        return loadConfig;
    }

    public static CraftingConfig LoadCraftingConfig() {
        TextAsset textAsset = Resources.Load("Configs/CraftingConfig", typeof(TextAsset)) as TextAsset;
        if (textAsset == null) {
            Debug.LogError("Could not find Crafting config.");
            return null;
        }
        JsonReader reader = new JsonReader(new MemoryStream(textAsset.bytes));
        CraftingConfig loadConfig = (CraftingConfig)reader.Deserialize(typeof(CraftingConfig));
        // Each rule's source IDs are sorted in place with the same default string comparison that
        // FindRule applies to its query, so a rule stored as ["b","a"] still matches a lookup for
        // ["a","b"].
        foreach (var craftingRule in loadConfig.value.CraftingRules) {
            craftingRule.SourceItemIds.Sort();
        }
        // Rules are then ordered ordinally by their first source ID after the sort above; each
        // rule needs at least one source ID, because the comparer reads index 0.
        loadConfig.value.CraftingRules.Sort(new CraftingRule.SortByName());
        return loadConfig;
    }

    /// <summary>
    /// A missing Mobs asset throws FileLoadException without logging first; the generic
    /// Deserialize&lt;T&gt; overload replaces the cast that the other loaders use.
    /// </summary>
    public static MobsConfig LoadMobsConfig() {
        TextAsset textAsset = Resources.Load("Configs/MobsConfig", typeof(TextAsset)) as TextAsset;
        if (textAsset == null) {
            throw new FileLoadException("Could not find Mobs config.");
        }
        JsonReader reader = new JsonReader(new MemoryStream(textAsset.bytes));
        var loadConfig = reader.Deserialize<MobsConfig>();
        return loadConfig;
    }

    /// <summary>
    /// Returns the asset's text exactly as stored; there is no null check, so a missing asset ends
    /// in a NullReferenceException on .text instead of a logged error.
    /// </summary>
    public static string ReadClientVersion()
    {
        TextAsset textAsset = (TextAsset)Resources.Load("Configs/ClientVersion", typeof(TextAsset));
        return textAsset.text;
    }

    /// <summary>
    /// Like LoadMobsConfig, a missing asset throws FileLoadException instead of returning null.
    /// </summary>
    public static AudioConfig LoadAudioConfig() {
        TextAsset textAsset = Resources.Load("Configs/AudioConfig", typeof(TextAsset)) as TextAsset;
        if (textAsset == null)
        {
            throw new FileLoadException("Could not find Audio  config.");
        }
        JsonReader reader = new JsonReader(new MemoryStream(textAsset.bytes));
        var loadConfig = reader.Deserialize<AudioConfig>();
        return loadConfig;
    }
}

/// <summary>
/// _id and value follow the shape of the JSON document, with the rules nested under
/// value.CraftingRules.
/// </summary>
public class CraftingConfig {
    public string _id { get; set; }
    public CraftingRulesValue value { get; set; }

    /// <summary>
    /// Sorts sourceIds in place (so the caller's list is reordered) and concatenates them with no
    /// separator into a key. It then rebuilds the same kind of key from each rule's stored
    /// SourceItemIds and returns the first rule whose key is equal, or null if none is. Example:
    /// ["b","a"] becomes "ab" and matches a rule holding ["a","b"]. This relies on
    /// LoadCraftingConfig having sorted each rule's IDs, because rule keys are concatenated in the
    /// order they are stored.
    /// </summary>
    public CraftingRule FindRule(List<string> sourceIds) {
        AssertUtils.NotNull(sourceIds, "itemsId");
        sourceIds.Sort();
        var query = string.Empty;
        foreach (var sourceId in sourceIds) {
            query += sourceId;
        }
        // Rule keys are rebuilt on every call, so the cost of a lookup grows with the number of
        // rules and the length of their ID lists.
        foreach (var craftingRule in value.CraftingRules) {
            var currentQuery = string.Empty;
            foreach (var ruleId in craftingRule.SourceItemIds) {
                currentQuery += ruleId;
            }
            if (currentQuery == query) {
                return craftingRule;
            }
        }
        return null;
    }
}

/// <summary>
/// One recipe: the item produced from the listed source items, with a Description and an int Energy
/// amount.
/// </summary>
public class CraftingRule {
    public string ResultItemId { get; set; }
    public List<string> SourceItemIds { get; set; }
    public string Description { get; set; }
    public int Energy { get; set; }
    
    /// <summary>
    /// Compares rules only by the ordinal order of their first source ID, so two rules with the
    /// same first ID compare as equal and may end up in either order.
    /// </summary>
    public class SortByName : IComparer<CraftingRule> {
        public int Compare(CraftingRule x, CraftingRule y) {
            return string.CompareOrdinal(x.SourceItemIds[0], y.SourceItemIds[0]);
        }
    }
}

public class CraftingRulesValue {
    public List<CraftingRule> CraftingRules { get; set; }
}

/// <summary>
/// Maps string keys to float values and is read directly from a JSON object.
/// </summary>
public class DropConfig : Dictionary<string, float> {
    /// <summary>
    /// Copies the pairs into a list, sorts the list by ascending value, and adds the pairs to a new
    /// DropConfig, which it returns; this instance is left unchanged. Example: {a:0.5, b:0.1} gives
    /// b then a. The order only holds while the result is enumerated in insertion order, which
    /// Dictionary does for add-only use but does not promise. List.Sort is unstable, so keys with
    /// equal values can come out in either order.
    /// </summary>
    public DropConfig SortByValue() {
        var list = new List<KeyValuePair<string, float>>(this);
        list.Sort((firstPair, secondPair) => {
            return firstPair.Value.CompareTo(secondPair.Value);
        });
        var sortedDictionary = new DropConfig();
        foreach (var keyValuePair in list) {
            sortedDictionary.Add(keyValuePair.Key, keyValuePair.Value);
        }
        return sortedDictionary;
    }
}

/// <summary>
/// Parameters values are untyped objects, so readers must cast them to whatever type the JSON
/// produced.
/// </summary>
public class EffectConfig {
    public EffectType EffectType { get; set; }
    public Dictionary<string, object> Parameters { get; set; }
}

public static class EffectParametersKeys {
    public static readonly string Time = "Time"; 
    public static readonly string Health = "Health";
    public static readonly string Match3ItemType = "Match3ItemType";
}

/// <summary>
/// Parts arrays for each gender within one age group; PetPartsConfig indexes these arrays by the
/// pet's Genom.BodyId.
/// </summary>
public class GenderConfig
{
    public PartsConfig[] MaleParts { get; set; }
    public PartsConfig[] FemaleParts { get; set; }
}

/// <summary>
/// Item definitions grouped by kind, each kind held in a dictionary with string keys.
/// </summary>
public class ItemsConfig
{
    public Dictionary<string, ChestItem> ChestItems { get; set; }
    public Dictionary<string, RigItem> RigItems { get; set; }
    public Dictionary<string, RecipeItem> RecipeItems { get; set; }
    public Dictionary<string, ElixirItem> ElixirItems { get; set; }
}

/// <summary>
/// Stat progressions stored as int arrays; nothing here checks that the arrays have the same
/// length.
/// </summary>
public class LevelDependentStatsConfig
{
    public int[] MaxExperienceFlow { get; set; }
    public int[] MaxEnergyFlow { get; set; }
    public int[] MaxStaminaFlow { get; set; }
    public int[] HealthFlow { get; set; }
    public int[] AttackFlow { get; set; }
    public int[] DefenceFlow { get; set; }
    
    public int[] LabGameTimeFlow { get; set; }
    public int[] LabEnergyFlow { get; set; }
    public int[] BattleEnergyFlow { get; set; }
    public int[] CraftEnergyFlow { get; set; }
    public int[] EnergyRecoverFlow { get; set; }
    public int[] TowerEnergyFlow { get; set; }
}

/// <summary>
/// Placement data for a location: the pet's position, its music, and float left and right bounds.
/// </summary>
public class LocationConfig
{
    public string LocationName { get; set; }
    public Vector PetPosition { get; set; }
    public Music Music { get; set; }
    public float LeftBound { get; set; }
    public float RightBound { get; set; }
}
    
/// <summary>
/// A JSON object of medals keyed by string, read directly into the dictionary.
/// </summary>
public class MedalsConfig : Dictionary<string, Medal> {
}

/// <summary>
/// A list of mobs, each with an int TowerLevel, an ID and a Name.
/// </summary>
public class MobsConfig {
    public List<MobConfig> Mobs { get; set; }

    public class MobConfig {
        public int TowerLevel { get; set; }
        public string ID { get; set; }
        public string Name { get; set; }
    }
}

/// <summary>
/// Wraps one part path; the parameterless constructor leaves PartPath null.
/// </summary>
public class PartConfig {
    public string PartPath { get; set; }

    public PartConfig(string path) {
        PartPath = path;
    }

    public PartConfig() {
    }
}

/// <summary>
/// One body variant: a main mesh path, texture and detail paths chosen by the genom's TextureId and
/// DetailId, clothes, and idle animations whose keys serve as animation names and whose values are
/// paths.
/// </summary>
public class PartsConfig
{
    public string MainMesh { get; set; }
    public string[] Textures { get; set; }
    public string[] DetailParts { get; set; }
    public string[] Clothes { get; set; }
    public AnimationsConfig IdleAnims { get; set; }
}

public class PetPartsConfig
{
    /// <summary>
    /// Starts each age group with an empty GenderConfig, so GetPartsConfig can read Kid, Teen and
    /// Adult without null checks; the parts arrays inside stay null until JSON fills them.
    /// </summary>
    public PetPartsConfig()
    {
        Kid = new GenderConfig();
        Teen = new GenderConfig();
        Adult = new GenderConfig();
    }

    public GenderConfig Kid { get; set; }
    public GenderConfig Teen { get; set; }
    public GenderConfig Adult { get; set; }

    /// <summary>
    /// Each getter picks the array for the pet's age and gender and indexes it with Genom.BodyId.
    /// For example, BodyId 1 with TextureId 2 gives Textures[2] of the second entry. An
    /// out-of-range id throws, and so does a null array from GetPartsConfig.
    /// </summary>
    public string GetMainMeshPath(Pet pet) {
        var config = GetPartsConfig(pet.Age, pet.Gender);
        return config[pet.Genom.BodyId].MainMesh;
    }

    public string GetTexturePath(Pet pet) {
        var config = GetPartsConfig(pet.Age, pet.Gender);
        return config[pet.Genom.BodyId].Textures[pet.Genom.TextureId];
    }

    public string GetDetailPath(Pet pet) {
        var config = GetPartsConfig(pet.Age, pet.Gender);
        return config[pet.Genom.BodyId].DetailParts[pet.Genom.DetailId];
    }

    /// <summary>
    /// Only Idle is mapped; any other AnimationType returns null.
    /// </summary>
    public AnimationsConfig GetAnimations(Pet pet, AnimationType type) {
        var config = GetPartsConfig(pet.Age, pet.Gender);
        switch (type) {
            case AnimationType.Idle:
                return config[pet.Genom.BodyId].IdleAnims;
        }
        return null;
    }

    /// <summary>
    /// Picks a random idle key. With int arguments, Random.Range excludes the maximum, so three
    /// keys give an index of 0, 1 or 2. An empty IdleAnims makes Range return 0, and indexing the
    /// empty key list then throws.
    /// </summary>
    public string GetRandomAnimPath(Pet pet, AnimationType type) {
        var config = GetPartsConfig(pet.Age, pet.Gender);
        switch (type) {
            case AnimationType.Idle:
                var keys = new List<string>(config[pet.Genom.BodyId].IdleAnims.Keys);
                var idleKey = keys[UnityEngine.Random.Range(0, keys.Count)];
                return config[pet.Genom.BodyId].IdleAnims[idleKey];
        }
        return null;
    }

    /// <summary>
    /// Makes the same random choice as GetRandomAnimPath but returns the key itself; the two
    /// methods draw independently, so calling both does not give a matching name and path.
    /// </summary>
    public string GetRandomAnimName(Pet pet, AnimationType type) {
        var config = GetPartsConfig(pet.Age, pet.Gender);
        switch (type) {
            case AnimationType.Idle:
                var keys = new List<string>(config[pet.Genom.BodyId].IdleAnims.Keys);
                return keys[UnityEngine.Random.Range(0, keys.Count)];
        }
        return null;
    }

    /// <summary>
    /// Turns a name, such as one returned by GetRandomAnimName, back into its idle animation path.
    /// </summary>
    public string GetAnimPath(Pet pet, string name, AnimationType type) {
        var config = GetPartsConfig(pet.Age, pet.Gender);
        switch (type) {
            case AnimationType.Idle:
                return config[pet.Genom.BodyId].IdleAnims[name];
        }
        return null;
    }


    /// <summary>
    /// Nested switches map age, then gender, to the matching array; any age or gender outside these
    /// cases falls through the breaks to a logged error and a null result.
    /// </summary>
    public PartsConfig[] GetPartsConfig(Age age, Gender gender) {
        switch (age) {
            case Age.Kid:
                switch (gender) {
                    case Gender.Male:
                        return Kid.MaleParts;
                    case Gender.Female:
                        return Kid.FemaleParts;
                }
                break;
            case Age.Teen:
                switch (gender) {
                    case Gender.Male:
                        return Teen.MaleParts;
                    case Gender.Female:
                        return Teen.FemaleParts;
                }
                break;
            case Age.Adult:
                switch (gender) {
                    case Gender.Male:
                        return Adult.MaleParts;
                    case Gender.Female:
                        return Adult.FemaleParts;
                }
                break;
        }
        Debug.LogError("Could not fing required parts config for " + gender + ", " + age + ".");
        return null;
    }
}

/// <summary>
/// maxLevel is a public field initialised to 80, not a property like the members of the other
/// config types.
/// </summary>
public class PetStatsConfig {
    public int maxLevel = 80;
}

/// <summary>
/// Inherits ItemsConfig, so it carries all four item dictionaries in addition to the Rigs list.
/// </summary>
public class RigsConfig : ItemsConfig {
    public List<RigItem> Rigs { get; set; }
}

/// <summary>
/// Maps string slot keys to a RigType through a public field instead of a property.
/// </summary>
public class RigSlotsConfig {
    public Dictionary<string, RigType> slots;
}

/// <summary>
/// A JSON object of skills keyed by string; each SkillConfig holds an effect and a list of
/// per-level settings.
/// </summary>
public class SkillsConfig : Dictionary<string, SkillsConfig.SkillConfig> {
    public class SkillConfig {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool Active { get; set; }
        public EffectConfig EffectConfig { get; set; }
        public List<LevelSkillConfig> Levels { get; set; }
    } 

    /// <summary>
    /// Settings for one skill level: cooldown, mana cost, an int Cost and the PetLevel the entry is
    /// tied to.
    /// </summary>
    public class LevelSkillConfig {
        public string Description { get; set; }
        public int Cooldown { get; set; }
        public ManaCost ManaCost { get; set; }
        public int Cost { get; set; }
        public int PetLevel { get; set; }
    }
}
