using UnityEngine;
using System.Collections.Generic;
using renbeMex.iPet.Client.Networking;
using renbeMex.iPet.Common.Serialization;

/// <summary>
/// Представление соперника.
/// </summary>
public class ArenaLobbyView : MonoBehaviour {

    /// <summary>
    /// Соперник.
    /// </summary>
    public ArenaLobbyUserInfo enemy;

    /// <summary>
    /// Контроллер арены.
    /// </summary>
    public UIArenaController uiArenaController;

    /// <summary>
    /// Имя соперника.
    /// </summary>
    public SpriteText userName;

    /// <summary>
    /// Уровень питомца.
    /// </summary>
    public SpriteText level;

    /// <summary>
    /// Облик питомца.
    /// </summary>
    public SimpleSprite avatar;

    /// <summary>
    /// Аватар для неизвестных.
    /// </summary>
    public Texture defaultAvatar;

    /// <summary>
    /// Аватар для малышей.
    /// </summary>
    public Texture petAvatar;

    /// <summary>
    /// Кнопка начала боя.
    /// </summary>
    public UIButton fightButton;

    /// <summary>
    /// Номер странички для сохранения исторрии.
    /// </summary>
    public int lastPageIndex;

    /// <summary>
    /// Номер игрока в списке для сохранения исторрии.
    /// </summary>
    public int lastEnemyIndex;

    /// <summary>
    /// Список онлайн, для запроса следующего.
    /// </summary>
    private List<ArenaLobbyUserInfo> friendList;

    /// <summary>
    /// Список онлайн.
    /// </summary>
    private List<ArenaLobbyUserInfo> enemyList;

    /// <summary>
    /// Инстанция аватарки.
    /// </summary>
    private GameObject avatarInstance;

    /// <summary>
    /// Текущий префаб питомца.
    /// </summary>
    private string prefabName;

    /// <summary>
    /// Карта соответствия любимки-номер.
    /// </summary>
    private static Dictionary<string, int> petMap;

    private static Dictionary<string, int> petFaceMap;

    private static Dictionary<string, int> petArmMap;

    public void OnEnable() {
        // Handlers are subscribed only while the view is active. This keeps static events from
        // holding or calling a disabled view.
        CommonAuthorisedStrategy.EnemyReceived += CommonAuthorisedStrategy_EnemyReceived;
        BattleStrategy.BattleConfirmed += BattleStrategy_BattleConfirmed;
        BattleStrategy.BattleRejected += BattleStrategy_BattleRejected;
    }

    public void OnDisable() {
        CommonAuthorisedStrategy.EnemyReceived -= CommonAuthorisedStrategy_EnemyReceived;
        BattleStrategy.BattleConfirmed -= BattleStrategy_BattleConfirmed;
        BattleStrategy.BattleRejected -= BattleStrategy_BattleRejected;
    }

    /// <summary>
    /// Запросить следующего оппонента.
    /// </summary>
    public void GetNextUser() {
        // Until a non-empty page has arrived, every call asks the server for the page at
        // lastPageIndex, ten entries per page.
        if (enemyList != null) {
            if (enemyList.Count > 0) {
                if (lastEnemyIndex < enemyList.Count - 1) {
                    lastEnemyIndex += 1;
                    SetFoundUser(lastEnemyIndex);
                }
                else {
                    // At the end of the current page the index is reset before the request. The
                    // reply then shows entry 0 of the new page.
                    lastEnemyIndex = 0;
                    PhotonServer.Instance.GetStrategy<CommonAuthorisedStrategy>().FindEnemy(lastPageIndex, 10);
                }
            }
            else {
                PhotonServer.Instance.GetStrategy<CommonAuthorisedStrategy>().FindEnemy(lastPageIndex, 10);
            }
        }
        else {
            PhotonServer.Instance.GetStrategy<CommonAuthorisedStrategy>().FindEnemy(lastPageIndex, 10);
        }
    }

    #region Event processors

    void BattleStrategy_BattleConfirmed(object sender, System.EventArgs e) {
        // Включаем кнопку вызова на бой.
        fightButton.controlIsEnabled = true;

    }

