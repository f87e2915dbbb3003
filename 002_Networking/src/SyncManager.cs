/*
 * Keeps the local pet save in step with the server by reacting to networking strategy events. When
 * authentication reports readiness, it compares the saved pet timestamp with the server's and
 * either requests a download or marks the server Synchronized at once; download and upload
 * completions also mark Synchronized and raise SyncSuccessful. Update events apply each change to
 * the current pet and save with the server timestamp, while the invalid-update events replace the
 * whole pet with the one they carry. Handlers are attached in OnEnable and detached in OnDisable,
 * so events raised while disabled are missed.
 */
using System;
using System.Collections;
using renbeMex.iPet.Client.Networking;
using renbeMex.iPet.Common.DataContracts;
using renbeMex.iPet.Common.Serialization;
using UnityEngine;

public class SyncManager : BaseGenericSingleton<SyncManager>
{
    /// <summary>
    /// Fires, when sync successful end.
    /// </summary>
    public static event EventHandler SyncSuccessful;

    void OnEnable()
    {
        SynchronizationStrategy.PetDownloadedFromServer += this.SynchronizationStrategy_PetDownloadedFromServer;
        SynchronizationStrategy.PetUploadedToServer += this.SynchronizationStrategy_PetUploadedToServer;
        PetUpdateStrategy.TimestampUpdated += this.PetUpdateStrategy_TimestampUpdated;
        PetUpdateStrategy.ChestItemMounted += this.PetUpdateStrategy_ChestItemMounted;
        PetUpdateStrategy.ChestItemUnmounted += this.PetUpdateStrategy_ChestItemUnmounted;
        PetUpdateStrategy.ChestItemUsed += this.PetUpdateStrategy_ChestItemUsed;
        PetUpdateStrategy.InvalidRiggingUpdate += this.PetUpdateStrategy_InvalidRiggingUpdate;
        PetUpdateStrategy.InvalidRoomUpdate += this.PetUpdateStrategy_InvalidRoomUpdate;
        PetUpdateStrategy.InvalidUseChestItem += this.PetUpdateStrategy_InvalidUseChestItem;
        AuthenticationStrategy.ReadyToSync += this.AuthenticationStrategy_ReadyToSync;
    }

    void OnDisable()
    {
        SynchronizationStrategy.PetDownloadedFromServer -= this.SynchronizationStrategy_PetDownloadedFromServer;
        SynchronizationStrategy.PetUploadedToServer -= this.SynchronizationStrategy_PetUploadedToServer;
        PetUpdateStrategy.TimestampUpdated -= this.PetUpdateStrategy_TimestampUpdated;
        PetUpdateStrategy.ChestItemMounted -= this.PetUpdateStrategy_ChestItemMounted;
        PetUpdateStrategy.ChestItemUnmounted -= this.PetUpdateStrategy_ChestItemUnmounted;
        PetUpdateStrategy.ChestItemUsed -= this.PetUpdateStrategy_ChestItemUsed;
        PetUpdateStrategy.InvalidRiggingUpdate -= this.PetUpdateStrategy_InvalidRiggingUpdate;
        PetUpdateStrategy.InvalidRoomUpdate -= this.PetUpdateStrategy_InvalidRoomUpdate;
        PetUpdateStrategy.InvalidUseChestItem -= this.PetUpdateStrategy_InvalidUseChestItem;
        AuthenticationStrategy.ReadyToSync -= this.AuthenticationStrategy_ReadyToSync;
    }

    private void AuthenticationStrategy_ReadyToSync(object sender, ReadyToSyncEventArgs e)
    {
        // A user without a saved pet always downloads, and any timestamp difference, older or
        // newer, also leads to a download; this method never uploads.
        if (SavesManager.UserSaveData.HasPet)
        {
            if (SavesManager.PetSaveData.Timestamp != e.ServerTimestamp)
            {
                Debug.Log("DownloadPetFromServer");
                // When the current state yields no synchronization strategy, no download is
                // requested and SyncSuccessful is not raised.
                if (BaseGenericSingleton<PhotonServer>.Instance.GetStrategy<SynchronizationStrategy>() != null) {
                    BaseGenericSingleton<PhotonServer>.Instance.GetStrategy<SynchronizationStrategy>().DownloadPetFromServer();
                }
            }
            else
            {
                Debug.Log("Timestamps equal");
				// Equal timestamps mean the local save already matches, so the state switches
				// straight to Synchronized, which makes PhotonServer raise ClientSynchronized,
				// before SyncSuccessful fires.
				BaseGenericSingleton<PhotonServer>.Instance.SetCurrentState(StateType.Synchronized);
				this.OnSyncSuccessful (new EventArgs ());
            }
        }
        else
        {
            Debug.Log("DownloadPetFromServer");
            if (BaseGenericSingleton<PhotonServer>.Instance.GetStrategy<SynchronizationStrategy>() != null) {
                    BaseGenericSingleton<PhotonServer>.Instance.GetStrategy<SynchronizationStrategy>().DownloadPetFromServer();
                }
        }
    }

