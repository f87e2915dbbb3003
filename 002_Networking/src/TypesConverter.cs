/*
 * Converts between the network data contracts and the client's game objects. PetDtoToPlayerPet
 * rebuilds the local pet from a PetDTO. It loads rig slots and the house layout from ConfigReader
 * and resolves item, medal and skill ids through the factories. PlayerPetToPetDto flattens the pet
 * back into id lists with byte-sized indices. PetDtoToEnemyPet builds a lighter opponent with only
 * rigging, and the remaining methods translate inventory updates, the flat match-3 board and skill
 * context data. The class keeps no state of its own and reads Game.MyPet only when restoring
 * energy.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using renbeMex.iPet.Common.DataContracts;
using renbeMex.iPet.Common;

using UnityEngine;

public static class TypesConverter
{
    /// <summary>
    /// Each container is created before its DTO list is read, so a null list in the DTO leaves an
    /// empty container rather than a null one.
    /// </summary>
    public static PlayerPet PetDtoToPlayerPet(PetDTO petDto)
    {
        Genom genom = new Genom(petDto.Genome);
        PlayerPet realPet = new PlayerPet(petDto.Nickname, genom);
        realPet.Id = petDto.Id;
        realPet.SetBalance(new Money(petDto.RealMoney, petDto.VirtualMoney));

        realPet.Chest = new Chest();

        if (petDto.Chest != null)
        {
            foreach (var chestItemDto in petDto.Chest)
            {
				// Ids that resolve to nothing, or to an item that is not a ChestItem, are skipped
				// without any log, unlike the house section below.
				var item = ItemsFactory.GetItemByID(chestItemDto.Id);
				if (item != null && item is ChestItem)
				{
					realPet.Chest.AddItem((ChestItem) item, chestItemDto.ItemsCount);
				}
            }
        }

        // The bag is constructed with 16 as its argument, and each DTO entry is placed at its own
        // SlotIndex.
        realPet.Bag = new Bag(16);

        if (petDto.Bag != null)
        {
            foreach (var bagItemDTO in petDto.Bag)
            {
                realPet.Bag.AddRig(ItemsFactory.GetRigItemByID(bagItemDTO.Id), (int)bagItemDTO.SlotIndex);
            }
        }

        // Slot layout comes from config, and the DTO's SlotIndex is not passed, so Rigging.AddRig
        // decides where each item goes.
        realPet.Rigging = new Rigging(ConfigReader.LoadRigSlotsConfig());

        if (petDto.Rigging != null)
        {
            foreach (var rigItemDto in petDto.Rigging)
            {
                var item = ItemsFactory.GetRigItemByID(rigItemDto.Id);

                realPet.Rigging.AddRig(item);
            }
        }

        // The house layout comes from config, and each DTO entry only places an item into an
        // existing room and slot. A missing room, slot or item is logged and that entry is
        // skipped.
        HouseInfo houseInfo = ConfigReader.LoadHouse();

        realPet.House = new House(houseInfo);

        if (petDto.House != null)
        {
            foreach (var houseItemDto in petDto.House)
            {
                Room room = realPet.House.GetRoomByIndex(houseItemDto.RoomIndex);
                if (room != null)
                {
                    HouseSlot slot = room.GetSlotByIndex(houseItemDto.SlotIndex);
                    if (slot != null)
                    {
                        ChestItem chestItem = (ChestItem)ItemsFactory.GetItemByID(houseItemDto.Id);
                        if (chestItem != null)
                        {
                            slot.PlaceItem(chestItem);
                        }
                        else
                        {
							Debug.LogError("Could not find item !" + houseItemDto.Id);
                        }
                    }
                    else
                    {
                        Debug.LogError("Slot with index " + houseItemDto.SlotIndex + "not found in config");
                    }
                }
                else
                {
					Debug.LogError("Room with index " + houseItemDto.RoomIndex + "not found in config");
                }
            }
        }

        realPet.Recipies = new List<Recipe>();

        if (petDto.Recipes != null)
        {
            foreach (var recipeDTO in petDto.Recipes)
            {
                Recipe r = new Recipe();
                r.ResultItemId = recipeDTO.ResultItemId;
                // Copies the source ids into a new list rather than keeping the DTO's collection.
                r.SourceItemIds = new List<string>(recipeDTO.SourceItemIds);
                realPet.Recipies.Add(r);
            }
        }

        realPet.Medals = new List<Medal>();

        if (petDto.Medals != null)
        {
            foreach (var medal in petDto.Medals)
            {
                realPet.Medals.Add(MedalsFactory.GetMedalItemByID(medal));
            }
        }

        // The helper returns null for a null skill list, the as-cast then yields null, and that
        // selects the parameterless LearnedSkills.
        var skills = SkillDtoToSkillInfo(petDto.Skills) as List<SkillInfo>;

        realPet.LearnedSkills = skills != null ? new LearnedSkills(skills) :  new LearnedSkills();
        realPet.TotalExperience = petDto.Experience;
		// Energy is not carried in the DTO. When a pet is already loaded, its current energy
		// carries over; otherwise the new pet starts at its maximum including effects.
		if (Game.MyPet != null)
		{
			realPet.Energy = Game.MyPet.Energy;
		} else
		{
			realPet.Energy = realPet.MaxEnergyWithEffects;
		}
        return realPet;
    }

    /// <summary>
    /// Money balance and energy are not written. Empty bag, rigging and house slots are skipped,
    /// while every chest slot is written.
    /// </summary>
    public static PetDTO PlayerPetToPetDto(PlayerPet pet)
    {
        List<ChestItemDTO> chestDto = new List<ChestItemDTO>();

        if (pet.Chest != null)
        {
            foreach (var cSlot in pet.Chest.Slots)
            {
                ChestItemDTO itemDto = new ChestItemDTO()
                {
                    Id = cSlot.ChestItem.Id,
                    ItemsCount = cSlot.ItemsCount
                };
                chestDto.Add(itemDto);
            }
        }

        List<RigItemDTO> bagDto = new List<RigItemDTO>();

        if (pet.Bag != null)
        {
            foreach (var bSlot in pet.Bag.BagSlots)
            {
                if (bSlot.RigItem != null)
                {
                    // Slot indices are narrowed to byte, so only indices from 0 to 255 round-trip
                    // unchanged.
                    RigItemDTO itemDto = new RigItemDTO()
                    {
                        SlotIndex = (byte)(bSlot.Index),
                        Id = bSlot.RigItem.Id,
                        
                    };
                    bagDto.Add(itemDto);
                }
            }
        }

        List<RigItemDTO> riggingDto = new List<RigItemDTO>();
        
        if (pet.Rigging != null)
        {
            foreach (var rSlot in pet.Rigging.RigSlots)
            {
                if (rSlot.RigItem != null)
                {
                    RigItemDTO itemDto = new RigItemDTO()
                    {
                        Id = rSlot.RigItem.Id,
                        SlotIndex =(byte)( rSlot.Index )
                    };
                    riggingDto.Add(itemDto);
                }
            }
        }

        List<HouseItemDTO> houseDto = new List<HouseItemDTO>();

        if (pet.House != null)
        {
            foreach (var r in pet.House.Rooms)
            {
                foreach (var hSlot in r.HouseSlots)
                {
                    if (hSlot.IsTaken)
                    {
                        houseDto.Add(new HouseItemDTO()
                        {
                            Id = hSlot.Item.Id,
                            RoomIndex =(byte)( hSlot.RoomIndex ),
                            SlotIndex = (byte)(hSlot.Index)
                        });
                    }
                }
            }
        }

        List<SkillDTO> skillsDto = new List<SkillDTO>();

        if (pet.LearnedSkills.Count > 0)
        {
            foreach (Skill skill in pet.LearnedSkills)
            {
                var skillDto = new SkillDTO
                {
					Id = skill.Id,
                    Level = (byte)skill.SkillLevel
                };

                skillsDto.Add(skillDto);
            }
        }

        List<CraftingRecipeDTO> recipesDto = new List<CraftingRecipeDTO>();

        if (pet.Recipies != null)
        {
           
            foreach (var r in pet.Recipies)
            {
                CraftingRecipeDTO craftingRecipe = new CraftingRecipeDTO();
                craftingRecipe.ResultItemId = r.ResultItemId;
                craftingRecipe.SourceItemIds = r.SourceItemIds;
                recipesDto.Add(craftingRecipe);
            }
        }

        List<String> medalsDTO = new List<string>();

        if (pet.Medals != null)
        {
            foreach (var m in pet.Medals)
            {
                medalsDTO.Add(m.Id);
            }
        }

        PetDTO dto = new PetDTO()
        {
            Id = pet.Id,
            Genome = pet.Genom.ToString(),
            Experience = pet.TotalExperience,
            Nickname = pet.Name,
            Chest = chestDto,
            Bag = bagDto,
            Rigging = riggingDto,
            House = houseDto,
            Skills = skillsDto,
            Recipes = recipesDto,
            Medals = medalsDTO
        };

        return dto;
    }

    public static EnemyPet PetDtoToEnemyPet(PetDTO petDto)
    {
        var genom = new Genom(petDto.Genome);
        string name = petDto.Nickname;
        string id = petDto.Id;

        // For mobs the nickname carries the mob ID. The first config entry with that ID supplies
        // the display name and sets the id; with no match the DTO values stay.
        if (genom.Gender == (int)Gender.Mob)
        {
            MobsConfig mobsConfig = ConfigReader.LoadMobsConfig();
            foreach (var mob in mobsConfig.Mobs)
            {
                if (mob.ID == name)
                {
                    name = mob.Name;
                    id = mob.ID;
                    break;
                }
            }
        }

        var realPet = new EnemyPet(name, genom)
        {
            Id = id,
            TotalExperience = petDto.Experience,
            UserID = petDto.UserId
        };

        // Only rigging is restored for an enemy, using the same config-driven slots as the player
        // pet.
        realPet.Rigging = new Rigging(ConfigReader.LoadRigSlotsConfig());

        if (petDto.Rigging != null)
        {
            foreach (var rigItemDto in petDto.Rigging)
            {
                var item = ItemsFactory.GetRigItemByID(rigItemDto.Id);
                realPet.Rigging.AddRig(item);
            }
        }

        return realPet;
    }

    /// <summary>
    /// The source decides which DTO type ItemDTO is cast to, so a mismatched type makes the cast
    /// throw, and sources other than Rigging and Chest throw NotSupportedException.
    /// </summary>
    public static Item InventoryActionToItem(InventoryUpdateActionDTO dto)
    {
        Item item = null;
        switch (dto.Source)
        {
            case InventoryItemSource.Rigging:

                var rDto = (RigItemDTO) dto.ItemDTO;
                item = ItemsFactory.GetRigItemByID(rDto.Id);

                break;

            case InventoryItemSource.Chest:

                var cDto = (ChestItemDTO) dto.ItemDTO;
                item = ItemsFactory.GetChestItemByID(cDto.Id);

                break;
            default:
                throw new NotSupportedException(string.Format("Inventory item source {0} is not supported.", dto.Source));
        }

        return item;
    }

    /// <summary>
    /// The DTO is a flat column-major array: cell i goes to column i/dimY and row i%dimY. For
    /// example, with dimY = 8, i = 19 lands in column 2, row 3.
    /// </summary>
    public static Match3Item[][] CreateMatch3Grid(BattleObjectKind[] dto, int dimX, int dimY)
    {

        AssertUtils.NotNull(dto, "dto");

        // The outer array has at least 6 entries, but only the first dimX get row arrays, so any
        // extra columns stay null.
        var model = new Match3Item[Math.Max(dimX, 6)][];

        for (int i = 0; i < dimX; i++)
            model[i] = new Match3Item[dimY];


        for (int i = 0; i < dto.Length; i++)
        {
            var cell = new Match3Item(i/dimY, i%dimY, ConvertBattleObjectKind(dto[i]));
            model[cell.Col][cell.Row] = cell;
        }

        return model;
    }

    /// <summary>
    /// Any kind other than the three stones and Skull maps to None.
    /// </summary>
    private static Match3ItemType ConvertBattleObjectKind(BattleObjectKind kind)
    {
        switch (kind)
        {
            case BattleObjectKind.BlueStone:
                return Match3ItemType.Blue;
            case BattleObjectKind.GreenStone:
                return Match3ItemType.Green;
            case BattleObjectKind.RedStone:
                return Match3ItemType.Red;
            case BattleObjectKind.Skull:
                return Match3ItemType.Skull;
            default:
                return Match3ItemType.None;
        }
    }

    /// <summary>
    /// Returns null rather than an empty list for a null input, which the caller uses to pick the
    /// default LearnedSkills.
    /// </summary>
    private static IEnumerable<SkillInfo> SkillDtoToSkillInfo(IEnumerable<SkillDTO> skillsDTO)
    {
        if (skillsDTO == null)
            return null;
        var result = new List<SkillInfo>();

        foreach (var dto in skillsDTO)
        {
            result.Add(new SkillInfo {Id = dto.Id, Level = dto.Level});
        }

        return result;
    }

    /// <summary>
    /// Only the Point key is converted, with its coordinates narrowed to bytes; other keys in the
    /// context are dropped.
    /// </summary>
    public static ContextDataDTO CreateSkillContextDTO(ContextData data)
    {
        var context = new ContextDataDTO();

        foreach (var key in data)
        {
            switch (key)
            {
                case ContextKey.Point:
                    Point point = data.Get<Point>(ContextKey.Point);
                    var dto = new PointDTO {X = (byte) point.x, Y = (byte) point.y};
                    context[ContextKey.Point] = dto;
                    break;
            }
        }

        return context;
    }

    /// <summary>
    /// Mirrors CreateSkillContextDTO: only Point entries are read back, and their byte coordinates
    /// are widened into a Point.
    /// </summary>
    public static ContextData CreateSkillcontext(ContextDataDTO dto)
    {
        var context = new ContextData();

        foreach (var key in dto.InternalData.Keys)
        {
            switch (key)
            {
                case ContextKey.Point:
                    var data = (PointDTO) dto[ContextKey.Point];
                    context.Set(ContextKey.Point, new Point(data.X, data.Y));
                    break;
            }
        }

        return context;
    }
}
