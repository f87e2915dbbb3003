/*
 * Shows the player's battle elixirs as a scroll list and decides which can be used, by turn,
 * validity and cooldown. Start builds one view per elixir chest slot. OnEnable subscribes to
 * battle and chest events, whose handlers keep counts, cooldowns and enabled state current. A used
 * elixir with a positive cooldown is recorded by item id and counted down on each switch to the
 * client's turn. CheckElixirs enables a view only on the client's turn, when the elixir validates
 * and is off cooldown, and UsePower forwards to the battle location's match-3 controller unless
 * the elixir is cooling down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Представляет контроллер эликсиров в бою.
/// </summary>
public class BattleItemsController : UIScrollList, IPowerController
{
    /// <summary>
    /// Views keyed by chest item id, rebuilt by each Initialize. CheckElixirs indexes this
    /// directly, so every cached elixir slot needs an entry.
    /// </summary>
    private IDictionary<string, PowerView> itemViews;
    /// <summary>
    /// Remaining cooldown turns by item id. An id is present only while its count is above zero,
    /// and this dictionary is kept across list rebuilds.
    /// </summary>
    private Dictionary<string, int> cooldownedItems = new Dictionary<string, int>();
    private IList<ChestSlot> elixirSlots;
    private BattleLocation location;
    private IPower selectedPower;
    /// <summary>
    /// Chest slot count at the last build; a change in it is what triggers a full rebuild in
    /// Chest_ChestChanged.
    /// </summary>
    private int countOfSlots;

    /// <summary>
    /// Создает новый интанс класса <see cref="BattleItemsController"/>.
    /// </summary>
    public BattleItemsController()
    {
    }

    protected override void Start()
    {
        base.Start();
        this.Initialize();
        // Read after Initialize, so the first ChestChanged compares against the count the list was
        // built from.
        this.countOfSlots = Game.MyPet.Chest.Slots.Count;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        BattleController.BattleItemUsed += BattleController_BattleItemUsed;
        BattleController.TurnSwitched += BattleController_TurnSwitched;
        // Game.MyPet must already be set when the controller is enabled, since this subscription
        // dereferences it and OnEnable runs before Start.
        Game.MyPet.Chest.ChestChanged += Chest_ChestChanged;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        BattleController.BattleItemUsed -= BattleController_BattleItemUsed;
        BattleController.TurnSwitched -= BattleController_TurnSwitched;
        Game.MyPet.Chest.ChestChanged -= Chest_ChestChanged;
    }

    #region IPowerController Members

    /// <summary>
    /// Получает выбранную технику.
    /// </summary>
    public IPower SelectedPower
    {
        get { return this.selectedPower; }
    }

    /// <summary>
    /// Применяет указанную технику.
    /// </summary>
    /// <param name="power">Техника, которую необходимо применить.</param>
    /// <param name="data">Контекстные данные, используемые техникой.</param>
    /// <seealso cref="SelectedPower"/>
    public void UsePower(IPower power, ContextData data)
    {
        AssertUtils.NotNull(power, "power");
        AssertUtils.NotNull(data, "data");

        // The cast requires every power routed here to be an ElixirItem. selectedPower is recorded
        // even when the use is refused.
        ElixirItem usedItem = (ElixirItem)power;
        selectedPower = power;
        if (!IsElixirCooldowned(usedItem))
        {
            this.location.Match3Controller.UsePower(power, data);
        }
        else
        {
            iPetLogger.LogWarning(iPetLogger.LogTypes.Domain, "Эликсир \"{0}\" временно недоступен", usedItem.Name);

            MessageBoxInfo info = new MessageBoxInfo(String.Format("Эликсир \"{0}\" временно недоступен", usedItem.Name), false, null);
            MessageBox.Show(info, false);
        }
    }

    #endregion

    #region Event handlers

    private void Chest_ChestChanged(object sender, ChestChangedEventArgs e)
    {
        // Any change in slot count tears the list down and rebuilds it, and the scroll position is
        // saved first and restored after.
        if (Game.MyPet.Chest.Slots.Count != countOfSlots)
        {
            float temp = this.ScrollPosition;
            base.ClearList(true);
            this.Initialize();
            ScrollPosition = temp;
            countOfSlots = Game.MyPet.Chest.Slots.Count;
        }
        else
        {
            // With an unchanged slot count only Remove is acted on: the matching view's shown
            // count drops by one, e.g. 3 to 2. Other actions leave the views as they are.
            if (e.Action == ChestAction.Remove)
            {
                foreach (KeyValuePair<string, PowerView> pair in this.itemViews)
                {
                    if (pair.Key == e.Id)
                    {
                        ElixirView view = pair.Value.GetComponent<ElixirView>();
                        view.SetCount(view.Count - 1);
                        break;
                    }
                }
            }
        }
    }

    private void BattleController_BattleItemUsed(object sender, BattleItemUsedEventArgs e)
    {
        // Only the player's own pet starts a cooldown, e.g. a cooldown of 2 stores 2 and shows it
        // on the view. Enabled state is rechecked after a use by either side.
        if (Game.MyPet.Id == e.PetId)
        {
            if (e.Item.Cooldown > 0)
            {
                this.cooldownedItems.Add(e.Item.Id, e.Item.Cooldown);
                PowerView view = null;
                if (this.itemViews.TryGetValue(e.Item.Id, out view))
                {
                    view.UpdateCooldown(e.Item.Cooldown);
                }
            }
        }

        this.CheckElixirs(this.location.IsClientTurn);
    }

    private void BattleController_TurnSwitched(object sender, EventArgs e)
    {
        // Cooldowns tick only when the turn passes to the client. An elixir used with cooldown 2
        // drops to 1 at the next client turn and is cleared at the one after.
        if (this.location.IsClientTurn)
        {
            this.RefreshElixirsCooldown();  // обновляем кулдаун
        }

        this.CheckElixirs(this.location.IsClientTurn);
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Инициализирует данные котнтроллера эликсиров.
    /// </summary>
    private void Initialize()
    {
        // Without a pet this returns before any view or location is set up.
        if (Game.MyPet == null)
        {
            iPetLogger.LogWarning(iPetLogger.LogTypes.Domain, "Game.MyPet is null. Try to run app from start scene");
            return;
        }

        // кешируем выборку слотов с эликсирами в отдельное поле, чтобы постоянно не производить выборку при событии CheckElixirs
        this.elixirSlots = Game.MyPet.Chest.GetElixirs();   
        this.itemViews = new Dictionary<string, PowerView>();

        foreach (ChestSlot slot in this.elixirSlots)
        {
            // создаем контейнер для эликсира
            GameObject container = new GameObject(slot.ChestItem.Id + " Container");

            container.AddComponent<UIListItemContainer>();

            // загружаем префаб эликсира в контейнер
            GameObject item = Instantiate(Resources.Load("Elixir/" + slot.ChestItem.Id)) as GameObject;            
            item.transform.parent = container.transform;
            item.transform.localPosition = Vector3.zero;            

            // инициализируем представление
            PowerView view = item.GetComponent<PowerView>();
            this.itemViews.Add(slot.ChestItem.Id, view);
            // A rebuilt view shows the cooldown the elixir still has, zero if none.
            int cooldown;
            this.cooldownedItems.TryGetValue(slot.ChestItem.Id, out cooldown);
            view.UpdateCooldown(cooldown);

            // добавляем созданный контейнер в список
            this.AddItem(container);

            // располагаем контейнеры друг относительно друга
            this.PositionItems();

            // After PositionItems, the prefab's local z is lowered by one, from 0 to −1 inside its
            // container.
            item.transform.localPosition = new Vector3(
                item.transform.localPosition.x,
                item.transform.localPosition.y,
                item.transform.localPosition.z - 1);

            // Views start disabled. CheckElixirs at the end enables them, but only when a current
            // location exists.
            view.controlIsEnabled = false;
            view.Controller = this;
            view.Power = (ElixirItem)slot.ChestItem;
            ElixirView elixirView = item.GetComponent<ElixirView>();
            elixirView.SetCount(slot.ItemsCount);

            // задаем rendercamera
            foreach (IUseCamera useCameraComponent in item.GetComponentsInChildren(typeof(IUseCamera), true))
            {
                useCameraComponent.RenderCamera = UIManager.instance.camera;
            }
        }

        if (Game.CurrentLocation != null)
        {
            // The current location is taken to be a BattleLocation; the cast throws for any other
            // type.
            this.location = (BattleLocation)Game.CurrentLocation;
            CheckElixirs(location.IsClientTurn);
        }
    }

    private void RefreshElixirsCooldown()
    {
        // Keys are copied first because both the decrement and Remove change the dictionary, and
        // that would break a loop over its live key collection.
        string[] items = new string[cooldownedItems.Keys.Count];
        cooldownedItems.Keys.CopyTo(items, 0);

        foreach (string key in items)
        {
            cooldownedItems[key]--;
            PowerView view;
            if (itemViews.TryGetValue(key, out view))
            {
                view.UpdateCooldown(cooldownedItems[key]);
            }
            // e.g. 1 becomes 0: the view shows 0 and the id is removed, so IsElixirCooldowned
            // turns false for the next CheckElixirs.
            if (cooldownedItems[key] <= 0)
            {
                cooldownedItems.Remove(key);
            }
        }
    }

    /// <summary>
    /// Проверяет, доступен ли эликсир для использования.
    /// </summary>
    /// <param name="isClientTurn">Если <c>true</c>, ход клиента, иначе <c>false</c>.</param>
    private void CheckElixirs(bool isClientTurn)
    {
        ContextData data = new ContextData();
        // Validate receives the battle location under the key "Location".
        data.Set<BattleLocation>("Location", location);

        foreach (ChestSlot slot in elixirSlots)
        {
            ElixirItem elixirItem = (ElixirItem)slot.ChestItem;
            if (elixirItem.Validate(data))
            {
                // A valid elixir is usable only on the client's turn and off cooldown; one that
                // fails Validate stays disabled whatever the turn.
                this.itemViews[elixirItem.Id].controlIsEnabled = isClientTurn && !IsElixirCooldowned(elixirItem);
            }
            else
            {
                this.itemViews[elixirItem.Id].controlIsEnabled = false;
            }
        }
    }

    private bool IsElixirCooldowned(ElixirItem item)
    {
        // Presence of the id is the whole test, since ids leave the dictionary once their count
        // reaches zero.
        return this.cooldownedItems.ContainsKey(item.Id);
    }

    #endregion
}
