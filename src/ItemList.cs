/*
 * Exposes a shared static string array that starts out empty.
 */
namespace SolriTia;

internal class ItemList
{
    
    public static string[] items = new string[0];
}
