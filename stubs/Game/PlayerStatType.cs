// Stand-in for the game's list of player statistics the session counts.
public enum PlayerStatType
{
    Tames,
    AnimalsTamed,
}
