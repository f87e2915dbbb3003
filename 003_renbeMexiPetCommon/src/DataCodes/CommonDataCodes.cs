/*
 * Byte-valued operation parameter codes, numbered downward from 255 to 244, for paging, inventory
 * updates, pet lists, Facebook login, friend filtering, skill, item, medal and store ids,
 * purchases and the client version.
 */
namespace renbeMex.iPet.Common.DataCodes {
    // Operation param codes
    public enum CommonDataCodes : byte {
        InventoryUpdateActions = 255,

        PageIndex = 254,

        PageSize = 253,

        PetList = 252,

        FacebookAccessToken = 251,

        UseFriendsFilter = 250,

        SkillId = 249,

        ItemId = 248,

        MedalId = 247,

        StoreId = 246,

        AvailablePurchases = 245,

        ClientVersion = 244,
    }
}
