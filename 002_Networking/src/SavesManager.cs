/*
 * Saves the user's account and pet to PlayerPrefs as JSON and rebuilds the Game statics from it.
 * Saving copies the statics into a save object, writes it with a custom DateTime format, and
 * stores it under "User_" or "Pet_" plus the player id; LoadUser runs the same path backwards
 * through WriteUserToStatics and WritePetToStatics. PetSaveData and UserSaveData are shared
 * buffers reused across calls, and LastUserId records whose saves to load next time. SavePet sets
 * UserSaveData.HasPet only in memory, so that flag reaches storage on the next SaveUser.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;
using renbeMex.iPet.Common.Serialization;

//Class which provides us method to save and restore player's saves (about pets and both user) with device-safe storage
public static class SavesManager
{
    /// <summary>
    /// The last pet or user snapshot read from or written to storage; SaveEnergy replaces
    /// PetSaveData with a fresh copy read from PlayerPrefs.
    /// </summary>
    public static PetSaveData PetSaveData { get; set; }
    public static UserSaveData UserSaveData { get; set; }

    /// <summary>
    /// Empty string when no user has been saved; setting it flushes PlayerPrefs at once.
    /// </summary>
    public static string LastUserId
    {
        get
        {
            return PlayerPrefs.GetString("LastUser", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("LastUser", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// True as soon as the key exists, even if its stored value is empty.
    /// </summary>
    public static bool HasUserId
    {
        get
        {
            return PlayerPrefs.HasKey("LastUser");
        }
    }

    //Save pet to current logged in player phone
    public static void SavePet(DateTime timestamp)
    {
        // Without a pet nothing is logged or written.
        if (Game.MyPet == null)
            return;

        iPetLogger.Log(iPetLogger.LogTypes.Domain, "Saving Pet @ {0}", timestamp);

        ReadPetFromStatics();
        PetSaveData.Timestamp = timestamp;

        var sb = new System.Text.StringBuilder();

        using (var jsonWriter = new JsonWriter(sb))
        {
            jsonWriter.Settings.DateTimeSerializer = SerializeDateTime;
            jsonWriter.Write(PetSaveData);
        }
        // Stored under Game.PlayerInfo.ID, which is the key LoadUser later reads with "Pet_" plus
        // id.
        PlayerPrefs.SetString("Pet_" + Game.PlayerInfo.ID, sb.ToString());
        UserSaveData.HasPet = true;
        PlayerPrefs.Save();
    }

    public static void SaveEnergy()
    {
        // Only Energy is changed in the stored copy, so every other pet field on disk keeps its
        // last saved value. When the key is missing the "null" default is read and the null check
        // below skips the write.
        PetSaveData = JsonReader.Deserialize<PetSaveData>(PlayerPrefs.GetString("Pet_" + LastUserId, "null"));

        if (PetSaveData != null && (Game.MyPet != null))
        {
            PetSaveData.Energy = Game.MyPet.Energy;
            var sb = new System.Text.StringBuilder();

            using (var jsonWriter = new JsonWriter(sb))
            {
                jsonWriter.Settings.DateTimeSerializer = SerializeDateTime;
                jsonWriter.Write(PetSaveData);
            }
            // Writes back under the key it was read from.
            PlayerPrefs.SetString("Pet_" + LastUserId, sb.ToString());
            PlayerPrefs.Save();
        }
    }

    //Save data about players own account
    public static void SaveUser()
    {
        ReadUserFromStatics();

        iPetLogger.Log(iPetLogger.LogTypes.Domain, "Saving User @ {0}", UserSaveData.ID);

        // Setting LastUserId already saves PlayerPrefs once before the user JSON is stored.
        LastUserId = UserSaveData.ID;
        var sb = new System.Text.StringBuilder();

        using (var jsonWriter = new JsonWriter(sb))
        {
            jsonWriter.Settings.DateTimeSerializer = SerializeDateTime;
            jsonWriter.Write(UserSaveData);
        }

        PlayerPrefs.SetString("User_" + Game.PlayerInfo.ID, sb.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Writes each DateTime as a round-trip "o" string: UTC as is, Local converted to UTC first,
    /// for example 12:00 local at UTC+2 becomes 10:00:00.0000000Z, and Unspecified unconverted and
    /// without an offset.
    /// </summary>
    private static void SerializeDateTime(JsonWriter writer, DateTime value)
    {
        switch (value.Kind)
        {
            case DateTimeKind.Utc:
                break;
            case DateTimeKind.Local:
                value = value.ToUniversalTime();
                break;
            default:
                writer.Write(string.Format("{0:o}", value));
                return;
        }
        writer.Write(string.Format("{0:o}", value));
    }

    /// <summary>
    /// True only means an id was stored; LoadUser may still find no "User_" key and load nothing.
    /// </summary>
    public static bool LoadLastUser()
    {
        if (!string.IsNullOrEmpty(LastUserId))
            LoadUser(LastUserId);
        else
            return false;

        return true;
    }
    
    //Load user from phone save with certain id param
    public static void LoadUser(string id)
    {
        // An unknown id leaves PlayerInfo and MyPet untouched.
        if (PlayerPrefs.HasKey("User_" + id))
        {
            iPetLogger.Log(iPetLogger.LogTypes.Domain, "Loading user {0}", id);

            UserSaveData = JsonReader.Deserialize<UserSaveData>(PlayerPrefs.GetString("User_" + id, "null"));
            WriteUserToStatics(UserSaveData);

            if (UserSaveData.HasPet)
            {
                // If the pet record is missing or unreadable, HasPet is cleared and the user
                // resaved from the PlayerInfo just written, so the next load skips the pet.
                PetSaveData = JsonReader.Deserialize<PetSaveData>(PlayerPrefs.GetString("Pet_" + id, "null"));

                if (PetSaveData != null)
                {
                    WritePetToStatics(PetSaveData);
                }
                else
                {
                    Debug.LogError("Error when loading pet from registry, no way to continue!");
                    UserSaveData.HasPet = false;
                    SaveUser();
                }
            }
        }
    }

    //Clear all Saves
    public static void ClearAllSaves()
    {
        // DeleteAll removes every PlayerPrefs key, including LastUser and OfflineCache's
        // "CacheData", though OfflineCache keeps its copy in memory.
        PetSaveData = null;
        UserSaveData = null;
        Game.MyPet = null;
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }

    //Write user saves to statics or clear them if there are not such data
    private static void WriteUserToStatics(UserSaveData userSaveData)
    {
        // Replaces PlayerInfo with a new object holding the five saved fields.
        Game.PlayerInfo = new AuthInfo
        {
            AToken = userSaveData.AToken,
            EMail = userSaveData.EMail,
            ID = userSaveData.ID,
            Nickname = userSaveData.Nickname,
            Password = userSaveData.Password
        };
    }
    
    //Write Pet saves to statics or clear them if there are not such data
    private static void WritePetToStatics(PetSaveData saveData)
    {
        // A pet already in Game.MyPet is kept and the saved data ignored.
        if (Game.MyPet == null)
        {
            Game.MyPet = new PlayerPet(saveData.Name, new Genom(saveData.Genom));
            Game.MyPet.Id = saveData.ID;
            Game.MyPet.SetBalance(saveData.Balance);
            Game.MyPet.Chest = new Chest();

            foreach (var slotInfo in saveData.ChestSlots)
            {
                // Saved item ids that no longer resolve to an item are dropped.
                ChestItem item = (ChestItem)ItemsFactory.GetItemByID(slotInfo.ItemID);
                if(item != null)
                    Game.MyPet.Chest.Slots.Add(new ChestSlot(){ChestItem = item, ItemsCount = (short) slotInfo.ItemsCount, ChestCategory = item.Category});
            }


            // Rigging starts from the configured slots, then each saved item is added back.
            Game.MyPet.Rigging = new Rigging(ConfigReader.LoadRigSlotsConfig());
            if (saveData.RigSlots != null)
            {
                foreach (RigSlotInfo slotInfo in saveData.RigSlots)
                {
                    RigItem rigItem = ItemsFactory.GetRigItemByID(slotInfo.ItemID);
                    if (rigItem != null)
                        Game.MyPet.Rigging.AddRig(rigItem);
                }
            }
            // Bag items go back to their saved Index.
            Game.MyPet.Bag = new Bag(16);
            if (saveData.BagSlots != null)
            {
                foreach (RigSlotInfo slotInfo in saveData.BagSlots)
                {
                    RigItem rigItem = ItemsFactory.GetRigItemByID(slotInfo.ItemID);
                    if (rigItem != null)  
                        Game.MyPet.Bag.AddRig(ItemsFactory.GetRigItemByID(rigItem.Id), slotInfo.Index);
                }
            }

            HouseInfo houseInfo = null;

            // A save without a house or without rooms falls back to the house from config.
            if (saveData.House != null && saveData.House.Rooms != null)
            {
                houseInfo = saveData.House;
            }
            else
            {
                houseInfo = ConfigReader.LoadHouse();
            }

            Game.MyPet.House = new House(houseInfo);

            Game.MyPet.Recipies = new List<Recipe>();
            if (saveData.Recipies != null)
            {
                foreach (Recipe recipe in saveData.Recipies)
                {
                    Game.MyPet.Recipies.Add(recipe);
                }
            }

            // The saved Medals list is used directly when present, otherwise an empty list.
            Game.MyPet.Medals = new List<Medal>();
            if (saveData.Medals != null)
                Game.MyPet.Medals = saveData.Medals;

            Game.MyPet.LearnedSkills = new LearnedSkills(saveData.Skills);
            Game.MyPet.TotalExperience = saveData.Experience;
            Game.MyPet.Energy = saveData.Energy;
        }
    }

    //Read information about statics into containers that will store these information on device for future uses
    private static void ReadUserFromStatics()
    {
        // The buffer is created on the first save and reused after that.
        if (UserSaveData == null)
        {
            UserSaveData = new UserSaveData();
        }
        UserSaveData.AToken = Game.PlayerInfo.AToken;
        UserSaveData.EMail = Game.PlayerInfo.EMail;
        UserSaveData.Password = Game.PlayerInfo.Password;
        UserSaveData.ID = Game.PlayerInfo.ID;
        UserSaveData.Nickname = Game.PlayerInfo.Nickname;
    }

    private static void ReadPetFromStatics()
    {
        if (PetSaveData == null)
        {
            PetSaveData = new PetSaveData();
        }
        PetSaveData.ID = Game.MyPet.Id;
        PetSaveData.Energy = Game.MyPet.Energy;
        PetSaveData.Experience = Game.MyPet.TotalExperience;
        PetSaveData.Balance = Game.MyPet.Balance;
        PetSaveData.Genom = Game.MyPet.Genom.ToString();
        PetSaveData.Name = Game.MyPet.Name;
        PetSaveData.Attack = Game.MyPet.Attack;
        PetSaveData.Defense = Game.MyPet.Defence;
        // Rig, chest, bag and house lists are rebuilt on each save, so items removed from the pet
        // do not linger in the snapshot.
        PetSaveData.RigSlots = new System.Collections.Generic.List<RigSlotInfo>();

        foreach (var rigSlot in Game.MyPet.Rigging.RigSlots)
        {
            if (rigSlot != null && rigSlot.RigItem != null)
            {
                PetSaveData.RigSlots.Add(new RigSlotInfo(){ItemID = rigSlot.RigItem.Id, RigType = rigSlot.RigType });
            }
        }

        PetSaveData.ChestSlots = new System.Collections.Generic.List<ChestSlotInfo>();

        if(Game.MyPet.Chest != null)
        {
            foreach (var chestSlot in Game.MyPet.Chest.Slots)
            {
                if (chestSlot.ChestItem != null)
                {
                    PetSaveData.ChestSlots.Add(new ChestSlotInfo() {ItemID = chestSlot.ChestItem.Id, ItemsCount = chestSlot.ItemsCount});
                }
            }
        }

        PetSaveData.BagSlots = new System.Collections.Generic.List<RigSlotInfo>();

        if(Game.MyPet.Bag != null)
        {
            foreach (var bagSlot in Game.MyPet.Bag.BagSlots)
            {
                if (bagSlot != null && bagSlot.RigItem != null)
                {
                    PetSaveData.BagSlots.Add(new RigSlotInfo(){ItemID = bagSlot.RigItem.Id, RigType = bagSlot.RigItem.RigType, Index = bagSlot.Index, IsLocked = bagSlot.IsLocked});
                }
            }
        }

        PetSaveData.House = new HouseInfo();

        if (Game.MyPet.House != null)
        {
            foreach (var room in Game.MyPet.House.Rooms)
            {
                RoomInfo roomInfo = new RoomInfo(){RoomIndex = room.RoomIndex, HouseSlots = new System.Collections.Generic.List<HouseSlotInfo>(), RoomName = room.RoomName} ;

                foreach (var slot in room.HouseSlots)
                {
                    // Empty slots are saved with a null ItemID, so the room layout is kept even
                    // with nothing placed.
                    HouseSlotInfo houseSlotInfo = new HouseSlotInfo()
                    {
                        RoomIndex = roomInfo.RoomIndex,
                        SlotIndex = slot.Index,
                        SlotType = slot.SlotType,
                        ItemID = slot.IsTaken ? slot.Item.Id : null
                    };
                    roomInfo.HouseSlots.Add(houseSlotInfo);
                }
                PetSaveData.House.Rooms.Add(roomInfo);
            }
        }

        // Recipies and Medals share the pet's own lists; when the pet has no medals,
        // PetSaveData.Medals keeps whatever the buffer held before.
        PetSaveData.Recipies = new System.Collections.Generic.List<Recipe>();
        if (Game.MyPet.Recipies != null)
        {
            PetSaveData.Recipies = Game.MyPet.Recipies;
        }

        if (Game.MyPet.Medals != null)
        {
            PetSaveData.Medals = Game.MyPet.Medals;
        }

        PetSaveData.Skills = new System.Collections.Generic.List<SkillInfo>();

        // Only each skill's id and level are saved.
        foreach (Skill s in Game.MyPet.LearnedSkills)
        {
            PetSaveData.Skills.Add(new SkillInfo() { Id = s.Id, Level = s.SkillLevel });
        }
    }
}
