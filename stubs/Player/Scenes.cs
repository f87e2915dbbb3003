// Stands in for the Unity scenes: which objects each scene's code needs, built when it loads.
using System;
using System.Collections.Generic;
using System.Reflection;
using renbeMex.iPet.Common.Configuration;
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
            { "House_Room00", () => House(0) },
            { "House_Room01", () => House(1) },
            { "Lab", () => Location<UILabController>() },
            { "LabCraft", LabCraft },
            { "LabMiniGame", LabMiniGame },
            { "Shop", Shop },
            { "Training", Training },
            { "Arena", Arena },
            { "Tower", () => Location<UITowerController>() },
            { "Battle", Battle },
            { "Bank", () => { Location<UIBankController>(); Stats(); } },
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
            Add<UIBtnChangePanel>("Back", null, b => { b.tag = "BackButton"; b.panel = "00-Lobby"; b.gameObject.AddComponent<MeshRenderer>(); });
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

        /// <summary>The map: its buttons' controller and the energy diamonds (tapped by "Diamond(Clone)").</summary>
        private static void Map()
        {
            Location<UIMainMenuController>();
            Add<MapEnergyBonusController>(null, null, c => c.DiamondPrefab = Prefab<MapEnergyDiamond>("Diamond", d => d.methodToInvoke = "Click"));
        }

        /// <summary>A house room: the chest, the room's three slots, the pet, the camera and the door to the other room.</summary>
        private static void House(int room)
        {
            Location<UIHouseController>();
            Inventory();
            Set(Add<RoomView>(), "roomIndex", room);
            for (int i = 0; i < 3; i++)
            {
                int index = i;
                Add<RoomSlotView>("RoomSlot" + i, null, s => { s.roomIndex = room; s.slotIndex = index; s.slotType = index == 1 ? HouseSlotType.Wall : HouseSlotType.Floor; });
            }
            Add<PlayerPetController>();
            Add<HouseCameraController>();
            Add<Door>(null, null, d => d.roomName = room == 0 ? LocationNames.House_Room01 : LocationNames.House_Room00).gameObject.AddComponent<BoxCollider>();
        }

        private static void LabCraft()
        {
            var craft = Location<UILabCraftController>().labCraftingController;
            craft.Table.gameObject.AddComponent<BoxCollider>();
            craft.CraftRecipesController.listItemPrefab = RecipePrefab();
            Inventory();
            Stats();
        }

        /// <summary>The shop: its six group tabs, a slot pattern of one item, the buy button and the stat icons.</summary>
        private static void Shop()
        {
            Location<UIShopController>();
            var shop = Add<ShopController>(null, null, s => Set(s, "itemPrefab", Prefab<UIListItemContainer>("ShopSlot", slot => Add<ShopItemView>("ShopItem", slot.transform))));
            shop.buttons = Array.ConvertAll((ShopGroupType[])Enum.GetValues(typeof(ShopGroupType)), type =>
                Add<ShopGroupButton>(type.ToString(), shop.transform, b => { b.type = type; new GameObject("Selected").transform.parent = b.transform; }));
            Button(shop, "buyButton", "BuyItem");
            Icons(shop, 3, "leftIconPositions", "rightIconPositions");
            Stats();
        }

        /// <summary>Training: a power view per skill of SkillsConfig under skillsParent, the learn button and the mana icons.</summary>
        private static void Training()
        {
            var training = Location<UITrainingController>();
            foreach (var id in new[] { "skill_cross", "skill_square", "skill_power", "skill_health" })
            {
                Add<TrainingPowerView>(id, training.skillsParent, v => { v.skillId = id; v.label.name = id + "Level"; });
            }
            Button(training, "learnButton", "Learn");
            Icons(training, 3, "leftIconPositions", "rightIconPositions");
            Stats();
        }

        /// <summary>The stats bar (level, balance) and its bank panel, hidden until AddMoney, listing products with their buy buttons.</summary>
        private static void Stats()
        {
            Add<PurchasePanel>(null, null, p => p.listItemPrefab = Prefab<PurchaseItem>("Product", i => i.buyButton.name = "BuyProductButton"));
            Add<UIPetStats>();
        }

        /// <summary>
        /// The lab mini-game: the grid prefab carries GridView and BonusController, and the timer
        /// has the renderer it hides.
        /// </summary>
        private static void LabMiniGame()
        {
            var controller = Location<UILabMiniGameController>();
            controller.gridViewPrefab = Prefab<GridView>(null, g => g.gameObject.AddComponent<BonusController>());
            controller.timer.gameObject.AddComponent<MeshRenderer>();
            TopTen(controller.topTenView);
        }

        private static void Arena()
        {
            TopTen(Location<UIArenaController>().topTenList);
        }

        private static void Battle()
        {
            var battle = Location<UIBattleController>();
            battle.timer.defaultTime = 30;
            Add<BattleSkillsController>(null, battle.skilsController);
            Add<GridView>();
            Add<BattleItemsController>();
            Add<PlayerPetController>();
            Add<EnemyPetController>();
        }

        /// <summary>
        /// A location scene: the UI, a background, its controller and its back button (tagged
        /// BackButton, calling the first of backHandlers the controller has), with the rigging
        /// panel if it has one.
        /// </summary>
        private static T Location<T>() where T : Component
        {
            UI();
            Add<BackgroundController>("Background");
            var controller = Add<T>();
            string back = Array.Find(backHandlers, m => typeof(T).GetMethod(m, Type.EmptyTypes) != null);
            Add<UIButton>("Back", null, b => { b.tag = "BackButton"; b.scriptWithMethodToInvoke = controller as MonoBehaviour; b.methodToInvoke = back; b.gameObject.AddComponent<MeshRenderer>(); });
            if (controller is UIRiggingViewController rigging)
            {
                Rigging(rigging);
            }
            if (Array.IndexOf(tutorials, Application.loadedLevelName) >= 0)
            {
                Tutorial();
            }
            return controller;
        }

        /// <summary>The screens' back handlers: the map's exit, back to the lab, the battle's back, else back to the map.</summary>
        private static readonly string[] backHandlers = { "Exit", "ReturnToLab", "BackToLab", "BackButton", "BackToMainMenu" };

        /// <summary>The scenes with help pages.</summary>
        private static readonly string[] tutorials = { "Map", "House_Room00", "Lab", "LabMiniGame", "LabCraft", "Shop", "Training", "Arena", "Tower" };

        /// <summary>The help: its reopen button, a background and the window with text, title and page buttons.</summary>
        private static void Tutorial()
        {
            var tutorial = new GameObject("TutorialController").AddComponent<TutorialController>();
            tutorial.TutorialBtn = Prefab<UIButton>("tutorial_btn");
            tutorial.Background = Host.Asset(() => new GameObject("TutorialBackground"));
            tutorial.TutorialPrefab = Prefab<PackedSprite>("Tutorial", window =>
            {
                foreach (var part in new[] { "TutorialTextPosBottom", "TutorialTextPosTop" })
                {
                    new GameObject(part).transform.parent = window.transform;
                }
                Add<SpriteText>("TutorialText", window.transform);
                Add<SpriteText>("TutorialTitle", window.transform);
                foreach (var button in new[] { "TutorialBtnClose", "TutorialBtnLeft", "TutorialBtnRight" })
                {
                    Add<UIButton>(button, window.transform);
                }
            });
            Fill(tutorial);
        }

        /// <summary>The rigging panel's rig slots and bag slot, the medals panel's page of twelve slots, the recipes panel.</summary>
        private static void Rigging(UIRiggingViewController controller)
        {
            var view = controller.riggingView;
            for (int i = 0; i < 4; i++)
            {
                Add<RigSlotView>("RigSlot" + i, view.rigSlotsPositions, s => s.gameObject.AddComponent<MeshRenderer>());
            }
            view.bagSlotPattern = Prefab<BagSlotView>();
            var bin = view.recyclebin.AddComponent<RecyclebinView>();
            bin.riggingView = view;
            bin.messageBox = new GameObject("RecyclebinMessage");
            bin.messageBox.transform.parent = view.transform;
            Add<UIButton>("RecycleYesButton", bin.messageBox.transform, b => { b.scriptWithMethodToInvoke = bin; b.methodToInvoke = "YesResult"; });
            Add<UIButton>("RecycleNoButton", bin.messageBox.transform, b => { b.scriptWithMethodToInvoke = bin; b.methodToInvoke = "NoResult"; });
            Set(controller.medals, "listItemPrefab", Prefab<UIListItemContainer>("MedalsPage", page =>
            {
                for (int i = 0; i < 12; i++)
                {
                    Add<MedalItemView>("Medal" + i, page.transform);
                }
            }));
            var recipes = Add<CraftRecipesController>("recipes");
            recipes.listItemPrefab = RecipePrefab();
            Medals(controller.medals);
        }

        /// <summary>The medals panel's category tabs, its buy button and the effect icons.</summary>
        private static void Medals(MedalsController medals)
        {
            foreach (MedalType type in Enum.GetValues(typeof(MedalType)))
            {
                Add<MedalsGroupButton>("Medals" + type, medals.transform, b => b.type = type);
            }
            Button(medals, "buyButton", "BuyMedal");
            Icons(medals, 4, "iconPositions");
        }

        /// <summary>A recipes panel's list item: the ingredients' and result's places and its "Highlight".</summary>
        private static GameObject RecipePrefab()
        {
            return Prefab<RecipeListItem>("Recipe", r => r.highlight.name = "Highlight");
        }

        /// <summary>Points the panel's button at its handler, renamed after it (e.g. BuyItemButton).</summary>
        private static void Button(Component panel, string field, string method)
        {
            var button = panel.transform.Find(field).GetComponent<UIButton>();
            button.scriptWithMethodToInvoke = (MonoBehaviour)panel;
            button.methodToInvoke = method;
            button.name = method + "Button";
        }

        /// <summary>An info panel's stat icons (*Info) with their value label, and count icon places in each slots array.</summary>
        private static void Icons(Component panel, int count, params string[] slots)
        {
            foreach (var field in panel.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.Name.EndsWith("Info"))
                {
                    new GameObject(field.Name + "Value").AddComponent<SpriteText>().transform.parent = (Transform)field.GetValue(panel);
                }
                else if (Array.IndexOf(slots, field.Name) >= 0)
                {
                    field.SetValue(panel, Array.ConvertAll(new int[count], i => new GameObject(field.Name).transform));
                }
            }
        }

        /// <summary>The UI camera's UIManager and the panel manager, tagged "PanelManager".</summary>
        private static void UI()
        {
            var ui = new GameObject("UIManager", typeof(Camera)).AddComponent<UIManager>();
            ui.rayCamera = ui.camera;
            Add<UIPanelManager>("PanelManager").tag = "PanelManager";
        }

        /// <summary>The chest view: five tabs, its scroll list and scroll buttons, the hide button and the slot pattern.</summary>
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
                foreach (var scroll in new[] { "ScrollLeft", "ScrollRight" })
                {
                    Add<UIButton>(scroll + "Button", v.transform, b => { b.scriptWithMethodToInvoke = v; b.methodToInvoke = scroll; });
                }
                new GameObject("HideButton").transform.parent = v.transform;
                v.chestSlotPatern = Prefab<ChestSlotView>();
            });
        }

        /// <summary>A top-ten list's row prefabs.</summary>
        private static void TopTen(TopTenView list)
        {
            Set(list, "listItemPrefab", Prefab<TopTenItemView>());
            Set(list, "myListItemPrefab", Prefab<TopTenItemView>());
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
