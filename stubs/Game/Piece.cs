// Stand-in for the game's build piece: something a player builds, with its cost, its placement
// rules and who built it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Piece : StaticTarget
{
    public string m_name = "";
    public string m_description = "";
    public PieceCategory m_category = PieceCategory.Misc;
    public Sprite m_icon;
    public MonoBehaviour m_craftingStation;
    public Requirement[] m_resources = new Requirement[0];
    public bool m_canBeRemoved = true;
    public bool m_allowAltGroundPlacement;
    public bool m_allowedInDungeons;
    public bool m_allowRotatedOverlap;
    public List<Piece> m_blockingPieces = new List<Piece>();
    public float m_blockRadius;
    public bool m_canRotate = true;
    public bool m_clipEverything;
    public bool m_clipGround;
    public int m_comfort;
    public int m_comfortGroup;
    public GameObject m_comfortObject;
    public float m_connectRadius;
    public bool m_cultivatedGroundOnly;
    public bool m_groundOnly;
    public bool m_groundPiece;
    public bool m_haveCenter;
    public bool m_inCeilingOnly;
    public bool m_isUpgrade;
    public bool m_mustBeAboveConnected;
    public ZNetView m_mustConnectTo;
    public bool m_waterPiece;
    public bool m_vegetationGroundOnly;
    public bool m_targetNonPlayerBuilt = true;
    public float m_spaceRequirement;
    public EffectList m_placeEffect = new EffectList();
    public float m_returnResourceHeightOffset = 1f;

    public enum PieceCategory
    {
        Misc
    }

    [Serializable]
    public class Requirement
    {
        public ItemDrop m_resItem;
        public int m_amount = 1;
        public int m_amountPerLevel = 1;
        public bool m_recover = true;
    }

    public bool CanBeRemoved()
    {
        return m_canBeRemoved;
    }

    /// <summary>The player id of the builder (kept on the piece's ZDO), 0 when none is
    /// recorded.</summary>
    public long GetCreator()
    {
        ZNetView view = GetComponent<ZNetView>();
        return view != null && view.IsValid() ? view.GetZDO().GetLong(ZDOVars.s_creator, 0L) : 0L;
    }

    public void SetCreator(long uid)
    {
        ZNetView view = GetComponent<ZNetView>();
        if (view != null && view.IsValid()) view.GetZDO().Set(ZDOVars.s_creator, uid);
    }

    /// <summary>Gives back the recoverable build cost: each recoverable resource appears above
    /// the piece, once per item of its amount.</summary>
    public void DropResources()
    {
        if (m_resources == null)
        {
            return;
        }

        Vector3 position = transform.position + Vector3.up * m_returnResourceHeightOffset;
        foreach (Requirement requirement in m_resources)
        {
            if (requirement == null || !requirement.m_recover || requirement.m_resItem == null)
            {
                continue;
            }

            // Spawns one object per unit, all at one point; the game's version spawns stacks of up
            // to the item's stack size, slightly scattered.
            for (int i = 0; i < requirement.m_amount; i++)
            {
                UnityEngine.Object.Instantiate(requirement.m_resItem.gameObject, position, Quaternion.identity);
            }
        }
    }
}
