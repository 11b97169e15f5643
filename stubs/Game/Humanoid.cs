// Stand-in for the game's humanoid creatures: an inventory (its first row is the hotbar),
// default attack items, the object it is looking at (which the host sets for interactions),
// item use on that object, and sitting on an attach point (a saddle's seat).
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

    /// <summary>The seat the humanoid sits on, if any.</summary>
    public Transform m_attachPoint;

    public Inventory GetInventory() => m_inventory;

    public void AttachStart(Transform attachPoint)
    {
        m_attachPoint = attachPoint;
        if (attachPoint != null) transform.position = attachPoint.position;
    }

    public void AttachStop() => m_attachPoint = null;

    /// <summary>Sitting on a seat that still exists.</summary>
    public bool IsAttached() => m_attachPoint != null;

    public bool IsAttachedTo(Transform attachPoint) => IsAttached() && attachPoint != null && m_attachPoint == attachPoint;

    public GameObject GetHoverObject() => m_hovering;

    public void DoInteractAnimation(GameObject target)
    {
        if (m_zanim != null) m_zanim.SetTrigger("interact");
    }

    /// <summary>Uses an item on the hovered object; the player is told when nothing takes it.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UseItem(Inventory inventory, ItemDrop.ItemData item, bool fromInventoryGui)
    {
        if (item == null) return;
        Interactable target = m_hovering != null ? m_hovering.GetComponentInParent<Interactable>() : null;
        if (target != null && target.UseItem(this, item)) return;
        Message(MessageHud.MessageType.Center, "$msg_cantuseon");
    }
}
