// Stand-in for the game's door: opened toward one side or closed by interaction or by the
// "UseDoor" RPC; its state (0 closed, 1 / -1 open to either side) is kept on its ZDO. A door with
// a key item opens only for a user carrying that item. An open door has swung out of the way: its
// colliders are off.
using System.Runtime.CompilerServices;
using UnityEngine;

public class Door : MonoBehaviour, Interactable
{
    public ItemDrop m_keyItem;
    public bool m_checkGuardStone = true;
    private ZNetView m_nview;

    private void Awake()
    {
        m_nview = GetComponent<ZNetView>();
        if (m_nview == null || !m_nview.IsValid()) return;
        m_nview.Register<bool>("UseDoor", RPC_UseDoor);
        UpdateState();
    }

    private void UpdateState()
    {
        bool closed = m_nview.GetZDO().GetInt(ZDOVars.s_state) == 0;
        foreach (Collider collider in GetComponentsInChildren<Collider>()) collider.enabled = closed;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool Interact(Humanoid user, bool hold, bool alt)
    {
        if (hold || user == null || m_nview == null || !m_nview.IsValid()) return false;
        if (m_checkGuardStone && !PrivateArea.CheckAccess(transform.position, 0f, true, false)) return true;
        if (m_keyItem != null && !HasKey(user))
        {
            user.Message(MessageHud.MessageType.Center, "$msg_door_needkey");
            return true;
        }

        bool forward = Vector3.Dot(transform.forward, user.transform.position - transform.position) < 0f;
        m_nview.InvokeRPC("UseDoor", forward);
        return true;
    }

    private bool HasKey(Humanoid user) =>
        user.GetInventory().GetAllItems().Exists(i => i.m_shared.m_name == m_keyItem.m_itemData.m_shared.m_name);

    public bool UseItem(Humanoid user, ItemDrop.ItemData item) => false;

    private void RPC_UseDoor(long sender, bool forward)
    {
        if (!m_nview.IsOwner()) return;
        ZDO zdo = m_nview.GetZDO();
        zdo.Set(ZDOVars.s_state, zdo.GetInt(ZDOVars.s_state) != 0 ? 0 : forward ? 1 : -1);
        UpdateState();
    }
}
