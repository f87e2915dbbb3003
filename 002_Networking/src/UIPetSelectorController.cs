/*
 * Pet selection screen. Next and previous buttons move through the PetSelector's choices.
 * Confirming locks the screen and sends the selected pet's genome, as a string, through the
 * profile setup strategy. When the server reports the pet as created, it becomes Game.MyPet and
 * both the pet and the user are saved.
 */
using UnityEngine;
using renbeMex.iPet.Client.Networking;

public class UIPetSelectorController : UIBaseController {

    public PetSelector petSelector;

    public void NextPet()
    {
        petSelector.SelectNext();
        SoundPlayer.PlaySound("ButtonClick");
    }

    public void PreviousPet()
    {
        petSelector.SelectPrevious();
        SoundPlayer.PlaySound("ButtonClick");
    }

    public void SelectPet()
    {
        PreviewPet pet = petSelector.GetSelectedPet();
        iPetLogger.Log(iPetLogger.LogTypes.Domain, "Sending pet creation request");
        ScreenLocker.Lock("Вход в игру...");
        // Genom is converted to a string before it is sent.
        PhotonServer.Instance.GetStrategy<ProfileSetupStrategy>().CreatePet(pet.Genom.ToString());

        SoundPlayer.PlaySound("ButtonClick");
    }

    private void OnEnable()
    {
        // PetCreated is static, so the handler is attached only while this object is enabled.
        ProfileSetupStrategy.PetCreated += ProfileSetupStrategy_PetCreated;
    }

    private void OnDisable()
    {
        ProfileSetupStrategy.PetCreated -= ProfileSetupStrategy_PetCreated;
    }

    void ProfileSetupStrategy_PetCreated(object sender, PetDownloadedEventArgs e)
    {
        Game.MyPet = e.Pet;
        // The pet save uses the server's timestamp from the event, and it is written before the
        // user save.
        SavesManager.SavePet(e.ServerTimestamp);
        SavesManager.SaveUser();
    }
}
