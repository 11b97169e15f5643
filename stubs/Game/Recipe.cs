// Stand-in for the game's recipe: the item a crafting recipe makes.
using UnityEngine;

public class Recipe : ScriptableObject
{
    public ItemDrop m_item;
}
