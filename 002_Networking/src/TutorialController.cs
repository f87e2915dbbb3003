/*
 * Shows paged tutorial panels for each scene and remembers which scenes a player has already seen.
 * Start picks the scene's pages from three parallel arrays and reads a per-player status string
 * from PlayerPrefs. On a first visit it opens the panel at once; otherwise it only places a button
 * that reopens it. Opening the panel replaces the button, builds the background and panel prefab
 * under this object, caches the panel's named parts and wires its buttons. Closing destroys every
 * child except the button and recreates the button, while the rigging view's show and close events
 * hide and restore the button.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tutorial page: a Resources path for an optional image, a title and the body text. An empty
/// path makes the page text-only.
/// </summary>
[System.Serializable]
public class TutorialObject
{
    public string Prefab;
    public string Title;
    public string Text;

    public TutorialObject(string prefab, string title, string text)
    {
        Prefab = prefab;
        Title = title;
        Text = text;
    }
}

/// <summary>
/// Everything this component creates is parented to its own transform, and DestroyTutorial clears
/// that transform by child name, so any other child placed under it would be destroyed too.
/// </summary>
public class TutorialController : MonoBehaviour
{
    /// <summary>
    /// Scene names are matched against Application.loadedLevelName. Both createTexts and
    /// ConfigPosBySceneName switch on them, so adding a scene means updating both.
    /// </summary>
    private const string SceneNameMap = "Map";
    private const string SceneNameHouse = "House_Room00";
    private const string SceneNameLab = "Lab";
    private const string SceneNameMiniGame = "LabMiniGame";
    private const string SceneNameCraft = "LabCraft";
    private const string SceneNameShop = "Shop";
    private const string SceneNameTraining = "Training";
    private const string SceneNameArena = "Arena";
    private const string SceneNameTower = "Tower";
    private const string SceneNameRig = "Rig";
    private const int tutorialCount_House = 3;
    /// <summary>
    /// Holds one character per status slot, with '0' meaning not yet shown. ConfigPosBySceneName
    /// uses slots 0 to 8 of these ten.
    /// </summary>
    private const string defaultTutorialsStatus = "0000000000";

    /// <summary>
    /// titles, texts and prefabs are parallel arrays: a page built from index i uses entry i of all
    /// three. Inserting or removing an entry shifts every later page used in createTexts.
    /// </summary>
    private static readonly string[] titles = {"Круг опыта","Иконка уровня","Полоса энергии",
                        "Полоса энергии", "Деньги","Лирк", "Выход","Инвентарь ресурсов","Инвентарь брони", "Слот для брони",
                        "Награды", "Характеристики Лира",
                        "Магазин", "", "Иконка товара", "", "Кнопка «Купить»","Лаборатория",
                        "Крафтинг", "Рецепты", "Стол", "Миниигра", "", "Бонусы", "Рейтинг", "Арена", "Рейтинг", "Перекрещенные мечи",
                        "Выбор противника", "Башня", "Картинка моба", "Имя и уровень", "Стрелки", "Перекрещенные мечи", 
                        "Город", "Кнопка выхода", "Зал Тренировки", "Стоимость в бою", "",
                        "Описание навыка"};

    private static readonly string[] texts = {
            "Опыт, получаемый Лиром. Чем больше опыта – тем выше уровень вашего Лира. С  уровнем повышаются характеристики Лира, он получает возможность надевать новую броню, изучать новые навыки и использовать новые предметы.",
            "Уровень вашего Лира.С каждым новым уровнем повышаются характеристики вашего Лира. Также с повышением уровня вы сможете надевать новую броню, изучать новые навыки и использовать новые предметы.",
            "Энергия позволяет вам производить все основные действия в игре. Вы можете принимать участие в сражениях:  на Арене с другими игроками или в Башне с монстрами. Также вы можете играть в миниигру в Лаборатории , чтобы добывать ресурсы.",
            "Ну и наконец, энергия тратится на производство брони и более редких ресурсов. Энергия восстанавливается по прошествии некоторого времени, восполнить ее быстрее можно с помощью поедания ресурсов и сбора кристалликов на карте города. Над полосой энергии отображается имя вашего Лира.",
            "Внутренняя игровая валюта. Лир получает деньги за победы в Башне и в миниигре. Деньги можно потратить на обучение новым навыкам в локации «Тренировка» или на покупку ресурсов, рецептов для крафта и обмундирования в локации «Магазин».",
            "Лирк - родная валюта Лиров с их планеты. Вы можете потратить ее на уникальные или редкие предметы. Приобрести Лирки можно за реальные деньги. Для перехода к покупке Лирков нажмите на кнопку «+».",
            "Выход на карту города или возвращение к предыдущему экрану.",
            "Инвентарь для ваших ресурсов. Ресурсами можно пополнять энергию, перетаскивая их на вашего Лира. Также в инвентарь складываются рецепты для крафта, которые можно купить в магазине или добыть в бою",
            "Здесь хранится обмундирование вашего Лира. Броня нужна для увеличения характеристик персонажа, таких как защита, атака и т.п.",
            "Чтобы надеть броню, перетащите ее в слот.",
            "При нажатии на кнопку с перекрещенными мечами вы попадёте в окно ваших достижений. Тут можно ознакомиться как с уже заработанными вами наградами, так и со списком наград, ждущих вас в будущем.",
            "Здесь можно увидеть, сколько у вашего Лира здоровья и энергии, узнать количество опыта, необходимое для получения слудеющего уровня, а также текущие показатели атаки и защиты.",
            "В магазине вы можете купить броню для вашего Лира, некоторые виды ресурсов и рецепты для создания вещей.",
            "Иконки переключения на различные виды товаров. Сверху вниз – Обмундирование; Ресурсы, пополняющие энергию; Ресурсы для создания вещей; Эликсиры;  Свитки рецептов; Утварь для дома.",
            "Вещь, которую вы можете приобрести. В правом левом углу указана цена предмета.",
            "Название и описание выбранного вами предмета.",
            "Нажмите «Купить», чтобы приобрести предмет",
           /*Lab*/  "Из Лаборатории вы можете попасть в раздел создания вещей, то есть,крафтинга, или в миниигру.",
           /*Craft*/"Здесь можно создавать броню, эликсиры и иные ресурсы. Для создания вам понадобится рецепт, который можно приобрести в Магазине или выбить в бою. Изучить полученный рецепт можно в локации Мой дом.",
            "Здесь можно взглянуть на изученные вами рецепты.",
            "Место для создания предметов. Для того, чтобы создать предмет, перетащите сюда необходимое кол-во ресурсов и совместите их. Вы можете изучить новые рецепты, экспериментируя соединением разных ресурсов!",
            "В миниигре вы собираете камни магической энергии на время. По результатам миниигры можно попасть в рейтинг: как в дневной, так и в месячный. В награду за миниигру вы получаете деньги и ресурсы",
            "Нажмите, чтобы начать миниигру.",
            "Для участия в миниигре вам предлагается три бонуса на выбор. Нажмите на необходимые вам, а затем на кнопку Начать.",
            "В миниигре существует рейтинги лучших игроков на текущий день и за текущий месяц. Играйте, чтобы статьпервым и получить в награду ценные ресурсы!",
            "На Арене вы можете сражаться с другими пользователями в бою.",
            "На Арене существует дневной и месячный рейтинг игроков. Сражайтесь с другими игроками, поднимайтесь в рейтинге и получайте в награду ценные призы. ",
            "Нажмите на иконку с перекрещенными мечами, чтобы найти противника.",
            "Сверху отображаются имя и уровень вашего соперника. Чтобы выбрать другого противника нажмите на кнопку «Выбрать другого». Игра подбирает вам соперников по вашему уровню и рейтингу из игроков, которые находятся в онлайне.",
           /*Tower*/   "В Башне вы можете сразиться с монстрами и получить при победе деньги и, с некоторой вероятностью,  ценные предметы или ресурсы.",
            "Изображение вашего противника.",
            "Имя и уровень вашего противника.",
            "Нажимайте «Вверх» или  «Вниз», чтобы перейти к другому противнику",
            "Нажмите, чтобы начать бой. Также бой можно начать, нажав на изображение  монстра.",
          /*Map*/   "С карты города вы можете перейти в Магазин, Лабораторию, в зал Тренировки, в Башню и на Арену. Здесь же расположены Банк и вход в локацию «Мой дом».",
            "Выход в главное меню",
          /*Training*/"Здесь вы можете за игровые деньги обучить Лира новым навыкам, которые он сможет применять в бою.",
            "Cтоимость навыка в бою.",
            "Навыки, которые ваш Лир может изучить",
            "Здесь можно увидеть название и описание заинтересовавшего вас навыка, его стоимость и уровень. Для того, чтобы выучить навык, нажмите на кнопку Изучить."};


    /// <summary>
    /// Resources paths for page images. An empty entry makes that page text-only, with its text
    /// anchored at the top marker instead of the bottom one.
    /// </summary>
    private static readonly string[] prefabs = {"Tutorial/000", "Tutorial/001", "Tutorial/002", "", "Tutorial/004", 
                        "Tutorial/005", "Tutorial/006", "Tutorial/007", "Tutorial/008", "Tutorial/009", 
                        "Tutorial/010", "Tutorial/011", "", "Tutorial/013", "Tutorial/014", "Tutorial/015",
                        "Tutorial/016", "", "Tutorial/018", "Tutorial/019", "Tutorial/020", "Tutorial/021", 
                        "Tutorial/022", "", "Tutorial/026", "", "Tutorial/026", "Tutorial/027", "Tutorial/028", 
                        "", "Tutorial/030", "Tutorial/031", "Tutorial/032", "Tutorial/033", "", "Tutorial/006", 
                        "", "Tutorial/037", "Tutorial/038", "Tutorial/039" };

    /// <summary>
    /// Prefabs instantiated for the background, the reopen button and the panel itself.
    /// RenderCamera is handed to the panel's PackedSprite.
    /// </summary>
    public GameObject Background;
    public GameObject TutorialBtn;
    public GameObject TutorialPrefab;
    public Camera RenderCamera;
    
    /// <summary>
    /// Pages for the loaded scene, set once by createTexts in Start.
    /// </summary>
    private TutorialObject[] Tutorial;
    /// <summary>
    /// In-memory copy of the saved status string. SetCurentTutorialStatus edits it, and
    /// SetTutorialsStatus must then write it back.
    /// </summary>
    private string tutorialsStatus;
    
    /// <summary>
    /// While true, OnTutorialTap ignores taps on the close button. CreateTutorial resets it to
    /// false.
    /// </summary>
    private bool screenLock;
    /// <summary>
    /// The reopen button, which is gone while the panel is open or the rigging view is shown. Unity
    /// compares a destroyed object as equal to null, and the null checks on this field depend on
    /// that.
    /// </summary>
    private UIButton tutorial_btn;
    /// <summary>
    /// Last panel width reported by resize_tutorial. ShowCurrentPage reuses it to size the text on
    /// later pages.
    /// </summary>
    private float text_width;
    private SpriteText tutorialText;
    private SpriteText tutorialTitle;
    private GameObject tutorialGO;
    /// <summary>
    /// Marker objects inside the panel. Text-only pages put their text at the top marker and pages
    /// with an image use the bottom marker; the image itself is placed from the top marker.
    /// </summary>
    private GameObject tutorialTextPossTop;
    private GameObject tutorialTextPossBottom;
    /// <summary>
    /// The current page's image instance, replaced on each page change.
    /// </summary>
    private GameObject tutorialImage;
    private UIButton tutorialImageUI;
    /// <summary>
    /// Zero-based page index. It is never reset, so reopening the panel shows the page last viewed.
    /// </summary>
    private int tutorialPage = 0;
    
    /// <summary>
    /// Subscribes to the rigging view's static events while enabled. OnDisable removes the same
    /// handlers so they stop reaching this controller.
    /// </summary>
    void OnEnable()
    {
        UIRiggingViewController.RiggingShow += UiRiggingViewControllerOnRiggingShow;
        UIRiggingViewController.RiggingClose += UiRiggingViewControllerOnRiggingClose;
    }

    void OnDisable()
    {
        UIRiggingViewController.RiggingShow -= UiRiggingViewControllerOnRiggingShow;
        UIRiggingViewController.RiggingClose -= UiRiggingViewControllerOnRiggingClose;
    }

    // Use this for initialization
    void Start ()
    {
        // createTexts must run first because everything below reads Tutorial. The empty scene name
        // yields zero pages, so nothing is created.
        createTexts(Application.loadedLevelName);

        if (Tutorial.Length > 0) {
            tutorialsStatus = GetTutorialsStatus();  
            // On a first visit the panel opens immediately, and the scene is marked seen and saved
            // at once so the next load shows only the reopen button. Scenes without a status slot,
            // such as Rig (slot -1), always read as unseen and open the panel on every load.
            if (!GetCurentTutorialStatus(tutorialsStatus))
            {
                CreateTutorial();
                SetCurentTutorialStatus(true);
                SetTutorialsStatus(tutorialsStatus);
            }
            else
            {
                // The scene is already seen, so only the reopen button is placed.
                CreateTutorialBtn();
            }              
        }
    }

    /// <summary>
    /// Builds the page list from a fixed index range of the parallel arrays; for example, Tower
    /// takes indices 29 to 33 as five pages. The order within a case is the page order, and an
    /// unlisted scene name leaves Tutorial unchanged.
    /// </summary>
    private void createTexts(string scene)
    {
        switch (scene)
        {
            case "":
                Tutorial = new TutorialObject[0];
                break;
            case SceneNameMap:
                Tutorial = new TutorialObject[2];
                Tutorial[0] = new TutorialObject(prefabs[34], titles[34], texts[34]);
                Tutorial[1] = new TutorialObject(prefabs[35], titles[35], texts[35]);
                break;
            case SceneNameHouse:
                Tutorial = new TutorialObject[8];
                Tutorial[0] = new TutorialObject(prefabs[0], titles[0], texts[0]);
                Tutorial[1] = new TutorialObject(prefabs[1], titles[1], texts[1]);
                Tutorial[2] = new TutorialObject(prefabs[2], titles[2], texts[2]);
                Tutorial[3] = new TutorialObject(prefabs[3], titles[3], texts[3]);
                Tutorial[4] = new TutorialObject(prefabs[4], titles[4], texts[4]);
                Tutorial[5] = new TutorialObject(prefabs[5], titles[5], texts[5]);
                Tutorial[6] = new TutorialObject(prefabs[6], titles[6], texts[6]);
                Tutorial[7] = new TutorialObject(prefabs[7], titles[7], texts[7]);
                break;
            case SceneNameRig:
                Tutorial = new TutorialObject[4];
                Tutorial[0] = new TutorialObject(prefabs[8], titles[8], texts[8]);
                Tutorial[1] = new TutorialObject(prefabs[9], titles[9], texts[9]);
                Tutorial[2] = new TutorialObject(prefabs[10], titles[10], texts[10]);
                Tutorial[3] = new TutorialObject(prefabs[11], titles[11], texts[11]);
                break;
            case SceneNameArena:
                Tutorial = new TutorialObject[4];
                Tutorial[0] = new TutorialObject(prefabs[25], titles[25], texts[25]);
                Tutorial[1] = new TutorialObject(prefabs[26], titles[26], texts[26]);
                Tutorial[2] = new TutorialObject(prefabs[27], titles[27], texts[27]);
                Tutorial[3] = new TutorialObject(prefabs[28], titles[28], texts[28]);
                break;
            case SceneNameTower:
                Tutorial = new TutorialObject[5];
                Tutorial[0] = new TutorialObject(prefabs[29], titles[29], texts[29]);
                Tutorial[1] = new TutorialObject(prefabs[30], titles[30], texts[30]);
                Tutorial[2] = new TutorialObject(prefabs[31], titles[31], texts[31]);
                Tutorial[3] = new TutorialObject(prefabs[32], titles[32], texts[32]);
                Tutorial[4] = new TutorialObject(prefabs[33], titles[33], texts[33]);
                break;
            case SceneNameLab:
                Tutorial = new TutorialObject[1];
                Tutorial[0] = new TutorialObject(prefabs[17], titles[17], texts[17]);
                break;
            case SceneNameMiniGame:
                Tutorial = new TutorialObject[4];
                Tutorial[0] = new TutorialObject(prefabs[21], titles[21], texts[21]);
                Tutorial[1] = new TutorialObject(prefabs[22], titles[22], texts[22]);
                Tutorial[2] = new TutorialObject(prefabs[23], titles[23], texts[23]);
                Tutorial[3] = new TutorialObject(prefabs[24], titles[24], texts[24]);
                break;
            case SceneNameCraft:
                Tutorial = new TutorialObject[3];
                Tutorial[0] = new TutorialObject(prefabs[18], titles[18], texts[18]);
                Tutorial[1] = new TutorialObject(prefabs[19], titles[19], texts[19]);
                Tutorial[2] = new TutorialObject(prefabs[20], titles[20], texts[20]);
                break;
            case SceneNameShop:
                Tutorial = new TutorialObject[5];
                Tutorial[0] = new TutorialObject(prefabs[12], titles[12], texts[12]);
                Tutorial[1] = new TutorialObject(prefabs[13], titles[13], texts[13]);
                Tutorial[2] = new TutorialObject(prefabs[14], titles[14], texts[14]);
                Tutorial[3] = new TutorialObject(prefabs[15], titles[15], texts[15]);
                Tutorial[4] = new TutorialObject(prefabs[16], titles[16], texts[16]);
                break;
            case SceneNameTraining:
                Tutorial = new TutorialObject[4];
                Tutorial[0] = new TutorialObject(prefabs[36], titles[36], texts[36]);
                Tutorial[1] = new TutorialObject(prefabs[37], titles[37], texts[37]);
                Tutorial[2] = new TutorialObject(prefabs[38], titles[38], texts[38]);
                Tutorial[3] = new TutorialObject(prefabs[39], titles[39], texts[39]);
                break;
        }
    }

    /// <summary>
    /// Hides the reopen button while the rigging view is open. this != null uses Unity's equality,
    /// which is false for a destroyed component, so a handler firing after destruction does
    /// nothing.
    /// </summary>
    private void UiRiggingViewControllerOnRiggingShow(object sender, System.EventArgs eventArgs)
    {
        if (this != null && tutorial_btn != null) {
            Destroy(tutorial_btn.gameObject);
        }
    }

    /// <summary>
    /// Restores the button when the rigging view closes, but only if none exists, so no second
    /// button is made.
    /// </summary>
    private void UiRiggingViewControllerOnRiggingClose(object sender, System.EventArgs eventArgs)
    {
        if (this != null && tutorial_btn == null) {
            CreateTutorialBtn();
        }
    }

    /// <summary>
    /// Reached through the name string that CreateTutorialBtn assigns, so renaming this method
    /// disconnects the button. Reopening marks the scene seen and saves again.
    /// </summary>
    private void OnTutorialBtnTap()
    {
        CreateTutorial();
        SetCurentTutorialStatus(true);
        SetTutorialsStatus(tutorialsStatus);
        SoundPlayer.PlaySound("ButtonClick");
    }

    /// <summary>
    /// Reached by name from the panel's close button.
    /// </summary>
    private void OnTutorialTap()
    {
        if (!screenLock) {
            DestroyTutorial();
            
            SoundPlayer.PlaySound("ButtonClick");
        }
    }

    /// <summary>
    /// Walks the children from last to first and destroys all except the one named "tutorial_btn".
    /// This removes the background, panel and page image together. Destroy takes effect at the end
    /// of the frame, so the index walk is not disturbed.
    /// </summary>
    private void DestroyTutorial()
    {
        for (int i = transform.childCount - 1; i >= 0; i--) {
            GameObject c = transform.GetChild(i).gameObject;
            if (c.name != "tutorial_btn") {
                Destroy(c);
            }
        }
            
        // CreateTutorial destroyed the button when the panel opened, so this normally recreates
        // it.
        if (tutorial_btn == null)
        {
            CreateTutorialBtn();
        }

        // Cleared so that references to destroyed parts are not reused; CreateTutorial fills them
        // again.
        tutorialText = null;
        tutorialTitle = null;
        tutorialTextPossTop = null;
        tutorialTextPossBottom = null;
    }

    /// <summary>
    /// Instantiates the reopen button at this object's position as a child and names it
    /// "tutorial_btn". DestroyTutorial relies on that exact name to spare it.
    /// </summary>
    public void CreateTutorialBtn()
    {
        GameObject btn = (GameObject)Instantiate(TutorialBtn);
        btn.transform.parent = transform;
        btn.transform.position = transform.position;
        btn.name = "tutorial_btn";

        UIButton ui = btn.GetComponent<UIButton>();
        // The button calls the method named here on this component, so the handler is given as a
        // string.
        ui.scriptWithMethodToInvoke = this;
        ui.methodToInvoke = "OnTutorialBtnTap";
        tutorial_btn = ui;
    }

    /// <summary>
    /// Builds the panel and shows the page at tutorialPage. The button is destroyed first, so only
    /// the panel is visible. The background and panel become children of this transform so that
    /// DestroyTutorial can remove them.
    /// </summary>
    private void CreateTutorial()
    {
        screenLock = false;
        
        if (tutorial_btn != null) {
            Destroy(tutorial_btn.gameObject);
        }

        
        GameObject back = (GameObject) Instantiate(Background);
        back.transform.parent = transform;
        
        GameObject prefab = (GameObject) Instantiate(TutorialPrefab);
        prefab.transform.parent = transform;

        PackedSprite res = prefab.GetComponent<PackedSprite>();
        res.RenderCamera = RenderCamera;

        // resize_tutorial runs when the panel sprite reports a new size. It stores the width and
        // lays out the current page's text again.
        res.SetSpriteResizedDelegate(resize_tutorial);

        //Перебираем все составные части okna и сохраняем для работы с ними
        for (int i = prefab.transform.childCount - 1; i >= 0; i--) {
            // Parts are found by exact child name. A renamed child in the prefab leaves its field
            // unset or its button unwired.
            GameObject c = prefab.transform.GetChild(i).gameObject;
            
            if (c.name == "TutorialTextPosBottom")
            {
                tutorialTextPossBottom = c;
            }
            
            if (c.name == "TutorialTextPosTop")
            {
                tutorialTextPossTop = c;
            }
            
            if (c.name == "TutorialText")
            {
                tutorialText = c.GetComponent<SpriteText>();
                // Text and title start empty until ShowCurrentPage fills them.
                tutorialText.Text = "";
            }
                
            if (c.name == "TutorialTitle")
            {
                tutorialTitle = c.GetComponent<SpriteText>();
                tutorialTitle.Text = "";
            }
            
            if (c.name == "TutorialBtnClose")
            {
                UIButton ui = c.GetComponent<UIButton>();
                ui.scriptWithMethodToInvoke = this;
                ui.methodToInvoke = "OnTutorialTap";
            }

            if (c.name == "TutorialBtnClose")
            {
                UIButton ui = c.GetComponent<UIButton>();
                ui.scriptWithMethodToInvoke = this;
                ui.methodToInvoke = "OnTutorialTap";
            }

            // The arrow buttons page through the list with the private PrevPage and NextPage
            // methods, which are reached only through these name strings.
            if (c.name == "TutorialBtnLeft")
            {
                UIButton ui = c.GetComponent<UIButton>();
                ui.scriptWithMethodToInvoke = this;
                ui.methodToInvoke = "PrevPage";
            }

            if (c.name == "TutorialBtnRight")
            {
                UIButton ui = c.GetComponent<UIButton>();
                ui.scriptWithMethodToInvoke = this;
                ui.methodToInvoke = "NextPage";
            }
        }

        ShowCurrentPage();
    }

    /// <summary>
    /// Width example: a 500-unit panel gives a maxWidth of 500 - 60 = 440, keeping 12% as a margin.
    /// The anchor and position follow the same rule as ShowCurrentPage: text-only pages hang from
    /// the top marker, and pages with an image sit up from the bottom marker.
    /// </summary>
    private void resize_tutorial(float newWidth, float newHeight, SpriteRoot sprite)
    {
        text_width = newWidth;
        tutorialText.maxWidth = newWidth - newWidth * .12f;
        tutorialText.Text = Tutorial[tutorialPage].Text;
        if (Tutorial[tutorialPage].Prefab == "") {
            tutorialText.Anchor = SpriteText.Anchor_Pos.Upper_Center;
            tutorialText.transform.position = tutorialTextPossTop.transform.position;
        }
        else
        {
            tutorialText.Anchor = SpriteText.Anchor_Pos.Lower_Center;
            tutorialText.transform.position = tutorialTextPossBottom.transform.position;
        }

        tutorialText.maxWidth = newWidth - newWidth * .12f;
        tutorialText.Text = Tutorial[tutorialPage].Text;
    }

    /// <summary>
    /// Stops at the first page. The click sound plays even when the page does not change.
    /// </summary>
    void PrevPage()
    {
        if (tutorialPage > 0) {
            tutorialPage--;
            ShowCurrentPage();
        }

        SoundPlayer.PlaySound("ButtonClick");
    }

    /// <summary>
    /// With 4 pages, tutorialPage rises to 3 at most; further taps only play the sound.
    /// </summary>
    void NextPage()
    {
        if (tutorialPage < (Tutorial.Length -1)) {
            tutorialPage++;
            ShowCurrentPage();
        }

        SoundPlayer.PlaySound("ButtonClick");
    }

    /// <summary>
    /// Lays out the page at tutorialPage. It sets the text width from the stored panel width and
    /// removes the previous image. It then chooses the text position and an optional image by
    /// whether the page has a prefab path.
    /// </summary>
    private void ShowCurrentPage()
    {
        tutorialText.maxWidth = text_width - text_width * .12f;
        // A tutorialPage past the end leaves the panel as it was.
        if (tutorialPage <= (Tutorial.Length - 1)) {
            if (tutorialImage != null) {
                Destroy(tutorialImage);
            }

            if (Tutorial[tutorialPage].Prefab == "")
            {
                tutorialText.Anchor = SpriteText.Anchor_Pos.Upper_Center;
                tutorialText.transform.position = tutorialTextPossTop.transform.position;
            }
            else
            {
                tutorialText.Anchor = SpriteText.Anchor_Pos.Lower_Center;
                tutorialText.transform.position = tutorialTextPossBottom.transform.position;

                // Loads the image from Resources by its path. It is parented to this transform
                // rather than to the panel, and DestroyTutorial removes it with the other
                // children.
                tutorialImage = (GameObject)(Instantiate(Resources.Load(Tutorial[tutorialPage].Prefab)));
                UIButton tutImageUi = tutorialImage.GetComponent<UIButton>();

                tutorialImage.transform.parent = transform;
                // The image keeps the top marker's x and z and is lowered by half its UIButton
                // height; a height of 80, for example, puts it 40 units below the marker.
                tutorialImage.transform.position = new Vector3(tutorialTextPossTop.transform.position.x,
                    tutorialTextPossTop.transform.position.y - tutImageUi.height/2,
                    tutorialTextPossTop.transform.position.z);
            }

            if (tutorialText != null)
            {
                tutorialText.Text = Tutorial[tutorialPage].Text;
            }
            
            if (tutorialTitle != null)
            {
                // Example: the second of four pages shows "Title (2/4)".
                tutorialTitle.Text = Tutorial[tutorialPage].Title + " (" + (tutorialPage + 1) + "/" + Tutorial.Length + ")";
            }
        }
    }

    /// <summary>
    /// Swaps one character: "0000000000" with index 2 and '1' gives "0010000000". The index must
    /// lie inside the string or Remove throws, which is why the callers check bounds first.
    /// </summary>
    private string ReplaceCharInString(string str, int index, char newSymb)
    {
        string t = str;
        t = t.Remove(index, 1);
        t = t.Insert(index, newSymb.ToString());
        return t;
    }

    /// <summary>
    /// Maps a scene name to its slot in the status string: 0 to 8 for the scenes listed. The empty
    /// name, Rig and any other name give -1, meaning no slot.
    /// </summary>
    private int ConfigPosBySceneName(string sceneName)
    {
        var result = -1;
        switch (sceneName)
        {
            case "":
                result = -1;
                break;
            case SceneNameMap:
                result = 0;
                break;
            case SceneNameHouse:
                result = 1;
                break;
            case SceneNameLab:
                result = 2;
                break;
            case SceneNameCraft:
                result = 3;
                break;
            case SceneNameShop:
                result = 4;
                break;
            case SceneNameTraining:
                result = 5;
                break;
            case SceneNameMiniGame:
                result = 6;
                break;
            case SceneNameArena:
                result = 7;
                break;
            case SceneNameTower:
                result = 8;
                break;
        }
        return result;
    }
    
    /// <summary>
    /// Changes only the in-memory string, so SetTutorialsStatus must follow to persist it. A -1
    /// slot, or a saved string too short for the slot, leaves the string unchanged.
    /// </summary>
    private void SetCurentTutorialStatus(bool status)
    {
        int positionInString = ConfigPosBySceneName(Application.loadedLevelName);
        if (tutorialsStatus.Length > positionInString && positionInString >= 0) {
            if (status) {
                tutorialsStatus = ReplaceCharInString(tutorialsStatus, positionInString, '1');
            }
            else
            {
                tutorialsStatus = ReplaceCharInString(tutorialsStatus, positionInString, '0');
            }
        }        
    }

    /// <summary>
    /// A '0' in the slot means unseen, and any other character counts as seen. No slot, or a string
    /// too short for it, also returns false, so such scenes show the tutorial.
    /// </summary>
    private bool GetCurentTutorialStatus(string StatusStr)
    {
        int positionInString = ConfigPosBySceneName(Application.loadedLevelName);
        if (StatusStr.Length > positionInString && positionInString >= 0) {
            if (StatusStr[positionInString] == '0')
            {
                return false;
            }
            return true;
        }
        return false;        
    }

    /// <summary>
    /// The key includes the player ID, so each player's progress is stored separately.
    /// </summary>
    private void SetTutorialsStatus(string status)
    {
        PlayerPrefs.SetString("TutorialEnable_" + Game.PlayerInfo.ID, status);
    }

    /// <summary>
    /// With nothing saved for this player, it falls back to the all-zero default, so every scene
    /// counts as unseen.
    /// </summary>
    private string GetTutorialsStatus()
    {
        var tutorialStatus = "";
        if (PlayerPrefs.HasKey("TutorialEnable_" + Game.PlayerInfo.ID))
        {
            tutorialStatus = PlayerPrefs.GetString("TutorialEnable_" + Game.PlayerInfo.ID);
        }
        else
        {
            tutorialStatus = defaultTutorialsStatus;
        }
        return tutorialStatus;
    }
}
