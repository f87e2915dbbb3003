/*
 * Single event code 230, named for leaving the game.
 */
namespace renbeMex.iPet.Common.EventCodes {
    public enum CommonGameEvents : byte {
        ExitGame = 230
    }
}
