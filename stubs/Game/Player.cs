// Stand-in for the game's player: the local player, the list of live players and their
// lookups by range, player ids, messages shown to the player (through MessageHud), building a
// piece from carried resources and removing the piece the player looks at.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

public class Player : Humanoid
{
    public static Player m_localPlayer;
    private static readonly List<Player> s_players = new List<Player>();

    public Transform m_eye;
    public float m_maxPlaceDistance = 5f;
    public long m_playerID;
    public string m_playerName = "";
    private int m_removeRayMask;

    protected override void Awake()
    {
        base.Awake();
        s_players.Add(this);
        if (m_eye == null) m_eye = transform;
        m_removeRayMask = LayerMask.GetMask("Default", "static_solid", "Default_small", "piece", "piece_nonsolid", "terrain", "vehicle", "character");
        if (m_nview != null && m_nview.IsValid())
        {
            m_nview.GetZDO().Set(ZDOVars.s_playerID, m_playerID);
            m_nview.GetZDO().Set(ZDOVars.s_playerName, m_playerName);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        if (m_nview != null && m_nview.IsOwner() && m_localPlayer == null) m_localPlayer = this;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        s_players.Remove(this);
        if (m_localPlayer == this) m_localPlayer = null;
    }

    public override bool IsPlayer() => true;

    public long GetPlayerID() => m_nview != null && m_nview.IsValid() ? m_nview.GetZDO().GetLong(ZDOVars.s_playerID, m_playerID) : m_playerID;

    public string GetPlayerName() => m_playerName;

    public override string GetHoverName() => m_playerName;

    public override void Message(MessageHud.MessageType type, string msg, int amount = 0, Sprite icon = null)
    {
        // Only the local player's messages reach the screen here. The game itself sends a message
        // meant for another player over the network to that player's client, but this stub drops
        // it.
        if (this != m_localPlayer || MessageHud.instance == null) return;
        MessageHud.instance.ShowMessage(type, msg, amount, icon);
    }

    public static List<Player> GetAllPlayers() => s_players;

    public static Player GetClosestPlayer(Vector3 point, float maxRange)
    {
        Player closest = null;
        float bestDistance = float.MaxValue;
        foreach (Player player in s_players)
        {
            float d = Vector3.Distance(player.transform.position, point);
            if (d < bestDistance && d < maxRange)
            {
                bestDistance = d;
                closest = player;
            }
        }

        return closest;
    }

    public static void GetPlayersInRange(Vector3 point, float range, List<Player> players)
    {
        foreach (Player player in s_players)
            if (Vector3.Distance(player.transform.position, point) < range) players.Add(player);
    }

    /// <summary>Builds a piece at the point: the player must carry its resources, which are
    /// used up; the piece records the player as its builder. Answers the placed piece, or null
    /// with the reason shown to the player.</summary>
    public Piece PlacePiece(Piece piece, Vector3 position, Quaternion rotation)
    {
        foreach (Piece.Requirement requirement in piece.m_resources)
        {
            if (requirement.m_resItem == null) continue;
            string itemName = requirement.m_resItem.m_itemData.m_shared.m_name;
            if (m_inventory.GetAllItems().Where(i => i.m_shared.m_name == itemName).Sum(i => i.m_stack) < requirement.m_amount)
            {
                Message(MessageHud.MessageType.Center, "$msg_missingrequirement " + itemName);
                return null;
            }
        }

        foreach (Piece.Requirement requirement in piece.m_resources)
        {
            if (requirement.m_resItem == null) continue;
            int left = requirement.m_amount;
            foreach (ItemDrop.ItemData stack in m_inventory.GetAllItems().Where(i => i.m_shared.m_name == requirement.m_resItem.m_itemData.m_shared.m_name).ToList())
            {
                int take = Mathf.Min(left, stack.m_stack);
                m_inventory.RemoveItem(stack, take);
                left -= take;
                if (left == 0) break;
            }
        }

        GameObject placed = Instantiate(piece.gameObject, position, rotation);
        Piece placedPiece = placed.GetComponent<Piece>();
        placedPiece.SetCreator(GetPlayerID());
        placedPiece.m_placeEffect.Create(position, rotation);
        return placedPiece;
    }

    /// <summary>Removes the piece the player looks at, within reach, refunding its cost;
    /// answers whether a piece was removed.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool RemovePiece()
    {
        Transform eye = GameCamera.instance != null ? GameCamera.instance.transform : m_eye;
        if (!Physics.Raycast(eye.position, eye.forward, out RaycastHit hit, 50f, m_removeRayMask)) return false;
        if (Vector3.Distance(hit.point, m_eye.position) >= m_maxPlaceDistance) return false;
        Piece piece = hit.collider.GetComponentInParent<Piece>();
        if (piece == null || !piece.m_canBeRemoved || !piece.CanBeRemoved()) return false;
        if (!PrivateArea.CheckAccess(piece.transform.position, 0f, true, false)) return false;
        piece.DropResources();
        ZNetView view = piece.GetComponent<ZNetView>();
        if (view != null) view.Destroy();
        else Destroy(piece.gameObject);
        return true;
    }
}
