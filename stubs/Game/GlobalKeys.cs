// Stand-in for the game's global keys: the named world-wide settings and progress flags.
public enum GlobalKeys
{
    NoMap
}
