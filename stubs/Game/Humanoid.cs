// Stand-in for the game's humanoid creatures: an inventory, default attack items, the object
// it is looking at (which the host sets for interactions) and item use on that object.
using System.Runtime.CompilerServices;
using UnityEngine;

public class Humanoid : Character
{
    public GameObject[] m_defaultItems = new GameObject[0];
    public EffectList m_consumeItemEffects = new EffectList();
    public EffectList m_dropEffects = new EffectList();
    public EffectList m_perfectBlockEffect = new EffectList();
    public EffectList m_pickupEffects = new EffectList();

    protected Inventory m_inventory = new Inventory("Inventory", 8, 4);

    /// <summary>What the humanoid is looking at; the host points it at an interaction's target.</summary>
    public GameObject m_hovering;

    public Inventory GetInventory() => m_inventory;

    public GameObject GetHoverObject() => m_hovering;

    public void DoInteractAnimation(GameObject target)
    {
        if (m_zanim != null) m_zanim.SetTrigger("interact");
    }

    /// <summary>Uses an item on the hovered object; answers whether anything took it.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool UseItem(Inventory inventory, ItemDrop.ItemData item, bool fromInventoryGui)
    {
        if (item == null) return false;
        Interactable target = m_hovering != null ? m_hovering.GetComponentInParent<Interactable>() : null;
        if (target != null && target.UseItem(this, item)) return true;
        Message(MessageHud.MessageType.Center, "$msg_cantuseon");
        return false;
    }
}
