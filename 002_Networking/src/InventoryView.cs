/*
 * Slide-in inventory panel that lists the chest's items for one category tab at a time. Initialize
 * binds a chest and a drop strategy, names each tab by its index and wires its input, then
 * Recalculate redraws the tabs and refills the scroll list; chest changes and tab taps repeat that
 * refill. The panel is moved down on its first Update. After that, ShowHide and the Reveal
 * coroutine move it up or down by the pivot distance, and busy blocks a new toggle while one runs.
 * The first instance is kept in the static Instance.
 */
using System.Collections;
using UnityEngine;
using System;

public class InventoryView : MonoBehaviour
{
    #region Public fields

    /// <summary>
    /// The vertical distance between these two pivots is how far the panel travels when shown or
    /// hidden.
    /// </summary>
    public Transform upPivot;
    public Transform downPivot;

    public UIButton[] tabs;
    /// <summary>
    /// Holds ButtonPressed between OnEnable and OnDisable; Initialize hands this delegate to every
    /// tab.
    /// </summary>
    public EZInputDelegate OnTabSwitch;

    public GameObject chestItemPatern;
    public GameObject chestSlotPatern;

    #endregion

    /// <summary>
    /// Given to each item view FillActiveCategory builds, and reused by Initialize(Chest) on later
    /// calls.
    /// </summary>
    private IDroppable dropStrategy;
    private static InventoryView instance;
    private UIScrollListExtended uiScrollList;
    private Vector2 listAreaSize;
    private float screenWidth;
    private float screenHeight;
    /// <summary>
    /// Target state of the panel. It is flipped before Reveal starts, so during a slide it already
    /// names where the panel is heading.
    /// </summary>
    private Boolean isVisible;
    private Transform revealButton;
    /// <summary>
    /// Index the page buttons scroll to; ScrollLeft clamps it at 0 and ScrollRight at the list's
    /// last index.
    /// </summary>
    private int focusedItem;
    private Chest chest;

    public bool busy
    {
        // True only while Reveal runs.
        get;
        private set;
    }

    public float hideTime = 1.0f;
    public AnimationCurve hideCurve = AnimationCurve.EaseInOut(0.0f, 0.0f, 1.0f, 1.0f);

    /// <summary>
    /// Compared against each slot's ChestCategory as an integer, so tab indices follow the category
    /// enum's values.
    /// </summary>
    public Int32 activeTab = 2;
    /// <summary>
    /// Replaced with tabs.Length in Initialize; until then Recalculate assumes five tabs.
    /// </summary>
    private Int32 tabsNumber = 5;

    #region Instance
    public static InventoryView Instance
    {
        get { return instance; }
    }

    #endregion

    /// <execution>
    /// This function is called when the object becomes enabled and active.
    /// </execution>
    protected virtual void OnEnable()
    {
        OnTabSwitch += ButtonPressed;
    }

    /// <execution>
    /// This function is called when the behaviour becomes disabled () or inactive.
    /// </execution>
    protected virtual void OnDisable()
    {
        OnTabSwitch -= ButtonPressed;
    }

    /// <execution>
    /// This function is called when the MonoBehaviour will be destroyed.
    /// </execution>
    protected virtual void OnDestroy()
    {
        if (this.chest != null)
        {
            this.chest.ChestChanged -= Chest_ChestChanged;
        }
    }

    #region Methods

