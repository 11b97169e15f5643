// Stand-in for the game's item-in-the-world component: one ItemData stack whose SharedData
// describes the item kind; a stack can be dropped into the world and taken off one at a time.
using System;
using UnityEngine;

public class ItemDrop : MonoBehaviour, Hoverable
{
    public ItemData m_itemData = new ItemData();

    public ZNetView m_nview;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Awake()
    {
        m_nview = GetComponent<ZNetView>();
        if (m_itemData == null)
        {
            m_itemData = new ItemData();
        }

        // A dropped copy points back at the registered prefab it came from and shares that
        // prefab's item description, as every stack of one item kind does.
        ObjectDB db = ObjectDB.instance;
        if (db == null)
        {
            return;
        }

        GameObject prefab = db.GetItemPrefab(Utils.GetPrefabName(gameObject));
        if (prefab == null)
        {
            return;
        }

        if (m_itemData.m_dropPrefab == null)
        {
            m_itemData.m_dropPrefab = prefab;
        }

        ItemDrop prefabDrop = prefab.GetComponent<ItemDrop>();
        if (prefabDrop != null && prefabDrop != this && prefabDrop.m_itemData != null && prefabDrop.m_itemData.m_shared != null)
        {
            m_itemData.m_shared = prefabDrop.m_itemData.m_shared;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Start()
    {
    }

    public string GetHoverName() => Localization.instance != null ? Localization.instance.Localize(m_itemData.m_shared.m_name) : m_itemData.m_shared.m_name;

    public string GetHoverText() => GetHoverName() + (m_itemData.m_stack > 1 ? " x" + m_itemData.m_stack : "");

    /// <summary>Takes one item off this stack; the last one removes the object from the world.</summary>
    public bool RemoveOne()
    {
        if (m_itemData == null)
        {
            return false;
        }

        if (m_itemData.m_stack > 1)
        {
            m_itemData.m_stack--;
            return true;
        }

        m_itemData.m_stack = 0;
        Destroy(gameObject);
        return true;
    }

    /// <summary>Puts a stack of amount of the item on the ground at the position, as a copy of
    /// the item's prefab.</summary>
    public static ItemDrop DropItem(ItemData item, int amount, Vector3 position, Quaternion rotation)
    {
        if (item == null || item.m_dropPrefab == null || amount <= 0) return null;
        ItemDrop drop = Instantiate(item.m_dropPrefab, position, rotation).GetComponent<ItemDrop>();
        if (drop == null) return null;
        drop.m_itemData = item.Clone();
        drop.m_itemData.m_stack = amount;
        return drop;
    }

    public void SetQuality(int quality)
    {
        m_itemData.m_quality = quality;
    }

    [Serializable]
    public class ItemData
    {
        public int m_stack = 1;

        public int m_quality = 1;

        public Vector2Int m_gridPos;

        public SharedData m_shared = new SharedData();

        [NonSerialized]
        public GameObject m_dropPrefab;

        /// <summary>A copy of this stack; every stack of one item kind shares its description.</summary>
        public ItemData Clone() => (ItemData)MemberwiseClone();

        public Sprite GetIcon()
        {
            if (m_shared == null || m_shared.m_icons == null || m_shared.m_icons.Length == 0)
            {
                return null;
            }

            return m_shared.m_icons[0];
        }

        public enum ItemType
        {
            None,
            Material,
            Consumable,
            OneHandedWeapon,
            Ammo,
            Trophy,
            Tool,
            Utility,
            Misc,
        }

        [Serializable]
        public class SharedData
        {
            public string m_name = "";

            public ItemType m_itemType = ItemType.Misc;

            public int m_maxStackSize = 1;

            public Sprite[] m_icons = new Sprite[0];

            public HitData.DamageTypes m_damages;

            public Attack m_attack = new Attack();

            public PieceTable m_buildPieces;

            public GameObject m_spawnOnHit;

            public EffectList m_hitEffect = new EffectList();

            public EffectList m_hitTerrainEffect = new EffectList();

            public EffectList m_holdStartEffect = new EffectList();

            public EffectList m_trailStartEffect = new EffectList();

            public EffectList m_blockEffect = new EffectList();

            public float m_aiAttackRange = 2f;

            public float m_aiAttackRangeMin;

            public float m_aiAttackInterval = 2f;

            public float m_aiAttackMaxAngle = 5f;

            public float m_aiMinHealthPercentage;

            public float m_aiMaxHealthPercentage = 1f;

            public bool m_aiPrioritized;

            public bool m_aiPrioritizedIfAngleCheckValid;

            public bool m_aiInvertAngleCheck;

            public bool m_aiWhenFlying = true;

            public float m_aiWhenFlyingAltitudeMin;

            public float m_aiWhenFlyingAltitudeMax = 999999f;

            public bool m_aiWhenWalking = true;

            public bool m_aiWhenSwiming = true;

            public bool m_aiInDungeonOnly;

            public bool m_aiInMistOnly;
        }
    }
}
