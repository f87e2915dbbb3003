// Stands in for the Unity scenes: which objects each scene's code needs, built when it loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Player
{
    /// <summary>
    /// The scene table: one small method per scene. Serialized component fields left empty are
    /// filled with blank objects named after the field (Fill).
    /// </summary>
    public static class Scenes
    {
        /// <summary>The PhotonServer's ServerAddress.</summary>
        public static string ServerAddress = "127.0.0.1:5055";

        private static readonly Dictionary<string, Action> table = new Dictionary<string, Action>
        {
            { "FirstScene", () => Add<FirstScene>() },
            { "Start", Start },
            { "PetSelection", PetSelection },
            { "Map", Map },
            { "House_Room00", House },
            { "House_Room01", House },
            { "Lab", () => Location<UILabController>() },
            { "LabCraft", LabCraft },
            { "LabMiniGame", () => Location<UILabMiniGameController>() },
            { "Shop", () => Location<UIShopController>() },
            { "Training", () => Location<UITrainingController>() },
            { "Arena", Arena },
            { "Tower", () => Location<UITowerController>() },
            { "Battle", Battle },
            { "Bank", () => Location<UIBankController>() },
            { "FriendsHouse", () => Add<UIEmptyScene>() }
        };

        /// <summary>Host.LoadScene: prints the scene and builds its objects.</summary>
        public static void Load(string name)
        {
            Console.WriteLine("[scene] " + name);
            Action build;
            if (table.TryGetValue(name, out build))
            {
                build();
            }
        }

        private static void Start()
        {
            UI();
            Add<UIStartController>();
            Add<SingletonManager>().singletons = Host.Asset(() => new BaseSingleton[]
            {
                Add<PhotonServer>(null, null, p => { p.ServerAddress = ServerAddress; p.ApplicationName = "iPet"; }),
                Add<SyncManager>(),
                Add<ServerEventListener>(),
                Add<SoundPlayer>(null, null, s => s.sounds = new[] { Clip("ButtonClick"), Clip("MessageClick"), Clip("PrivateMessage") }),
                Add<StatTracker>(),
                Add<CradleListner>(),
                Add<Timer>()
            });
            Add<MessageBoxManager>();
        }

        private static void PetSelection()
        {
            UI();
            Add<UIPetSelectorController>();
        }

        private static void Map()
        {
            Location<UIMainMenuController>();
        }

        private static void House()
        {
            Location<UIHouseController>();
            Inventory();
            Add<RoomView>();
            for (int i = 0; i < 3; i++)
            {
                int index = i;
                Add<RoomSlotView>("RoomSlot" + i, null, s => { s.slotIndex = index; s.slotType = index == 1 ? HouseSlotType.Wall : HouseSlotType.Floor; });
            }
            Add<PlayerPetController>();
        }

        /// <summary>The arena with its top-ten rows.</summary>
        private static void Arena()
        {
            var topTen = Location<UIArenaController>().topTenList;
            Set(topTen, "listItemPrefab", Prefab<TopTenItemView>());
            Set(topTen, "myListItemPrefab", Prefab<TopTenItemView>());
        }

        /// <summary>The battle: its screen, the board, the elixirs and both fighters.</summary>
        private static void Battle()
        {
            Location<UIBattleController>().timer.defaultTime = 30;
            Add<GridView>();
            Add<BattleItemsController>();
            Add<PlayerPetController>();
            Add<EnemyPetController>();
        }

        private static void LabCraft()
        {
            Location<UILabCraftController>();
            Inventory();
        }

        /// <summary>A location scene: the UI, a background and its controller, with the rigging panel if it has one.</summary>
        private static T Location<T>() where T : Component
        {
            UI();
            Add<BackgroundController>("Background");
            var controller = Add<T>();
            if (controller is UIRiggingViewController rigging)
            {
                Rigging(rigging);
            }
            return controller;
        }

        /// <summary>The rigging panel's rig slots and bag slot, the medals panel's page of twelve slots, the recipes panel.</summary>
        private static void Rigging(UIRiggingViewController controller)
        {
            var view = controller.riggingView;
            for (int i = 0; i < 4; i++)
            {
                Add<RigSlotView>("RigSlot" + i, view.rigSlotsPositions);
            }
            view.bagSlotPattern = Prefab<BagSlotView>();
            Set(controller.medals, "listItemPrefab", Prefab<UIListItemContainer>("MedalsPage", page =>
            {
                for (int i = 0; i < 12; i++)
                {
                    Add<MedalItemView>("Medal" + i, page.transform);
                }
            }));
            var recipes = Add<CraftRecipesController>("recipes");
            recipes.listItemPrefab = Prefab<RecipeListItem>();
        }

        /// <summary>The UI camera's UIManager and the panel manager, tagged "PanelManager".</summary>
        private static void UI()
        {
            new GameObject("UIManager", typeof(Camera)).AddComponent<UIManager>();
            Add<UIPanelManager>("PanelManager").tag = "PanelManager";
        }

        /// <summary>The chest view: five tabs, its scroll list, the hide button and the slot pattern.</summary>
        private static void Inventory()
        {
            Add<InventoryView>(null, null, v =>
            {
                v.tabs = new UIButton[5];
                for (int i = 0; i < v.tabs.Length; i++)
                {
                    v.tabs[i] = Add<UIButton>("Tab" + i, v.transform, b => b.gameObject.AddComponent<MeshRenderer>());
                    new GameObject("Selected").transform.parent = v.tabs[i].transform;
                }
                Add<UIScrollListExtended>(null, v.transform);
                new GameObject("HideButton").transform.parent = v.transform;
                v.chestSlotPatern = Prefab<ChestSlotView>();
            });
        }

        /// <summary>A prefab (outside the scene) made like Add makes scene objects.</summary>
        private static GameObject Prefab<T>(string name = null, Action<T> setup = null) where T : Component
        {
            return Host.Asset(() => Add(name, null, setup).gameObject);
        }

        /// <summary>Sets a private serialized field, as the scene file does.</summary>
        private static void Set(object script, string field, object value)
        {
            script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
        }

        private static AudioClip Clip(string name)
        {
            return new AudioClip { name = name };
        }

        /// <summary>
        /// Makes an object (named after T unless named) holding a T, under parent; fills T's empty
        /// fields, then setup sets what the scene sets.
        /// </summary>
        public static T Add<T>(string name = null, Transform parent = null, Action<T> setup = null) where T : Component
        {
            var go = new GameObject(name ?? typeof(T).Name);
            go.transform.parent = parent;
            var component = go.AddComponent<T>();
            Fill(component);
            if (setup != null)
            {
                setup(component);
            }
            return component;
        }

        /// <summary>
        /// Fills the script's empty serialized fields of a component or GameObject type: the
        /// scene's one script of a game type already there, else a child named after the field
        /// holding that component (its own fields filled likewise); empty arrays and lists of such
        /// types become empty.
        /// </summary>
        public static void Fill(Component script)
        {
            for (var t = script.GetType(); t.Assembly == typeof(FirstScene).Assembly; t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var type = field.FieldType;
                    if (!(field.IsPublic || field.IsDefined(typeof(SerializeField), false)) || field.IsDefined(typeof(HideInInspector), false) || field.GetValue(script) != null)
                    {
                        continue;
                    }
                    if (type.IsArray && Part(type.GetElementType()))
                    {
                        field.SetValue(script, Array.CreateInstance(type.GetElementType(), 0));
                    }
                    else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && Part(type.GetGenericArguments()[0]))
                    {
                        field.SetValue(script, Activator.CreateInstance(type));
                    }
                    else if (Part(type) && (type.Assembly == typeof(FirstScene).Assembly || type == typeof(UIPanelManager)) && Object.FindObjectOfType(type) != null)
                    {
                        field.SetValue(script, Object.FindObjectOfType(type));
                    }
                    else if (Part(type))
                    {
                        var go = new GameObject(field.Name);
                        go.transform.parent = script.transform;
                        field.SetValue(script, type == typeof(GameObject) ? go : type == typeof(Transform) ? go.transform : (object)go.AddComponent(type));
                        if (go.GetComponent(type) is MonoBehaviour child && type != typeof(Transform))
                        {
                            Fill(child);
                        }
                    }
                }
            }
        }

        private static bool Part(Type type)
        {
            return (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) && !type.IsAbstract
                && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour);
        }
    }
}