    private void Awake() 
    {
        // The first InventoryView sets Instance. Any later one logs an error and destroys only its
        // own component, not its GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Debug.LogError("Only one InventoryView handler allowed in scene");
            Destroy(this);
        }
    }

    private Boolean firstUpdate = true;
    private void Update()
    {
        // Runs on the first frame, after Awake and Start, while isVisible is still false, so the
        // panel starts shifted down by the pivot distance.
        if (firstUpdate)
        {
            HideImmediate();
            firstUpdate = false;
        }
    }

    private void Chest_ChestChanged(object sender, EventArgs e)
    {
        this.Recalculate();
    }

    /// <глава="Callback">
    /// Обработчик нажатия на вкладку
    /// </глава>
    private void ButtonPressed(ref POINTER_INFO ptrInfo)
    {
        // Only taps switch tabs. The index comes from the name Initialize gave the tab, e.g. a tab
        // named "3" selects category 3.
        if (ptrInfo.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            Int32 index = Int32.Parse(ptrInfo.targetObj.name);
            activeTab = index;
            this.Recalculate();

            // A hidden panel is shown, and ShowHide plays the click itself; an already visible
            // panel plays the click here.
            if (!isVisible)
            {
                this.Show();
            }
            else
            {
                SoundPlayer.PlaySound("ButtonClick");
            }
        }
    }

    /// <summary>
    /// Заполняет контейнер элементами текущего раздела
    /// </summary>
    private void FillActiveCategory()
    {
        // Every refill discards and re-creates all slot views for the tab, and the list scrolls
        // back to its start afterwards.
        uiScrollList.ClearList(true);
        if (chest != null)
        {
            foreach (var slot in this.chest.Slots)
            {
                if ((Int32)slot.ChestCategory == activeTab)
                {
                    // Each matching slot becomes a non-draggable container from chestSlotPatern.
                    // It holds a draggable item prefab loaded from Items/<id>, placed at local z
                    // −3 inside it.
                    GameObject slotContainer = (GameObject)Instantiate(chestSlotPatern);
                    ChestSlotView slotView = slotContainer.GetComponent<ChestSlotView>();
                    slotView.IsDraggable = false;
                    slotView.ItemsCount = slot.ItemsCount;
                    slotView.RenderCamera = this.uiScrollList.renderCamera;


                    GameObject item = (GameObject)Instantiate(Resources.Load("Items/" + slot.ChestItem.Id));
                    item.transform.parent = slotContainer.transform;
                    item.transform.localPosition = new Vector3(0.0f, 0.0f, -3.0f);
                    ItemView itemView = item.GetComponent<ItemView>();
                    itemView.Item = slot.ChestItem;
                    itemView.ScrollListContainer = uiScrollList;
                    itemView.IsDraggable = true;
                    itemView.IncludeTextInAutoCollider = false;
                    // Replaces the SimpleIconStrategy that ItemView sets in Awake with the panel's
                    // strategy.
                    itemView.DropStrategy = dropStrategy;
                    itemView.DragOffset = 0;

                    uiScrollList.AddItem(slotContainer);
                }
            }    
            uiScrollList.ScrollListTo(0.0f);
            uiScrollList.PositionItems();
        }
        else
        {
            Debug.LogError("InventoryView is not initialized. Chest is null.");
        }
    }

    #endregion

    private Vector3 HalfScreenShift(Vector3 position)
    {
        // Shifts a point by half the stored screen size toward the lower left, e.g. with 960 by
        // 640 it moves by (−480, −320, 0).
        position = position + Vector3.left * screenWidth / 2.0f;
        position = position + Vector3.down * screenHeight / 2.0f;
        return position;
    }

    #region Public methods

    /// <summary>
    /// Инициализирует вью.
    /// </summary>
    /// <param name="chest">Сундук.</param>
    public void Initialize(Chest chest)
    {
        AssertUtils.NotNull(chest, "chest");
        if (dropStrategy != null)
        {
            // A strategy set by an earlier Initialize takes precedence; a new ChestItemStrategy is
            // used only when none has been set yet.
            Initialize(chest, dropStrategy);
        }
        else
        {
            Initialize(chest, new ChestItemStrategy());
        }
    }

    /// <summary>
    /// Инициализирует вью.
    /// </summary>
    /// <param name="chest">Сундук.</param>
    /// <param name="dropStrategy">Стратегия добавления элементов сундука в список прокрутки.</param>
    public void Initialize(Chest chest, IDroppable dropStrategy)
    {
        AssertUtils.NotNull(chest, "chest");
        AssertUtils.NotNull(dropStrategy, "dropStrategy");

        // A later call moves the subscription from the previous chest to this one.
        if (this.chest != null)
        {
            this.chest.ChestChanged -= Chest_ChestChanged;
        }
        this.chest = chest;
        this.chest.ChestChanged += Chest_ChestChanged;
        this.dropStrategy = dropStrategy;

        // получаем корректное количество вкладок
        tabsNumber = tabs.Length;

        // устанавливаем область для списка инструментов
        uiScrollList = GetComponentInChildren<UIScrollListExtended>();
        uiScrollList.SetupCameraAndSizes();

        // Задаем имена вкладок по их индексу
        // Устанавливаем их обработчики
        revealButton = transform.Find("HideButton");

        for (Int32 i = 0; i < tabsNumber; i++)
        {
            // Naming each tab by its index is what lets ButtonPressed map a tap back to a
            // category.
            tabs[i].transform.name = i.ToString();
            // OnTabSwitch must already hold ButtonPressed, so Initialize has to follow OnEnable.
            // The delegate is removed first so a later call doesn't add it twice.
            tabs[i].RemoveInputDelegate(OnTabSwitch);
            tabs[i].AddInputDelegate(OnTabSwitch);
        }

        this.Recalculate();
    }

    public void Recalculate()
    {
        // обновляем визуальное представление вкладок
        for (Int32 i = 0; i < tabsNumber; i++)
        {
            // The active tab shows its first child and hides its own renderer; every other tab
            // shows the renderer and hides that child.
            if (i == activeTab)
            {
                tabs[i].transform.GetChild(0).gameObject.SetActiveRecursively(true);
                tabs[i].renderer.enabled = false;
            }
            else
            {
                tabs[i].transform.GetChild(0).gameObject.SetActiveRecursively(false);
                tabs[i].renderer.enabled = true;
            }
        }
       
        FillActiveCategory();
    }

    /// <глава="Callback">
    /// Демонстрирует или прячет инвентарь в зависимости от текущего состояния
    /// </глава>
    public void ShowHide() // callback метод
    {
        // A toggle made during a slide is dropped, not queued.
        if (busy)
        {
            return;
        }

        // isVisible flips before the coroutine starts, so Reveal moves toward the new state.
        isVisible = !isVisible;
        StartCoroutine(Reveal());

        SoundPlayer.PlaySound("ButtonClick");
    }

    public void Show()
    {
        // Does nothing when the panel is already visible or already heading there.
        if (isVisible)
        {
            return;
        }

        this.ShowHide();
    }

    /// <глава="ScrollListMethods, Callback">
    /// Перемещает инвентарь на 1 страницу влево
    /// </глава>
    public void ScrollLeft()
    {
        // Pages left by one screenful, e.g. from 9 with 4 visible to 5, then 1, then 0 after
        // clamping.
        focusedItem -= uiScrollList.visibleItemsCount;
        if (focusedItem < 0)
        {
            focusedItem = 0;
        }

        // анимируем скрол
        uiScrollList.ScrollToItem(focusedItem, 0.5f, EZAnimation.EASING_TYPE.ExponentialOut);

        SoundPlayer.PlaySound("ButtonClick");
    }

    /// <глава="ScrollListMethods, Callback">
    /// Перемещает инвентарь на 1 страницу вправо
    /// </глава>
    public void ScrollRight()
    {
        // Pages right the same way, e.g. with 10 items and 4 visible: 0, 4, 8, then 9 after
        // clamping to the last index.
        focusedItem += uiScrollList.visibleItemsCount;
        if (focusedItem > uiScrollList.Count - 1)
        {
            focusedItem = uiScrollList.Count - 1;
        }

        // анимируем скрол
        uiScrollList.ScrollToItem(focusedItem, 0.5f, EZAnimation.EASING_TYPE.ExponentialOut);

        SoundPlayer.PlaySound("ButtonClick");
    }

    IEnumerator Reveal()
    {
        busy = true;

        Vector3 sour = transform.position;

        // e.g. pivots at y 5 and y 1 give hideDist 4, so showing raises the panel by 4 from where
        // it is and hiding lowers it by 4.
        float hideDist = upPivot.position.y - downPivot.position.y;

        Vector3 targ;

        // The button is looked up again by name in case Initialize has not run yet.
        if (revealButton == null)
        {
            revealButton = transform.Find("HideButton");
        }

        if (isVisible)
        {
            // Subtracting Vector3.down raises the panel. The reveal button sits at 0 degrees when
            // shown and 180 when hidden.
            targ = transform.position - Vector3.down * hideDist;
            revealButton.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        }
        else
        {
            targ = transform.position + Vector3.down * hideDist;
            revealButton.rotation = Quaternion.Euler(0.0f, 0.0f, 180.0f);
        }

        // t runs from 0 toward hideTime, and hideCurve maps t/hideTime to the blend. The last
        // frame can stop short, so the assignment after the loop snaps exactly to targ.
        for (float t = 0.0f; t < hideTime; t += Time.deltaTime)
        {
            transform.position = Vector3.Lerp(sour, targ, hideCurve.Evaluate(t / hideTime));
            yield return null;
        }
        transform.position = targ;

        busy = false;
    }

    public void HideImmediate()
    {
        Vector3 targetPosition;
        // Same move as Reveal, with no animation and no busy flag. It is relative to the current
        // position, so each call shifts the panel by another hideDist.
        float hideDist = upPivot.position.y - downPivot.position.y;
        if (revealButton == null)
        {
            revealButton = transform.Find("HideButton");
        }

        if (isVisible)
        {
            targetPosition = transform.position - Vector3.down * hideDist;
            revealButton.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        }
        else
        {
            targetPosition = transform.position + Vector3.down * hideDist;
            revealButton.rotation = Quaternion.Euler(0.0f, 0.0f, 180.0f);
        }

        transform.position = targetPosition;
    }

    #endregion
}
