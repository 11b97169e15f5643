// Stand-in for the game's taming component: a fed, untamed creature loses taming time every
// few seconds (faster near a player with a taming boost) and is tamed at 0 through its monster
// AI; a tamed creature can be petted, renamed, saddled and ridden through its saddle, and drops
// its saddle when it dies.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class Tameable : MonoBehaviour, Interactable, TextReceiver, Hoverable
{
    public float m_fedDuration = 30f;
    public float m_tamingTime = 1800f;
    public bool m_startsTamed;
    /// <summary>
    /// Interact never reads this flag, so Use on a tamed creature only pets it (or goes to its
    /// saddle). In the game, Use on a commandable tamed creature also tells it to follow or to
    /// stay.
    /// </summary>
    public bool m_commandable;
    public EffectList m_tamedEffect = new EffectList();
    public EffectList m_sootheEffect = new EffectList();
    public EffectList m_petEffect = new EffectList();
    public EffectList m_unSummonEffect = new EffectList();
    public float m_tamingSpeedMultiplierRange = 60f;
    public float m_tamingBoostMultiplier = 2f;
    public bool m_nameBeforeText = true;
    public string m_tameText = "$hud_tamelove";
    public Sadle m_saddle;
    public ItemDrop m_saddleItem;
    public bool m_dropSaddleOnDeath = true;

    public ZNetView m_nview;
    public Character m_character;
    public MonsterAI m_monsterAI;
    private static readonly List<Player> s_nearbyPlayers = new List<Player>();

    /// <summary>Seconds between taming steps.</summary>
    public const float TamingInterval = 3f;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        m_nview = GetComponent<ZNetView>();
        m_character = GetComponent<Character>();
        m_monsterAI = GetComponent<MonsterAI>();
        if (m_monsterAI != null)
        {
            m_monsterAI.m_tamable = this;
            m_monsterAI.m_onConsumedItem += OnConsumedItem;
        }

        if (m_character != null) m_character.m_onDeath += OnDeath;
        if (m_nview == null || !m_nview.IsValid()) return;
        m_nview.Register<bool>("AddSaddle", RPC_AddSaddle);
        if (m_startsTamed && m_character != null) m_character.SetTamed(true);
        InvokeRepeating("TamingUpdate", TamingInterval, TamingInterval);
    }

    public bool IsTamed() => m_character != null && m_character.IsTamed();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsHungry()
    {
        if (m_nview == null || !m_nview.IsValid()) return false;
        long last = m_nview.GetZDO().GetLong(ZDOVars.s_tameLastFeeding, 0L);
        return (ZNet.instance.GetTime() - new DateTime(last)).TotalSeconds > m_fedDuration;
    }

    public void ResetFeedingTimer()
    {
        if (m_nview != null && m_nview.IsValid()) m_nview.GetZDO().Set(ZDOVars.s_tameLastFeeding, ZNet.instance.GetTime().Ticks);
    }

    private void OnConsumedItem(ItemDrop item)
    {
        if (IsHungry()) m_sootheEffect.Create(m_character.GetCenterPoint(), Quaternion.identity);
        ResetFeedingTimer();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void TamingUpdate()
    {
        if (m_nview == null || !m_nview.IsOwner() || IsTamed() || IsHungry()) return;
        if (m_monsterAI != null && m_monsterAI.IsAlerted()) return;
        DecreaseRemainingTime(TamingInterval);
        if (GetRemainingTime() <= 0f) Tame();
        else m_sootheEffect.Create(transform.position, Quaternion.identity);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DecreaseRemainingTime(float time)
    {
        if (m_nview == null || !m_nview.IsValid()) return;
        s_nearbyPlayers.Clear();
        Player.GetPlayersInRange(transform.position, m_tamingSpeedMultiplierRange, s_nearbyPlayers);
        foreach (Player player in s_nearbyPlayers)
            if (player.GetSEMan().HaveStatusAttribute(StatusEffect.StatusAttribute.TamingBoost)) time *= m_tamingBoostMultiplier;
        float remaining = Mathf.Max(0f, GetRemainingTime() - time);
        m_nview.GetZDO().Set(ZDOVars.s_tameTimeLeft, remaining);
    }

    public float GetRemainingTime() =>
        m_nview != null && m_nview.IsValid() ? m_nview.GetZDO().GetFloat(ZDOVars.s_tameTimeLeft, m_tamingTime) : m_tamingTime;

    /// <summary>Taming progress, 0..1.</summary>
    public float GetTameness() => m_tamingTime <= 0f ? 1f : 1f - Mathf.Clamp01(GetRemainingTime() / m_tamingTime);

    /// <summary>Tames the creature through its monster AI, which drops its target and stops
    /// hunting; a creature driven by another AI has no such path and stays as it is.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Tame()
    {
        if (m_nview == null || !m_nview.IsOwner() || IsTamed() || m_character == null || m_monsterAI == null) return;
        m_monsterAI.m_targetCreature = null;
        m_monsterAI.SetHuntPlayer(false);

        m_character.SetTamed(true);
        m_tamedEffect.Create(transform.position, transform.rotation);
        Player closest = Player.GetClosestPlayer(transform.position, 30f);
        if (closest != null) closest.Message(MessageHud.MessageType.Center, m_character.m_name + " $hud_tamedone");
        if (Game.instance != null) Game.instance.IncrementPlayerStat(PlayerStatType.Tames);
    }

    /// <summary>Calls Tame on every untamed creature within the radius (the game's "tame"
    /// console command) and answers how many ended up tamed.</summary>
    public static int TameAllInArea(Vector3 point, float radius)
    {
        int tamed = 0;
        foreach (Tameable tameable in FindObjectsByType<Tameable>(FindObjectsSortMode.None))
        {
            if (tameable.IsTamed() || Vector3.Distance(tameable.transform.position, point) > radius) continue;
            tameable.Tame();
            if (tameable.IsTamed()) tamed++;
        }

        return tamed;
    }

    private void OnDestroy()
    {
        if (m_character != null) m_character.m_onDeath -= OnDeath;
    }

    private void OnDeath()
    {
        if (m_dropSaddleOnDeath && HaveSaddle()) DropSaddle(transform.position);
    }

    public bool HaveSaddle() => m_saddle != null && m_nview != null && m_nview.IsValid() && m_nview.GetZDO().GetBool(ZDOVars.s_haveSaddleHash);

    public bool HaveRider() => m_saddle != null && m_saddle.HaveValidUser();

    private void RPC_AddSaddle(long sender, bool enabled)
    {
        if (m_nview.IsOwner()) m_nview.GetZDO().Set(ZDOVars.s_haveSaddleHash, enabled);
    }

    /// <summary>Takes the saddle off and drops its item beside the creature.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool DropSaddle(Vector3 userPoint)
    {
        if (!HaveSaddle()) return false;
        m_nview.InvokeRPC("AddSaddle", false);
        if (m_saddleItem != null)
        {
            Vector3 side = userPoint - transform.position;
            side.y = 0f;
            Instantiate(m_saddleItem.gameObject, transform.position + (side.sqrMagnitude > 0.01f ? side.normalized : Vector3.forward) + Vector3.up, Quaternion.identity);
        }

        return true;
    }

    /// <summary>A tamed creature takes its saddle item; anything else is refused.</summary>
    public bool UseItem(Humanoid user, ItemDrop.ItemData item)
    {
        if (m_saddleItem == null || !IsTamed() || item == null || item.m_shared.m_name != m_saddleItem.m_itemData.m_shared.m_name) return false;
        if (HaveSaddle())
        {
            user.Message(MessageHud.MessageType.Center, GetHoverName() + " $hud_saddle_already");
            return true;
        }

        m_nview.InvokeRPC("AddSaddle", true);
        user.GetInventory().RemoveOneItem(item);
        user.Message(MessageHud.MessageType.Center, GetHoverName() + " $hud_saddle_ready");
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetHoverText()
    {
        if (m_character == null) return "";
        string text = GetHoverName();
        if (IsTamed())
        {
            text += " ( $hud_tame, " + (IsHungry() ? "$hud_tamehungry" : "$hud_tamehappy") + " )";
            text += "\n[<color=yellow><b>$KEY_Use</b></color>] $hud_pet";
            text += "\n[<color=yellow><b>$KEY_AltPlace + $KEY_Use</b></color>] $hud_rename";
        }
        else
        {
            int tameness = Mathf.RoundToInt(GetTameness() * 100f);
            text += " ( $hud_tameness  " + tameness + "%, " + (IsHungry() ? "$hud_tamehungry" : "$hud_tamehappy") + " )";
        }

        return Localization.instance != null ? Localization.instance.Localize(text) : text;
    }

    public string GetHoverName() => m_character != null ? m_character.GetHoverName() : "";

    /// <summary>E pets a tamed creature (or rides it through its saddle); Alt+E renames it.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool Interact(Humanoid user, bool hold, bool alt)
    {
        if (m_nview == null || !m_nview.IsValid() || hold || !IsTamed()) return false;
        if (alt)
        {
            if (TextInput.instance != null) TextInput.instance.RequestText(this, "$hud_rename", 10);
            return true;
        }

        if (HaveSaddle() && m_saddle != null) return m_saddle.Interact(user, false, false);
        m_petEffect.Create(transform.position, transform.rotation);
        user.Message(MessageHud.MessageType.Center, m_nameBeforeText ? GetHoverName() + " " + m_tameText : m_tameText);
        return true;
    }
}
