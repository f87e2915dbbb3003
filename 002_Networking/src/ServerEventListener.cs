/*
 * Handles server messages while enabled. OnEnable subscribes to static events of
 * CommonAuthorisedStrategy and BattleStrategy, and OnDisable removes the same handlers. Lab and
 * battle awards show a shareable message box and give the item to the pet. Earned medals are shown
 * and added one at a time. Each award or medal message ends with a save stamped with the server's
 * time. An exit message returns to the start menu, and a confirmed battle moves to the Battle
 * location.
 */
using System;
using System.Linq;
using UnityEngine;
using renbeMex.iPet.Client.Networking;


public class ServerEventListener : BaseGenericSingleton<ServerEventListener> {
 /// <summary>
 /// Static events outlive this object, so every += here has a matching -= in OnDisable.
 /// </summary>
 private void OnEnable() {
  CommonAuthorisedStrategy.AwardLabGamePlayer += CommonAuthorisedStrategy_AwardLabGamePlayer;
  CommonAuthorisedStrategy.AwardBattleFighter += CommonAuthorisedStrategy_AwardBattleFighter;
  CommonAuthorisedStrategy.MedalEarned += CommonAuthorisedStrategy_MedalEarned;
  CommonAuthorisedStrategy.ExitGame += CommonAuthorisedStrategy_ExitGame;
  BattleStrategy.BattleConfirmed += BattleStrategy_BattleConfirmed;
 }

 private void OnDisable() {
  CommonAuthorisedStrategy.AwardLabGamePlayer -= CommonAuthorisedStrategy_AwardLabGamePlayer;
  CommonAuthorisedStrategy.AwardBattleFighter -= CommonAuthorisedStrategy_AwardBattleFighter;
  CommonAuthorisedStrategy.MedalEarned -= CommonAuthorisedStrategy_MedalEarned;
  CommonAuthorisedStrategy.ExitGame -= CommonAuthorisedStrategy_ExitGame;
  BattleStrategy.BattleConfirmed -= BattleStrategy_BattleConfirmed;
 }

 private void CommonAuthorisedStrategy_AwardLabGamePlayer(object sender, LabAwardReceivedEventArgs e) {
  // Without an item nothing is shown or added, but the pet is still saved.
  if (e.Item != null) {
   string patternText;
   string patternTextToShare;
   // A daily award names the local short date. Any other award names the month, using the "MMM"
   // format of the current culture.
   if (e.IsDailyAward) {
    patternText = string.Format("Вы первый(ая) в топ-10 миниигры за {0}! Ваш результат: {1} очков. Вы получили:",
     e.AwardDate.ToLocalTime().ToShortDateString(), e.Points);
    patternTextToShare = string.Format("Я первый(ая) в топ-10 миниигры за {0}! Мой результат: {1} очков.",
     e.AwardDate.ToLocalTime().ToShortDateString(), e.Points);
   } else {
    patternText = string.Format("Вы первый(ая) в рейтинге миниигры за {0}! Ваш результат: {1} очков. Вы получили:",
     e.AwardDate.ToString("MMM"), e.Points);
    patternTextToShare = string.Format("Я первый(ая) в рейтинге миниигры за {0}! Мой результат: {1} очков.",
     e.AwardDate.ToString("MMM"), e.Points);
   }

   // The first text is shown to the player and the second is offered for sharing.
   var messageBox = new MessageBoxShare(patternText, patternTextToShare, e.Item, 0, 0, true);
   MessageBox.Show(messageBox, true);

   Game.MyPet.AddItem(e.Item);
  }

  SavesManager.SavePet(e.ServerTimestamp);
 }

 /// <summary>
 /// Same flow as the lab award, with the battle rating ELO as the score.
 /// </summary>
 private void CommonAuthorisedStrategy_AwardBattleFighter(object sender, BattleAwardReceivedEventArgs e) {
  if (e.Item != null) {
   string patternText;
   string patternTextToShare;
   if (e.IsDailyAward) {
    patternText = string.Format("Вы первый(ая) в рейтинге боёвки за {0}! Ваш результат: {1} очков. Вы получили:",
     e.AwardDate.ToLocalTime().ToShortDateString(), e.ELO);
    patternTextToShare = string.Format("Я первый(ая) в рейтинге боёвки за {0}! Мой результат: {1} очков.",
     e.AwardDate.ToLocalTime().ToShortDateString(), e.ELO);
   } else {
    patternText = string.Format("Вы первый(ая) в рейтинге боёвки за {0}! Ваш результат: {1} очков. Вы получили:",
     e.AwardDate.ToString("MMM"), e.ELO);
    patternTextToShare = string.Format("Я первый(ая) в рейтинге боёвки за {0}! Мой результат: {1} очков.",
     e.AwardDate.ToString("MMM"), e.ELO);
   }

   var messageBox = new MessageBoxShare(patternText, patternTextToShare, e.Item, 0, 0, true);
   MessageBox.Show(messageBox, true);

   Game.MyPet.AddItem(e.Item);
  }

  SavesManager.SavePet(e.ServerTimestamp);
 }

 private void CommonAuthorisedStrategy_MedalEarned(object sender, MedalEarnedEventArgs e) {
  foreach (var medal in e.Medals) {
   var description = "Она улучшает: ";
   // Only stats the medal raises get a line; a zero effect adds nothing.
   if (medal.Effects["Attack"] != 0) {
    description += "\nАтака +" + medal.Effects["Attack"];
   }
   if (medal.Effects["Defence"] != 0) {
    description += "\nЗащита +" + medal.Effects["Defence"];
   }
   if (medal.Effects["Health"] != 0) {
    description += "\nЗдоровье +" + medal.Effects["Health"];
   }
   if (medal.Effects["MaxEnergy"] != 0) {
    description += "\nЭнергия +" + medal.Effects["MaxEnergy"];
   }

    // The share text is the medal name followed by the stat list.
    var message = new MessageBoxShare("Поздравляем, Вы получили медаль", "Я получил медаль - " + medal.Name + "!"
    + description, medal, 0, 0, true);
   var messageBox = MessageBox.Show(message, true);

   // Places the box 50 units along world forward from the UI camera's position.
   messageBox.View.transform.position = UIManager.instance.camera.transform.position + Vector3.forward * 50;

   Game.MyPet.AddMedal(medal);
  }

  // The balance and the save happen once, after all medals are added.
  Game.MyPet.SetBalance(e.Balance);
  SavesManager.SavePet(e.ServerTimestamp);
 }

 private void CommonAuthorisedStrategy_ExitGame(object sender, EventArgs e) {
  LocationManager.ExitToStartMenu();
 }

 private void BattleStrategy_BattleConfirmed(object sender, BattleConfirmedEventArgs e) {
  // Passes the battle info and whose turn it is to the Battle location.
  LocationManager.ChangeLocation(LocationNames.Battle, false, e.BattleInfo, e.IsClientTurn);
 }
}
