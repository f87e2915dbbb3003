/*
 * Shows the match-3 battle screen: mana labels, health bars, turn markers, pop-up messages and the
 * lock overlay. Start reads the current BattleLocation. Handlers for static BattleController and
 * GridView events are subscribed in OnEnable and removed in OnDisable. Each server event records
 * how health and mana changed since the last known values. UpdateUI then redraws the labels, shows
 * the changes as hints and resets them to zero. Inputs stay locked while it is not the client's
 * turn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Управление отображаемым полем.
/// </summary>
public class UIBattleController : MonoBehaviour
{
    #region Type members
	// Отображение маны
	public SpriteText myGreenManaLabel;
	/// <summary>
	/// Labels show counts read straight from location.BattleInfo in UpdateLabels, not from the
	/// tracked myMana and enemyMana fields.
	/// </summary>
	public SpriteText myRedManaLabel;
	public SpriteText myBlueManaLabel;
	public SpriteText enemyGreenManaLabel;
	public SpriteText enemyRedManaLabel;
	public SpriteText enemyBlueManaLabel;
	
	// Никнеймы
	public SpriteText myNicknameLabel;
	public SpriteText enemyNicknameLabel;
	
	// Хелсбар
	public UIProgressBar myHealthBar;
	public UIProgressBar enemyHealthBar;
	
	// Кто ходи
	public UIButton myTurnSphere;
	public UIButton enemyTurnSphere;
	
	// Сообщение для игрока
	public GameObject textMessage;
	public SpriteText textMessageLabel;
	
	// Информация об использовании умения
	public GameObject skillInfo;
	public SpriteText skillInfoLabel;
	
	// Информация об использовании предмета
	public GameObject itemInfo;
	public SpriteText itemInfoLabel;
	
	// Позиции для анимации сообщений
	public Transform textMessageStartPosition;
	public Transform textMessageEndPosition;
	
	// Время на котроткие сообщения
	public float showMessageTime = 3.0f;
	
	// Таймер
	public Match3Timer timer;
	
	// Для блокировки контроллера на время анимации
	public GameObject lockUI;
	public GameObject lockUITexturedPlane;
	
	// Для отображения получения маны и урона
	public GameObject myStonesRed;
	public GameObject myStonesGreen;
	public GameObject myStonesBlue;
	
	public GameObject enemyStonesRed;
	public GameObject enemyStonesGreen;
	public GameObject enemyStonesBlue;
	
	public GameObject myHealthObject;
	public GameObject enemyHealthObject;
	
	public GameObject gridObject;
	
	// Управление чатом
	public GameObject chatButton;
	
	/// <summary>
	/// Start picks its texture: a tower texture for mob fights and the arena background for
	/// everything else.
	/// </summary>
	public Renderer backgroundRenderer;
	
	// Контроллер скиллов
	public Transform skilsController;
	
	// Контроллер предметов
	public Transform itemsController;
	#endregion

	#region Private members
	/// <summary>
	/// Set only in Start from Game.CurrentLocation. Later handlers read BattleInfo, IsClientTurn
	/// and Match3Controller through it.
	/// </summary>
	private BattleLocation location;
	/// <summary>
	/// Health at battle start, used as the health bar denominator. It is a float, so dividing the
	/// int health by it gives a fraction, not integer division.
	/// </summary>
	private float myMaxHealth;
	private float enemyMaxHealth;
	/// <summary>
	/// Last mana known for each colour. Start fills it with a copy, and AccumulateMana later
	/// replaces it with the event's dictionary.
	/// </summary>
	private IDictionary<BattleManaTypes, int> myMana;
	private IDictionary<BattleManaTypes, int> enemyMana;
	/// <summary>
	/// Mana change summed since the last ShowManaHint. All three keys are seeded, because += reads
	/// the entry first and would throw on a missing key.
	/// </summary>
	private IDictionary<BattleManaTypes, int> myManaDelta = new Dictionary<BattleManaTypes, int>()
				                                   			{
				                                      			{BattleManaTypes.Red, 0},
				                                      			{BattleManaTypes.Green, 0},
				                                      			{BattleManaTypes.Blue, 0}
				                                  			};
	private IDictionary<BattleManaTypes, int> enemyManaDelta = new Dictionary<BattleManaTypes, int>()
				                        			           {
				                         		               	{BattleManaTypes.Red, 0},
				                                              		{BattleManaTypes.Green, 0},
				                                              		{BattleManaTypes.Blue, 0}
				                                                   };
	/// <summary>
	/// Last known health, compared against the next event's value to get the delta.
	/// </summary>
	private int myHealth;
	private int enemyHealth;
	/// <summary>
	/// Health change from the most recent event only: AccumulateHealth overwrites it instead of
	/// adding to it.
	/// </summary>
	private int myHealthDelta;
	private int enemyHealthDelta;
	// Позиция контроллеров скиллов и предметов
	private Vector3 controllersPosition;
    #endregion

    #region Properties

	/// <summary>
	/// The on commit.
	/// </summary>
	private EZKeyboardCommitDelegate OnCommit { get; set; }
    #endregion

    #region MonoBehavior
	protected void Start()
	{
		// The skills panel's position is captured before SwitchToSkills runs. Both panels are
		// swapped into this spot, and the hidden one is parked at z 10000.
		controllersPosition = skilsController.position;
		SwitchToSkills();
		
		// With no current location, none of the battle state, labels or timer is set up.
		if (Game.CurrentLocation != null)
		{
			location = (BattleLocation)Game.CurrentLocation;
			myMaxHealth = location.BattleInfo.ClientHealth;
			enemyMaxHealth = location.BattleInfo.EnemyHealth;

			myNicknameLabel.Text = Game.MyPet.Name;
			enemyNicknameLabel.Text = location.BattleInfo.EnemyPet.Name;

			// Фон для битвы
			// Если палиться на башне - фон показывается битвы как башни
			if (location.BattleInfo.EnemyPet.Gender == Gender.Mob)
			{
				var mobsConfig = ConfigReader.LoadMobsConfig();
				// Tower level 1 is the default when the enemy's id is not found among the
				// configured mobs.
				var idx = 1;
				foreach (var mob in mobsConfig.Mobs)
				{
					if (mob.ID == location.BattleInfo.EnemyPet.Id)
					{
						idx = mob.TowerLevel;
						break;
					}
				}
				// The texture resource is named by tower level, so a mob with TowerLevel 3 loads
				// "Tower/3".
				backgroundRenderer.material.mainTexture =
                    (Texture)UnityEngine.Resources.Load("Tower/" + idx);
				// The chat button is switched off for mob fights only.
				chatButton.SetActiveRecursively(false);
			}
			// Остаётся только на арене
			else
			{ 
				backgroundRenderer.material.mainTexture =
                    (Texture)UnityEngine.Resources.Load("Arena/Background");
			}
			
			// Copies of the starting mana, so later deltas are measured from these values.
			myMana = new Dictionary<BattleManaTypes, int>(location.BattleInfo.ClientMana);
			enemyMana = new Dictionary<BattleManaTypes, int>(location.BattleInfo.EnemyMana);
			myHealth = location.BattleInfo.ClientHealth;
			enemyHealth = location.BattleInfo.EnemyHealth;

			// UI должно быть всегда залочено при начале битвы и
			// разлочиваться только при ответе сервера
			SetUILock(!location.IsClientTurn, !location.IsClientTurn);
			// The lock on the line above is set from IsClientTurn: locked and darkened when it is
			// the enemy's turn, unlocked when it is the client's.
			UpdateLabels();
			timer.StartTimer();
		} 
	}

	/// <summary>
	/// These are static events, so the matching removals in OnDisable keep a disabled controller
	/// from getting callbacks.
	/// </summary>
	protected void OnEnable()
	{
		BattleController.BattleOperationPerformed += BattleController_BattleOperationPerformed;
		BattleController.TurnTimeout += BattleController_TurnTimeout;
		BattleController.BattleObjectsCollected += BattleController_BattleObjectsCollected;
	    BattleController.BattleSkillUsed += this.BattleController_BattleSkillUsed;
	    BattleController.BattleItemUsed += BattleController_BattleItemUsed;
	    BattleController.MessageReceived += BattleController_MessageReceived;
		BattleController.BattleEnded += BattleController_BattleEnded;
		
		GridView.TurnAnimationCompleted += this.GridView_TurnAnimationCompleted;
		GridView.GameExit += this.GridView_GameExit;
	}

	protected void OnDisable()
	{
		BattleController.BattleOperationPerformed -= BattleController_BattleOperationPerformed;
		BattleController.TurnTimeout -= BattleController_TurnTimeout;
		BattleController.BattleObjectsCollected -= BattleController_BattleObjectsCollected;
		BattleController.BattleSkillUsed -= this.BattleController_BattleSkillUsed;
		BattleController.BattleItemUsed -= BattleController_BattleItemUsed;
		BattleController.MessageReceived -= BattleController_MessageReceived;
		BattleController.BattleEnded -= BattleController_BattleEnded;
		
		GridView.TurnAnimationCompleted -= this.GridView_TurnAnimationCompleted;
		GridView.GameExit -= this.GridView_GameExit;
	}
    #endregion

    #region Public members

	/// <summary>
	/// The back button.
	/// </summary>
	public void BackButton()
	{
		LocationManager.ChangeLocation(LocationNames.Arena);
	}

	/// <summary>
	/// The send message.
	/// </summary>
	public void SendMessage()
	{
		// Opens the on-screen keyboard with empty text. The coroutine waits until it is done
		// before sending anything.
		StartCoroutine(this.ShowKeyboard(TouchScreenKeyboard.Open(string.Empty)));
		SoundPlayer.PlaySound("MessageClick");
	}

	/// <summary>
	/// The switch to skills.
	/// </summary>
	public void SwitchToSkills()
	{
		skilsController.position = controllersPosition;
		itemsController.position = new Vector3(0, 0, 10000);
		SoundPlayer.PlaySound("ButtonClick");
	}

	/// <summary>
	/// The switch to items.
	/// </summary>
	public void SwitchToItems()
	{
		itemsController.position = controllersPosition;
		skilsController.position = new Vector3(0, 0, 10000);
		SoundPlayer.PlaySound("ButtonClick");
	}
    #endregion

    #region Private methods

	// Операция в битве была проведена - базет заблокирован, фоне
	// ответа с сервера. 
	private void BattleController_BattleOperationPerformed(object sender, System.EventArgs e)
	{
		// Blocks input without darkening, so the board stays visible until the server's answer
		// arrives through another handler.
		SetUILock(true, false);
	}
	
	// Клиент использовал скилл
	private void BattleController_BattleSkillUsed(object sender, BattleSkillUsedEventArgs e)
	{
		// Skill use, object collection and turn timeout restart the turn timer. Item use does not.
		UpdateTimer();
		AccumulateMana(e.ClientMana, e.EnemyMana);
		AccumulateHealth(e.ClientHealth, e.EnemyHealth);

		string message;
		
		// Если скил использовал противник
		if (e.PetId != Game.MyPet.Id)
		{
			EnemyPetController.PlayRandomAnimation(AnimationPlayMode.Once, AnimationType.Idle);
			message = string.Format("{0} использовал \n{1}", location.BattleInfo.EnemyPet.Name, e.ActiveSkill.Name);
		}
		// Если скил использовал я
		else
		{
			PlayerPetController.PlayRandomAnimation(AnimationPlayMode.Once, AnimationType.Idle);
			message = string.Format("Я использовал \n{0}", e.ActiveSkill.Name);
		}

		ShowTextMessage(skillInfoLabel, skillInfo, message);

		// Only skills with an EmptyEffect refresh the UI here. Otherwise the deltas wait for a
		// later UpdateUI call, such as the one after the turn animation completes.
		if (e.ActiveSkill.Effect is EmptyEffect)
		{
			UpdateUI();
		}
	}
	
	// Клиент использовал предмет
	private void BattleController_BattleItemUsed(object sender, BattleItemUsedEventArgs e)
	{
		AccumulateMana(e.ClientMana, e.EnemyMana);
		AccumulateHealth(e.ClientHealth, e.EnemyHealth);
		
		string message;
		
		// Если предмет использовал противник
		if (e.PetId != Game.MyPet.Id)
		{
			EnemyPetController.PlayRandomAnimation(AnimationPlayMode.Once, AnimationType.Idle);
			message = string.Format("{0} использовал \n{1}", location.BattleInfo.EnemyPet.Name, e.Item.Name);
		}

		// Если предмет использовал я
		else
		{
			PlayerPetController.PlayRandomAnimation(AnimationPlayMode.Once, AnimationType.Idle);
			message = string.Format("Я использовал \n{0}", e.Item.Name);
		}

		ShowTextMessage(itemInfoLabel, itemInfo, message);
		// Item use always refreshes the UI at once, which shows and clears the accumulated deltas.
		UpdateUI();
	}
	
	// Фишки собраны
	private void BattleController_BattleObjectsCollected(object sender, BattleObjectsCollectedEventArgs e)
	{
		// No UpdateUI here, so the collected mana and health changes keep adding up until the turn
		// animation completes.
		UpdateTimer();
		AccumulateMana(e.ClientMana, e.EnemyMana);
		AccumulateHealth(e.ClientHealth, e.EnemyHealth);
	}
	
	private void BattleController_MessageReceived(object sender, TextMessageEventArgs e)
	{
		ShowTextMessage(textMessageLabel, textMessage, e.Message);
	}
	
	// Время хода вышло
	private void BattleController_TurnTimeout(object sender, BattleOperationEventArgs e)
	{
		UpdateTimer();
		AccumulateMana(e.ClientMana, e.EnemyMana);
		AccumulateHealth(e.ClientHealth, e.EnemyHealth);
		
		UpdateUI();
	}
	
	// Анимация завершена - проигрываем анимацию для пета в соотвествии с
	// отслеживаемыми событиями
	private void GridView_TurnAnimationCompleted(object sender, System.EventArgs e)
	{
		// The animations are chosen before UpdateUI, because UpdateUI's hint methods reset the
		// deltas to zero. Reversing the order would make both animation checks see no change.
		PlayClientAnimations();
		PlayEnemyAnimations();
		
		UpdateUI();
	}
	
	// Останавливаем таймер при окончании битвы
	private void BattleController_BattleEnded(object sender, System.EventArgs e)
	{
		timer.StopTimer();
	}
	
	private void GridView_GameExit(object sender, System.EventArgs e)
	{
		// Leaves to whichever location was recorded last, not to a fixed one.
		LocationManager.ChangeLocation(Game.LastLocationName, false);
	}
	
    private IEnumerator ShowKeyboard(TouchScreenKeyboard keyb)
    {
		// Checks the keyboard once per frame until it reports done.
		while (!keyb.done)
		{
			yield return null;
		}
		
		// Null or empty text is never sent to the match controller.
		if (!string.IsNullOrEmpty(keyb.text))
		{
			location.Match3Controller.SendMessage(keyb.text);
		}
	}
	
	private void UpdateTimer()
	{
		timer.RestartTimer();
	}
	
	// Обновление интерфейса - текста и т.д.
	private void UpdateUI()
	{
		// The order matters: labels and lock first, then the hints, which use the deltas and clear
		// them.
		UpdateLabels();
		SetUILock(!location.IsClientTurn, !location.IsClientTurn);
		
		ShowHealthHint();		
		ShowManaHint();
		ShowTurnHint();
	}
	
	// Обноваем информацию на экране
	private void UpdateLabels()
	{
		myRedManaLabel.Text = location.BattleInfo.ClientMana[BattleManaTypes.Red].ToString();
		myBlueManaLabel.Text = location.BattleInfo.ClientMana[BattleManaTypes.Blue].ToString();
		myGreenManaLabel.Text = location.BattleInfo.ClientMana[BattleManaTypes.Green].ToString();
		
		enemyRedManaLabel.Text = location.BattleInfo.EnemyMana[BattleManaTypes.Red].ToString();
		enemyBlueManaLabel.Text = location.BattleInfo.EnemyMana[BattleManaTypes.Blue].ToString();
		enemyGreenManaLabel.Text = location.BattleInfo.EnemyMana[BattleManaTypes.Green].ToString();
		
		// For example, 25 / 50f gives 0.5. Clamp01 keeps the bar in 0..1, so a health above the
		// starting maximum still shows a full bar.
		myHealthBar.Value = Mathf.Clamp01(location.BattleInfo.ClientHealth / myMaxHealth);
		// Text shows current over starting health, for example "25/50".
		myHealthBar.Text = location.BattleInfo.ClientHealth + "/" + myMaxHealth;
		
		enemyHealthBar.Value = Mathf.Clamp01(location.BattleInfo.EnemyHealth / enemyMaxHealth);
		enemyHealthBar.Text = location.BattleInfo.EnemyHealth + "/" + enemyMaxHealth;
		
		// Exactly one of the two turn markers is enabled.
		myTurnSphere.controlIsEnabled = location.IsClientTurn;
		enemyTurnSphere.controlIsEnabled = !location.IsClientTurn;
	}
	
	private void ShowTextMessage(SpriteText label, GameObject messageObject, string message)
	{
		// The message slides to the end position over 0.5 s. A coroutine slides it back to the
		// start position after showMessageTime seconds, 3 by default.
		SoundPlayer.PlaySound("PrivateMessage");
		
		label.Text = message;
		iTween.MoveTo(messageObject, iTween.Hash("position", textMessageEndPosition.position, "time", 0.5f));
		StartCoroutine(this.HideTextMessage(messageObject));
	}


	// Анимация перехода сообщения назад
    private IEnumerator HideTextMessage(GameObject messageObject)
    {
        yield return new WaitForSeconds(showMessageTime);
		
		iTween.MoveTo(messageObject, iTween.Hash("position", textMessageStartPosition.position, "time", 0.5f));
	}

	// Логика проигрывания анимации клиента
	private void PlayClientAnimations()
	{
		// Checks run in priority order: own damage, then own mana gain, then enemy damage. At most
		// one animation plays, and each branch plays the same Idle animation once.
		if (this.myHealthDelta < 0)
		{
		    PlayerPetController.PlayRandomAnimation(AnimationPlayMode.Once, AnimationType.Idle);
		}
		
		else if (this.myManaDelta[BattleManaTypes.Blue] > 0 ||
            this.myManaDelta[BattleManaTypes.Green] > 0 ||
            this.myManaDelta[BattleManaTypes.Red] > 0)
		{
			PlayerPetController.PlayRandomAnimation(AnimationPlayMode.Once, AnimationType.Idle);
		}
		
		else if (this.enemyHealthDelta < 0)
		{
		    PlayerPetController.PlayRandomAnimation(AnimationPlayMode.Once, AnimationType.Idle);
		}
	}
	
	private void PlayEnemyAnimations()
	{
		// The same priority as the client's, seen from the enemy side: its damage, then its mana
		// gain, then the client's damage.
		if (enemyHealthDelta < 0)
		{
			EnemyPetController.PlayRandomAnimation(AnimationPlayMode.Once, AnimationType.Idle);
		}
		
		else if(this.enemyManaDelta[BattleManaTypes.Blue] > 0 || 
            this.enemyManaDelta[BattleManaTypes.Green] > 0 ||
            this.enemyManaDelta[BattleManaTypes.Red] > 0)
		{
			EnemyPetController.PlayRandomAnimation(AnimationPlayMode.Once, AnimationType.Idle);
		}
		
		else if(myHealthDelta < 0)
		{
			EnemyPetController.PlayRandomAnimation(AnimationPlayMode.Once, AnimationType.Idle); 
		}
	}
	
	private void ShowTurnHint()
	{
		// Shows the turn hint over the grid after every UI refresh.
		if (location.IsClientTurn)
		{
			TextHint.ShowHint("Ваш ход", gridObject);
		}
		else
		{
			TextHint.ShowHint("Ход противника", gridObject);
		}
	}
	
	/// <summary>
	/// Установить блокировку UI.
	/// </summary>
	/// <param name="locked">Закрывать ли UI.</param>
	/// <param name="darken">Затеменять ли UI.</param>
	public void SetUILock(bool locked, bool darken)
	{
		// lockUI blocks input, while the textured plane only darkens. The two can be set
		// separately, as in BattleController_BattleOperationPerformed.
		lockUI.SetActiveRecursively(locked);
		lockUITexturedPlane.SetActiveRecursively(darken);
	}
	
	// Должно уменьшить количество очков, что бы получить разницу
	private void AccumulateHealth(int clientHealthValue, int enemyHealthValue)
	{
		// For example, a stored 50 and an incoming 42 give a delta of -8 and store 42. A second
		// event before UpdateUI replaces that delta rather than adding to it.
		myHealthDelta = clientHealthValue - myHealth;
		enemyHealthDelta = enemyHealthValue - enemyHealth;	
		
		myHealth = clientHealthValue;
		enemyHealth = enemyHealthValue;	
	}
	
	private void AccumulateMana(IDictionary<BattleManaTypes, int> clientManaValue, IDictionary<BattleManaTypes, int> enemyManaValue)
	{
        // Unlike health, mana deltas add up across events. For example, Red going 3→5 and then 5→9
        // leaves +6. Losses are added too and can cancel out gains. Both dictionaries need all
        // three colour keys.
        this.myManaDelta[BattleManaTypes.Red] += clientManaValue[BattleManaTypes.Red] - this.myMana[BattleManaTypes.Red];
        this.myManaDelta[BattleManaTypes.Green] += clientManaValue[BattleManaTypes.Green] - this.myMana[BattleManaTypes.Green];
        this.myManaDelta[BattleManaTypes.Blue] += clientManaValue[BattleManaTypes.Blue] - this.myMana[BattleManaTypes.Blue];
        this.enemyManaDelta[BattleManaTypes.Red] += enemyManaValue[BattleManaTypes.Red] - this.enemyMana[BattleManaTypes.Red];
        this.enemyManaDelta[BattleManaTypes.Green] += enemyManaValue[BattleManaTypes.Green] - this.enemyMana[BattleManaTypes.Green];
        this.enemyManaDelta[BattleManaTypes.Blue] += enemyManaValue[BattleManaTypes.Blue] - this.enemyMana[BattleManaTypes.Blue];

		// Keeps the event's dictionaries themselves, without copying them, as the base for the
		// next comparison.
		this.myMana = clientManaValue;
		this.enemyMana = enemyManaValue;
	}
	
	// Логика отображения изменения здоровья
	private void ShowHealthHint()
	{
		// Для своего
		if (myHealthDelta > 0)
		{
			// A gain gets an explicit plus, for example "+8". A loss already carries its minus
			// sign from the number, for example "-8".
			TextHint.ShowHint(string.Format("+{0}", myHealthDelta), myHealthObject, HintType.Heal);
		}
		
		if (myHealthDelta < 0)
		{
			TextHint.ShowHint(string.Format("{0}", myHealthDelta), myHealthObject, HintType.Damage);
		}
		
		// Для противника
		if (enemyHealthDelta > 0)
		{
			TextHint.ShowHint(string.Format("+{0}", enemyHealthDelta), enemyHealthObject, HintType.Heal);
		}
		
		if (enemyHealthDelta < 0)
		{
			TextHint.ShowHint(string.Format("{0}", enemyHealthDelta), enemyHealthObject, HintType.Damage);
		}
		
		// Сбрасываем дельту
		myHealthDelta = 0;
		enemyHealthDelta = 0;
	}
	
	// Логика отображения маны над фишками
	private void ShowManaHint()
	{
		// для своего
        if (this.myManaDelta[BattleManaTypes.Red] > 0)
		{
           // Only positive mana changes get a hint. A net loss is shown nowhere, but it is still
           // cleared below.
           TextHint.ShowHint(string.Format("+{0}", myManaDelta[BattleManaTypes.Red]), myStonesRed, Color.red);
		}
		
        if (this.myManaDelta[BattleManaTypes.Green] > 0)
		{
			TextHint.ShowHint(string.Format("+{0}", myManaDelta[BattleManaTypes.Green]), myStonesGreen, Color.green);
		}
		
        if (this.myManaDelta[BattleManaTypes.Blue] > 0)
		{
			TextHint.ShowHint(string.Format("+{0}", myManaDelta[BattleManaTypes.Blue]), myStonesBlue, Color.blue);
		}
		
		// Для врага
        if (this.enemyManaDelta[BattleManaTypes.Red] > 0)
		{
			TextHint.ShowHint(string.Format("+{0}", enemyManaDelta[BattleManaTypes.Red]), enemyStonesRed, Color.red);
		}
		
        if (this.enemyManaDelta[BattleManaTypes.Green] > 0)
		{
			TextHint.ShowHint(string.Format("+{0}", enemyManaDelta[BattleManaTypes.Green]), enemyStonesGreen, Color.green);
		}
		
        if (this.enemyManaDelta[BattleManaTypes.Blue] > 0)
		{
			TextHint.ShowHint(string.Format("+{0}", enemyManaDelta[BattleManaTypes.Blue]), enemyStonesBlue, Color.blue);
		}
		
		// Сбрасываем дельту
		myManaDelta[BattleManaTypes.Red] = 0;
		// Clearing every colour after showing means the next hint counts only from this point.
		myManaDelta[BattleManaTypes.Green] = 0;
		myManaDelta[BattleManaTypes.Blue] = 0;
		
		enemyManaDelta[BattleManaTypes.Red] = 0;
		enemyManaDelta[BattleManaTypes.Green] = 0;
		enemyManaDelta[BattleManaTypes.Blue] = 0;
	}

    #endregion
}
