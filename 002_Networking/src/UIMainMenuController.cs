/*
 * Main menu button handlers. Most buttons switch location through LocationManager; Tower also
 * passes 1 as an extra argument, and Exit returns to the start menu. Park and FriendsHouse show a
 * message box instead of changing location. Every handler plays the button click sound after its
 * action.
 */
using UnityEngine;

public class UIMainMenuController : UIBaseController
{
    public void Park()
    {
        MessageBoxInfo info = new MessageBoxInfo("Эта локация скоро будет доступна!", false, null);
        MessageBox.Show(info, false);

        SoundPlayer.PlaySound("ButtonClick");
    }

    public void Arena()
    {
        LocationManager.ChangeLocation(LocationNames.Arena);

        SoundPlayer.PlaySound("ButtonClick");
    }

    public void Tower()
    {
        LocationManager.ChangeLocation(LocationNames.Tower, 1);

        SoundPlayer.PlaySound("ButtonClick");
    }

    public void Training()
    {
        LocationManager.ChangeLocation(LocationNames.Training);

        SoundPlayer.PlaySound("ButtonClick");
    }

    public void Shop()
    {
        LocationManager.ChangeLocation(LocationNames.Shop);

        SoundPlayer.PlaySound("ButtonClick");
    }

    public void House()
    {
        LocationManager.ChangeLocation(LocationNames.House_Room00);
        SoundPlayer.PlaySound("ButtonClick");
    }

    public void FriendsHouse()
    {
        MessageBoxInfo info = new MessageBoxInfo("Эта локация скоро будет доступна!", false, null);
        MessageBox.Show(info, false);

        SoundPlayer.PlaySound("ButtonClick");
    }

    public void Lab()
    {
        LocationManager.ChangeLocation(LocationNames.Lab);

        SoundPlayer.PlaySound("ButtonClick");
    }

    public void Bank()
    {
        LocationManager.ChangeLocation(LocationNames.Bank);

        SoundPlayer.PlaySound("ButtonClick");
    }

    public void Exit()
    {
        LocationManager.ExitToStartMenu();

        SoundPlayer.PlaySound("ButtonClick");
    }
}
