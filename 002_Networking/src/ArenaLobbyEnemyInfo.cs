/*
 * Holds an enemy pet and a picture URL, which are set through the constructor or the properties.
 */
using renbeMex.iPet.Common.Configuration;


public class ArenaLobbyEnemyInfo
{
    public string PictureUrl { get; set; }
    public EnemyPet EnemyPet { get; set; }

    public ArenaLobbyEnemyInfo(string picture, EnemyPet enemyPet)
    {
        PictureUrl = picture;
        EnemyPet = enemyPet;
    }

    public ArenaLobbyEnemyInfo()
    {
        
    }
}
