/*
 * Battle curses are SE_Stats status effects built once into ObjectDB by RegisterStatuses, and each
 * one is recorded in ReadyHashes only when its boss-specific modifiers could be set. When a boss's
 * owner reaches phase 3, TryCastOnce marks the boss ZDO and sends the curse to every living player
 * within 60 units. Players owned by the same peer get it through a direct call to Receive, and all
 * other players get it over the RPC that RegisterPlayer installs. Receive checks the boss again
 * against the sender before adding the status effect, and a given player can take each boss
 * instance's curse only once until Reset clears the shared sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using SolriTia.Config;
using BepInEx;
using BepInEx.Configuration;
using UnityEngine;

namespace SolriTia;

// I define seven self-owned battlefield curses. Unsupported damage APIs disable only the affected
// curse and are diagnosed once; every live use requires ZNetView ownership and boss ZDO identity.
internal static class BossBattleCurseService
{
    internal const string PlayerRpc = "BMM_BossBattleCurse";
    internal const string PhaseCastKey = "BMM_BossBattleCurseCast";
    private const float Radius = 60f;
    private const float Duration = 20f;
    private static readonly Curse[] Curses =
    [
        new("Eikthyr", "Eikthyr", "TrophyEikthyr"), new("gd_king", "Elder", "TrophyTheElder"),
        new("Bonemass", "Bonemass", "TrophyBonemass"), new("Dragon", "Moder", "TrophyDragonQueen"),
        new("GoblinKing", "Yagluth", "TrophyGoblinKing"), new("SeekerQueen", "Queen", "TrophySeekerQueen"),
        new("Fader", "Fader", "TrophyFader")
    ];
    /// <summary>
    /// Keys are "playerID:bossZdoUid", so the same player can still be cursed by a different boss
    /// instance.
    /// </summary>
    private static readonly HashSet<string> ConsumedOnPlayer = new(StringComparer.Ordinal);
    /// <summary>
    /// Only hashes in this set are accepted by Receive, so a status effect that exists in ObjectDB
    /// but failed Configure never gets applied.
    /// </summary>
    private static readonly HashSet<int> ReadyHashes = new();
    private static readonly HashSet<string> Warnings = new(StringComparer.Ordinal);
    internal static int RegisteredCount { get; private set; }
    internal static void Reset() { RegisteredCount = 0; Warnings.Clear(); ReadyHashes.Clear(); ConsumedOnPlayer.Clear(); }
    /// <summary>
    /// The key is the dedupe unit, so each missing field or failure kind is logged once per Reset
    /// rather than once per curse.
    /// </summary>
    private static void WarnOnce(string key, string message) { if (Warnings.Add(key)) Launch.LogWarning(message); }
    private static Curse Find(string prefabId) { for (int index = 0; index < Curses.Length; index++) if (string.Equals(Curses[index].Boss, prefabId, StringComparison.Ordinal)) return Curses[index]; return null; }
    /// <summary>
    /// The field must exist and have a type of exactly float; otherwise it returns false, which
    /// makes Configure disable the whole curse.
    /// </summary>
    private static bool TryFloat(SE_Stats effect, string field, float value) { FieldInfo fi = typeof(SE_Stats).GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance); if (fi == null || fi.FieldType != typeof(float)) { WarnOnce("field:" + field, "BMM_CURSE_API_UNSUPPORTED: SE_Stats." + field + " is unavailable; modifier skipped."); return false; } fi.SetValue(effect, value); return true; }
    /// <summary>
    /// Replaces m_mods with a fresh list instead of appending, so each damage kind passed in
    /// becomes one SlightlyWeak pair and any earlier entries are dropped.
    /// </summary>
    private static bool TryWeakness(SE_Stats effect, params string[] kinds)
    {
        FieldInfo modsField = typeof(SE_Stats).GetField("m_mods", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        if (modsField == null || !typeof(IList).IsAssignableFrom(modsField.FieldType) || !modsField.FieldType.IsGenericType) { WarnOnce("mods", "BMM_CURSE_API_UNSUPPORTED: SE_Stats.m_mods is not a damage-modifier list."); return false; }
        // m_mods must be a list with exactly one generic argument, which is the pair type whose
        // m_type and m_modifier fields are set below.
        Type[] genericArgs = modsField.FieldType.GetGenericArguments(); if (genericArgs.Length != 1) return false; Type pairType = genericArgs[0]; FieldInfo typeField = pairType.GetField("m_type", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance); FieldInfo modifierField = pairType.GetField("m_modifier", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        if (typeField == null || !typeField.FieldType.IsEnum || modifierField == null || modifierField.FieldType != typeof(HitData.DamageModifier)) { WarnOnce("modpair", "BMM_CURSE_API_UNSUPPORTED: SE_Stats.m_mods pair fields differ from the Valheim API."); return false; }
        // Enum.Parse ignores case, so "blunt" matches Blunt. An unknown kind name throws, and the
        // catch below turns that into a disabled curse.
        try { IList list = (IList)Activator.CreateInstance(modsField.FieldType); foreach (string kind in kinds) { object type = Enum.Parse(typeField.FieldType, kind, true); object pairInstance = Activator.CreateInstance(pairType); typeField.SetValue(pairInstance, type); modifierField.SetValue(pairInstance, HitData.DamageModifier.SlightlyWeak); list.Add(pairInstance); } modsField.SetValue(effect, list); return true; }
        catch (Exception ex) { WarnOnce("mods-setup", "BMM_CURSE_API_UNSUPPORTED: cannot configure damage vulnerabilities: " + ex.GetType().Name + "."); return false; }
    }
    /// <summary>
    /// Returns true only if every modifier for the boss was set. The &amp;&amp; chains
    /// short-circuit, so when the vulnerability step fails for Dragon, the speed modifier is never
    /// attempted.
    /// </summary>
    private static bool Configure(SE_Stats effect, string boss)
    {
        switch (boss)
        {
            case "Eikthyr": return TryFloat(effect, "m_runStaminaDrainModifier", .2f) && TryFloat(effect, "m_jumpStaminaUseModifier", .2f);
            // This is a direct field assignment with no reflection, so the Elder curse cannot fail
            // here.
            case "gd_king": effect.m_healthRegenMultiplier = .7f; return true;
            case "Bonemass": return TryWeakness(effect, "blunt", "slash", "pierce");
            case "Dragon": return TryWeakness(effect, "frost") && TryFloat(effect, "m_speedModifier", -.1f);
            case "GoblinKing": return TryWeakness(effect, "lightning") && TryFloat(effect, "m_damageModifier", -.1f);
            case "SeekerQueen": return TryFloat(effect, "m_eitrRegenMultiplier", .5f);
            case "Fader": return TryWeakness(effect, "fire") && TryFloat(effect, "m_adrenalineModifier", -.5f);
            // Any boss id without a case disables its curse.
            default: return false;
        }
    }
    internal static void RegisterStatuses()
    {
        if (!Launch.IsObjectDBValid() || ObjectDB.instance.m_StatusEffects == null) return;
        // ReadyHashes is rebuilt on every call, so a curse that fails now stays rejected even if
        // it succeeded on an earlier call.
        int ready = 0; ReadyHashes.Clear();
        for (int index = 0; index < Curses.Length; index++)
        {
            Curse curse = Curses[index]; int hash = BrivovelHashCompat.StableHash(curse.Id);
            StatusEffect existing = ObjectDB.instance.GetStatusEffect(hash);
            // The hash slot counts as taken by something else when its name differs or it is not
            // SE_Stats; that curse is skipped and left untouched.
            if (existing != null && (!string.Equals(existing.name, curse.Id, StringComparison.Ordinal) || existing is not SE_Stats)) { WarnOnce("collision:" + curse.Id, "BMM_CURSE_COLLISION: " + curse.Id); continue; }
            SE_Stats status = existing as SE_Stats; bool isNew = status == null;
            if (status == null)
            { status = ScriptableObject.CreateInstance<SE_Stats>(); status.name = curse.Id; status.m_nameHash = hash; }
            // Builds the localization tag from the suffix after the id prefix, so
            // "SE_BMM_BattleCurse_Moder" becomes "$tag_bmm_battlecurse_moder", and the tooltip
            // below becomes that tag plus "_desc".
            status.m_name = "$tag_bmm_battlecurse_" + curse.Id.Substring("SE_BMM_BattleCurse_".Length).ToLowerInvariant();
            status.m_tooltip = status.m_name + "_desc"; status.m_ttl = Duration; status.m_staminaRegenMultiplier = 1f; status.m_healthRegenMultiplier = 1f;
            GameObject trophy = ObjectDB.instance.GetItemPrefab(curse.Trophy); ItemDrop drop = trophy != null ? trophy.GetComponent<ItemDrop>() : null; if (drop != null && drop.m_itemData != null) status.m_icon = drop.m_itemData.GetIcon();
            // Only a freshly created instance is destroyed, because an existing one is still
            // referenced by ObjectDB. Either way the hash is left out of ReadyHashes.
            if (!Configure(status, curse.Boss)) { if (isNew) UnityEngine.Object.Destroy(status); WarnOnce("disabled:" + curse.Id, "BMM_CURSE_DISABLED: required effect fields unavailable for " + curse.Boss); continue; }
            if (isNew) ObjectDB.instance.m_StatusEffects.Add(status);
            ReadyHashes.Add(hash); ready++;
        }
        RegisteredCount = ready;
    }
    internal static void RegisterPlayer(Player player)
    {
        ZNetView nview = player != null ? player.GetComponent<ZNetView>() : null;
        // The handler captures this player's view and player, so each player object gets its own
        // registration.
        if (nview != null) nview.Register<string, string>(PlayerRpc, (sender, bossIdentity, bossId) => Receive(nview, player, sender, bossIdentity, bossId));
    }
    /// <summary>
    /// Passes only if a living boss with this prefab id stands within Radius of the player, its ZDO
    /// uid text equals bossIdentity, and the sender owns that ZDO. A peer that does not own the
    /// named boss therefore cannot trigger a curse.
    /// </summary>
    private static bool ValidateBoss(long sender, Player player, string bossIdentity, string bossId)
    {
        if (player == null || player.IsDead() || Find(bossId) == null || string.IsNullOrEmpty(bossIdentity)) return false;
        List<Character> characters = Character.GetAllCharacters();
        for (int index = 0; index < characters.Count; index++)
        {
            Character candidate = characters[index]; if (candidate == null || candidate.IsDead() || !string.Equals(SpawnEntry.NormalizePrefabName(Utils.GetPrefabName(candidate.gameObject)), bossId, StringComparison.Ordinal) || Vector3.Distance(candidate.transform.position, player.transform.position) > Radius) continue;
            ZNetView view = candidate.GetComponent<ZNetView>(); ZDO zdo = view != null && view.IsValid() ? view.GetZDO() : null;
            if (zdo != null && zdo.GetOwner() == sender && string.Equals(zdo.m_uid.ToString(), bossIdentity, StringComparison.Ordinal) && candidate.IsBoss()) return true;
        }
        return false;
    }
    private static void Receive(ZNetView view, Player player, long sender, string identity, string bossId)
    {
        // Only the peer that owns the player's view applies the status effect; the other peers
        // drop the RPC.
        if (view == null || !view.IsValid() || !view.IsOwner() || !Enabled || !ValidateBoss(sender, player, identity, bossId)) return;
        Curse curse = Find(bossId); int hash = BrivovelHashCompat.StableHash(curse.Id); StatusEffect status = ObjectDB.instance != null ? ObjectDB.instance.GetStatusEffect(hash) : null;
        if (status == null || status.name != curse.Id || !ReadyHashes.Contains(hash)) return;
        string key = player.GetPlayerID() + ":" + identity; if (ConsumedOnPlayer.Contains(key)) return;
        // The key is recorded before the effect is added, so a player who already has the effect
        // still uses up this boss's curse.
        SEMan manager = player.GetSEMan(); if (manager == null) return; ConsumedOnPlayer.Add(key); if (!manager.HaveStatusEffect(hash)) manager.AddStatusEffect(hash);
    }
    internal static void TryCastOnce(Character boss, ZNetView view, int phase)
    {
        // Casting starts at phase 3 and runs only on the boss owner's peer, which also makes
        // ZNet.GetUID() below match the boss ZDO owner that ValidateBoss checks.
        if (!Enabled || phase < 3 || boss == null || boss.IsDead() || view == null || !view.IsValid() || !view.IsOwner()) return;
        // The flag is set on the boss ZDO before players are scanned, so later calls for the same
        // boss return here whatever phase value they pass.
        string bossId = SpawnEntry.NormalizePrefabName(Utils.GetPrefabName(boss.gameObject)); if (Find(bossId) == null) return; ZDO zdo = view.GetZDO(); if (zdo == null || zdo.GetBool(PhaseCastKey)) return; zdo.Set(PhaseCastKey, true);
        string uid = zdo.m_uid.ToString(); List<Player> players = Player.GetAllPlayers();
        for (int index = 0; index < players.Count; index++)
        {
            Player player = players[index]; if (player == null || player.IsDead() || Vector3.Distance(player.transform.position, boss.transform.position) > Radius) continue;
            ZNetView playerView = player.GetComponent<ZNetView>(); if (playerView == null || !playerView.IsValid()) continue;
            // Locally owned players skip the network and reach Receive directly; for other players
            // the RPC goes to their owner, who validates it with this peer as sender.
            if (playerView.IsOwner()) Receive(playerView, player, ZNet.GetUID(), uid, bossId); else playerView.InvokeRPC(PlayerRpc, uid, bossId);
        }
        Launch.LogDiagnostic("BMM_BOSS_CURSE_PHASE_CAST: boss=" + bossId + ", identity=" + uid);
    }
    /// <summary>
    /// Id is the shared prefix plus the suffix, for example "SE_BMM_BattleCurse_Elder"; Boss is the
    /// normalized prefab name that is compared in Find and in ValidateBoss.
    /// </summary>
    private sealed class Curse { internal readonly string Boss; internal readonly string Id; internal readonly string Trophy; internal Curse(string boss, string suffix, string trophy) { Boss = boss; Id = "SE_BMM_BattleCurse_" + suffix; Trophy = trophy; } }
    /// <summary>
    /// A missing config entry counts as disabled.
    /// </summary>
    private static bool Enabled =>
        MonsterMayhemConfig.EnableBossBattleCurses != null && MonsterMayhemConfig.EnableBossBattleCurses.Value;
}
