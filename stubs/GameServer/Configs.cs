// Stand-in game server: the client's game data, read loosely from 002_Networking/Resources/Configs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// Items, skills, crafting rules, medals, mobs, level tables and the client version; a missing
    /// file reads as empty and the server falls back to plain defaults.
    /// </summary>
    public class Configs
    {
        public static readonly string[] ItemKinds = { "RigItems", "ChestItems", "RecipeItems", "ElixirItems" };

        public JObject Items { get; private set; }
        public JObject Skills { get; private set; }
        public JObject Crafting { get; private set; }
        public JObject Medals { get; private set; }
        public JObject Mobs { get; private set; }
        public JObject LevelStats { get; private set; }

        /// <summary>
        /// Null when Configs/ClientVersion is missing; then any version is accepted.
        /// </summary>
        public string ClientVersion { get; private set; }

        /// <summary>
        /// Reads from the Resources folder: env IPET_RESOURCES, else the 002_Networking/Resources
        /// folder found walking up from the base directory.
        /// </summary>
        public static Configs Load()
        {
            string root = Environment.GetEnvironmentVariable("IPET_RESOURCES") ?? FindResources();
            string version = Read(root, "ClientVersion");
            return new Configs
            {
                Items = Parse(root, "Items"),
                Skills = Parse(root, "SkillsConfig"),
                Crafting = Parse(root, "CraftingConfig"),
                Medals = Parse(root, "MedalsConfig"),
                Mobs = Parse(root, "MobsConfig"),
                LevelStats = Parse(root, "LevelDependentStatsConfig"),
                ClientVersion = version == null ? null : version.Trim()
            };
        }

        /// <summary>
        /// Case-insensitive member of a JSON object; null when absent.
        /// </summary>
        public static JToken Get(JToken token, string name)
        {
            var obj = token as JObject;
            return obj == null ? null : obj.GetValue(name, StringComparison.OrdinalIgnoreCase);
        }

        public static int Int(JToken token, string name)
        {
            var value = Get(token, name);
            return value == null || value.Type == JTokenType.Null ? 0 : value.Value<int>();
        }

        /// <summary>
        /// The item with this id and the Items section ("ChestItems", ...) it is in; null if unknown.
        /// </summary>
        public JToken FindItem(string id, out string kind)
        {
            foreach (var itemKind in ItemKinds)
            {
                var item = Get(Get(Items, itemKind), id ?? string.Empty);
                if (item != null)
                {
                    kind = itemKind;
                    return item;
                }
            }
            kind = null;
            return null;
        }

        public IEnumerable<string> ItemIds(string kind)
        {
            var section = Get(Items, kind) as JObject;
            return section == null ? Enumerable.Empty<string>() : section.Properties().Select(p => p.Name);
        }

        /// <summary>
        /// A random chest item id, or null when there is none.
        /// </summary>
        public string RandomChestItem(Random random)
        {
            var ids = ItemIds("ChestItems").ToList();
            return ids.Count == 0 ? null : ids[random.Next(ids.Count)];
        }

        /// <summary>
        /// Level for total experience, by the ascending thresholds of MaxExperienceFlow (as the client).
        /// </summary>
        public int Level(int experience)
        {
            var flow = Flow("MaxExperienceFlow");
            int level = flow.Length;
            while (level > 1 && experience < flow[level - 1])
            {
                level--;
            }
            return Math.Max(level, 1);
        }

        /// <summary>
        /// Value of a level table ("HealthFlow", ...) at level, or fallback when there is none.
        /// </summary>
        public int Stat(string flowName, int level, int fallback)
        {
            var flow = Flow(flowName);
            return flow.Length == 0 ? fallback : flow[Math.Min(level, flow.Length) - 1];
        }

        /// <summary>
        /// The rule whose sorted source ids joined equal the request's (as the client's FindRule).
        /// </summary>
        public JToken FindCraftingRule(IEnumerable<string> sourceIds)
        {
            var query = string.Concat(sourceIds.OrderBy(id => id, StringComparer.Ordinal));
            var rules = Get(Get(Crafting, "value"), "CraftingRules") as JArray;
            if (rules == null)
            {
                return null;
            }
            return rules.FirstOrDefault(rule => string.Concat(Strings(Get(rule, "SourceItemIds"))) == query);
        }

        public static List<string> Strings(JToken token)
        {
            var array = token as JArray;
            return array == null ? new List<string>() : array.Select(t => (string)t).ToList();
        }

        private int[] Flow(string name)
        {
            var array = Get(LevelStats, name) as JArray;
            return array == null ? new int[0] : array.Select(t => (int)t).ToArray();
        }

        private static JObject Parse(string root, string name)
        {
            string text = Read(root, name);
            return text == null ? new JObject() : JObject.Parse(text);
        }

        private static string Read(string root, string name)
        {
            string dir = root == null ? null : Path.Combine(root, "Configs");
            if (dir == null || !Directory.Exists(dir))
            {
                return null;
            }
            var file = Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name || Path.GetFileName(f) == name);
            return file == null ? null : File.ReadAllText(file);
        }

        private static string FindResources()
        {
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string candidate = Path.Combine(dir.FullName, "002_Networking", "Resources");
                if (Directory.Exists(candidate))
                {
                    return candidate;
                }
            }
            return null;
        }
    }
}