    void BattleStrategy_BattleRejected(object sender, System.EventArgs e) {
        // Включаем кнопку вызова на бой.
        fightButton.controlIsEnabled = true;

    }

    /// <summary>
    /// Обработка пополнения списка онлайн.
    /// </summary>
    void CommonAuthorisedStrategy_EnemyReceived(object sender, renbeMex.iPet.Client.Networking.EnemyReceivedEventArgs e) {
        // This list replaces the previous page. The caller resets lastEnemyIndex before a new page
        // is requested, so the index points into this list.
        enemyList = e.Enemys;
        // Если пришли, проходим по списку.
        if (e.Enemys != null && e.Enemys.Count > 0) {
            SetFoundUser(0);
            // A page shorter than the requested ten is taken as the last one, so the next request
            // starts again from page 0. A full page moves on to the next page.
            if (e.Enemys.Count < 10) {
                lastPageIndex = 0;
            }
            else {
                lastPageIndex += 1;
            }
        }
        // Если опонент не нашелся.
        else {
            // An empty reply restarts paging from the first page and disables the fight button.
            lastPageIndex = 0;
            SetNotFoundUser();
        }
    }

    #endregion

    /// <summary>
    /// Установить текущим следующего по списку.
    /// </summary>
    private void SetFoundUser(int enemyIndex) {
        enemy = enemyList[enemyIndex];
        userName.Text = enemy.Name;
        level.Text = enemy.Level.ToString();
        SetAvatar(enemy.Level, enemy.Genom);

        // Включаем кнопку вызова на бой.
        fightButton.controlIsEnabled = true;
    }

    private void SetNotFoundUser() {
        userName.Text = "Нет онлайн игроков";
        level.Text =string.Empty;
        
        // Скрываем текущую аватарку.
        if (avatarInstance != null) {
            Destroy(avatarInstance);            
        }
        // The next opponent's avatar is built again, even when it has the same look.
        prefabName = null;

        // отключаем кнопку драки.
        fightButton.controlIsEnabled = false;
    }

    /// <summary>
    /// Установить текуший аватар питомца.
    /// </summary>
    private void SetAvatar(int petLevel, string petGenome) {
        // Levels are grouped in tens: levels 1-10 give (Age)0, levels 11-20 give (Age)1, and so
        // on. A level of 0 or below also gives (Age)0, since integer division truncates toward
        // zero.
        Age age = (Age)((petLevel - 1) / 10);
        string prefabNameNew = ConvertGenomToPrefabname(petGenome, age);
        // The avatar is rebuilt only when the prefab name changes, so paging between opponents
        // with the same look keeps the current instance.
        if (prefabName != prefabNameNew) {
            Destroy(avatarInstance);
            GameObject prefab = Resources.Load("Arena/PetsAvatar/" + prefabNameNew) as GameObject;
            if (prefab != null) {
                avatarInstance = (GameObject)Instantiate(prefab);                
            }
        }
        // The new name is stored even when the prefab failed to load, so the same name will not be
        // retried until a different one comes up.
        prefabName = prefabNameNew;
    }

    private string ConvertGenomToPrefabname(string genome, Age age) {
        string prefab = string.Empty;
        // Разбиваем строку на мелкие кусочки.
        string[] splittedGenom = genome.Split(new char[]{'_'});
        // The genome is expected to have at least three parts separated by '_'. Part 1 is the sex
        // and part 2 the colour, and fewer parts throw an IndexOutOfRangeException. Unknown codes
        // add nothing, so the result can end up as only the age suffix.
        switch (splittedGenom[1]) {
            // Если петушок мущинка.
            case "0":
                prefab += "Male";   
                switch (splittedGenom[2]) {
                    // Был темным.
                    case "0":
                        prefab += "Dark";
                        break;

                    // Был зеленым.
                    case "1":
                        prefab += "Green";
                        break;
                }
                break;

            // Если петушок женский пол.
            case "1":
                prefab += "Female";
                switch (splittedGenom[2]) {
                    // Был пинковым.
                    case "0":
                        prefab += "Pink";
                        break;

                    // Был зеленым.
                    case "1":
                        prefab += "Green";
                        break;
                }
                break;
        }

        // Добавляем возрастной суффикс.
        prefab += age.ToString();
        return prefab;
    }
}