    private void PetUpdateStrategy_TimestampUpdated(object sender, TimestampEventArgs e)
    {
        // Saving with the server's timestamp keeps the next ReadyToSync comparison equal, which
        // avoids a needless download.
        SavesManager.SavePet(e.ServerTimestamp);
    }

    private void PetUpdateStrategy_ChestItemUnmounted(object sender, HouseUpdatedEventArgs e)
    {
        Game.MyPet.UnmountItem(e.RoomIndex, e.SlotIndex);
        SavesManager.SavePet(e.ServerTimestamp);
    }

    private void PetUpdateStrategy_ChestItemMounted(object sender, HouseUpdatedEventArgs e)
    {
        Game.MyPet.MountItem(e.RoomIndex, e.SlotIndex, (ChestItem)e.Item);
        SavesManager.SavePet(e.ServerTimestamp);
    }

    private void PetUpdateStrategy_ChestItemUsed(object sender, ItemReceivedEventArgs e)
    {
        Game.MyPet.UseItem(e.Item);
        SavesManager.SavePet(e.ServerTimestamp);
        // Queues a random idle animation after the item is used.
        Game.MyPet.PetView.PlayRandomAnimation(AnimationPlayMode.Queue, AnimationType.Idle);
    }

    void SynchronizationStrategy_PetDownloadedFromServer(object sender, PetDownloadedEventArgs e)
    {
        this.SetNewPet(e.Pet, e.ServerTimestamp);
        // The downloaded pet is installed and saved before the state change, so listeners of
        // Synchronized and SyncSuccessful see the new pet.
        BaseGenericSingleton<PhotonServer>.Instance.SetCurrentState(StateType.Synchronized);
        this.OnSyncSuccessful(new EventArgs());
    }

    void PetUpdateStrategy_InvalidRiggingUpdate(object sender, PetDownloadedEventArgs e)
    {
        // Replaces the local pet with the one carried by the event; the sync state is left as it
        // is.
        this.SetNewPet(e.Pet, e.ServerTimestamp);
    }

    void PetUpdateStrategy_InvalidRoomUpdate(object sender, PetDownloadedEventArgs e)
    {
        this.SetNewPet(e.Pet, e.ServerTimestamp);
    }

    void PetUpdateStrategy_InvalidUseChestItem(object sender, PetDownloadedEventArgs e)
    {
        this.SetNewPet(e.Pet, e.ServerTimestamp);
    }

    void SynchronizationStrategy_PetUploadedToServer(object sender, PetUploadedEventArgs e)
    {
        SavesManager.SavePet(e.ServerTimestamp);
        //User was synchronized with a server.
        BaseGenericSingleton<PhotonServer>.Instance.SetCurrentState(StateType.Synchronized);
        this.OnSyncSuccessful(new EventArgs());
    }

    private void OnSyncSuccessful(EventArgs args) {
        if (SyncSuccessful != null) {
            SyncSuccessful(this, args);
        }
    }
    
    /// <summary>
    /// The existing PetView is undressed, handed to the new pet and dressed again with the Idle001
    /// argument before the old pet is disposed, so the view carries over. The new pet only gets a
    /// view when the old pet had one.
    /// </summary>
    private void SetNewPet(PlayerPet pet, DateTime timestamp)
    {
        if (Game.MyPet != null) {
            if (Game.MyPet.PetView != null) {
                PetView myPetView = Game.MyPet.PetView;
                myPetView.UndressAll();
                pet.PetView = myPetView;
                pet.PetView.DressAll("Idle001");
            }
            Game.MyPet.Dispose();
        }
        Game.MyPet = pet;
       
        // Redraw stuffs
        if (RoomView.Instance != null) {
            RoomView.Instance.RedrawRoom(Game.MyPet.House);
        }
        if (InventoryView.Instance != null) {
            InventoryView.Instance.Initialize(Game.MyPet.Chest);
        }
		SavesManager.SavePet(timestamp);
		SavesManager.SaveUser();
    }
}
