// Stand-in for the game's saddle component: the seat on a tamed creature, with the point a rider
// is attached to. Using it mounts (or, for its rider, dismounts) the creature; the alternative use
// takes the saddle off. The rider's player id is kept on the creature's ZDO.
using UnityEngine;

public class Sadle : MonoBehaviour, Interactable, Hoverable
{
    public string m_hoverText = "";

    public Transform m_attachPoint;

    public float m_maxUseRange = 10f;

    public Tameable m_tambable;

    private ZNetView m_nview;

    private static readonly int s_user = ZDO.Hash("user");

    private void Awake()
    {
        if (m_tambable == null) m_tambable = GetComponentInParent<Tameable>();
        m_nview = GetComponentInParent<ZNetView>();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public string GetHoverText()
    {
        return Localization.instance != null ? Localization.instance.Localize(m_hoverText) : m_hoverText;
    }

    public string GetHoverName() => GetHoverText();

    /// <summary>A press within reach mounts the saddled creature, or gets its rider off; the
    /// alternative press takes the saddle off its creature.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool Interact(Humanoid character, bool hold, bool alt)
    {
        if (hold || character == null || m_tambable == null || m_nview == null || !m_nview.IsValid() || !InUseDistance(character)) return false;
        if (alt) return m_tambable.DropSaddle(character.transform.position);
        if (!m_tambable.HaveSaddle()) return false;
        Player player = character as Player;
        if (player == null) return false;
        if (GetUser() == player)
        {
            Dismount(player);
            return true;
        }

        if (HaveValidUser())
        {
            character.Message(MessageHud.MessageType.Center, "$msg_inuse");
            return false;
        }

        m_nview.GetZDO().Set(s_user, player.GetPlayerID());
        player.AttachStart(m_attachPoint != null ? m_attachPoint : transform);
        return true;
    }

    /// <summary>Someone rides this saddle: its rider is a live player attached to its seat, and
    /// the creature still wears the saddle.</summary>
    public bool HaveValidUser()
    {
        Player user = GetUser();
        return user != null && !user.IsDead() && user.IsAttachedTo(m_attachPoint != null ? m_attachPoint : transform) && m_tambable != null && m_tambable.HaveSaddle();
    }

    private Player GetUser()
    {
        long id = m_nview != null && m_nview.IsValid() ? m_nview.GetZDO().GetLong(s_user, 0L) : 0L;
        if (id == 0L) return null;
        foreach (Player player in Player.GetAllPlayers())
            if (player != null && player.GetPlayerID() == id) return player;
        return null;
    }

    private void Dismount(Player player)
    {
        if (m_nview != null && m_nview.IsValid()) m_nview.GetZDO().Set(s_user, 0L);
        if (player != null) player.AttachStop();
    }

    /// <summary>The rider sits on the seat as the creature moves; a saddle taken off throws its
    /// rider.</summary>
    private void LateUpdate()
    {
        Player user = GetUser();
        if (user == null) return;
        Transform seat = m_attachPoint != null ? m_attachPoint : transform;
        if (!user.IsAttachedTo(seat)) return;
        if (m_tambable == null || !m_tambable.HaveSaddle()) Dismount(user);
        else user.transform.position = seat.position;
    }

    public bool UseItem(Humanoid user, ItemDrop.ItemData item)
    {
        return false;
    }

    public bool InUseDistance(Humanoid human)
    {
        if (human == null)
        {
            return false;
        }

        Vector3 seat = m_attachPoint != null ? m_attachPoint.position : transform.position;
        return Vector3.Distance(human.transform.position, seat) < m_maxUseRange;
    }
}
