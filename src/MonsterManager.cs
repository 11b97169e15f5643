/*
 * Edits creature prefabs once the game's prefab list is available: it indexes prefabs by name,
 * adds level-effect visuals to creatures, and rewrites their drop tables. SetupMonsterList must
 * run first. It builds the name index and the creature list and resets the item caches, and
 * EditMonsters then runs visual setup before the drop pass. The drop pass maps each creature name
 * through an alias table and runs a large per-name switch that merges entries into the creature's
 * CharacterDrop. It then passes every listed creature to an expansion service and finally copies
 * Seeker's non-trophy drops onto the ground drone. Item lookups use a cache that stores hits only
 * and logs each missing name once per setup.
 */
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;

namespace SolriTia;

/// <summary>
/// All per-instance state is rebuilt by SetupMonsterList. The two name sets and the two static
/// helpers need no instance, so other code can ask about exclusion or level-effect ownership
/// without holding a manager or waiting for setup.
/// </summary>
public class MonsterManager
{
    /// <summary>
    /// Holds the list passed to the last successful SetupMonsterList. Inside this class it is only
    /// tested against null, which acts as the "setup has happened" gate for EditMonsters.
    /// </summary>
    private List<GameObject> prefabList;
    /// <summary>
    /// Holds the creatures found during setup: every non-null, non-Player prefab that has a
    /// MonsterAI, AnimalAI or Humanoid component. Visual setup and the drop-expansion step both
    /// iterate this list, so a prefab left out here gets neither, even if a name pass finds it.
    /// </summary>
    private List<GameObject> monsterList;
    private readonly LevelEffectGenerator levelEffectGenerator = new LevelEffectGenerator();
    /// <summary>
    /// Maps a prefab name to the name whose loot case it should use. For example, an alias "Wolf" →
    /// "WolfUndead_bal" makes the Wolf prefab receive the WolfUndead_bal entries from the switch in
    /// monsterLootChange. Matching uses the default string comparer, so it is case-sensitive.
    /// </summary>
    private readonly Dictionary<string, string> lootAliases = new Dictionary<string, string>();
    /// <summary>
    /// Maps a prefab name to its prefab, with ordinal (case-sensitive) matching. Setup seeds it
    /// from the prefab list. FindPrefabByName then adds registry hits to it, so it can grow beyond
    /// the list it was built from.
    /// </summary>
    private readonly Dictionary<string, GameObject> prefabsByName = new Dictionary<string, GameObject>(StringComparer.Ordinal);
    /// <summary>
    /// Caches successful item lookups made through FindItem. Misses are never stored, so a later
    /// call can still find an item that appears after the first attempt. Cleared on each setup so
    /// it cannot return prefabs from an earlier list.
    /// </summary>
    private readonly Dictionary<string, GameObject> itemCache = new Dictionary<string, GameObject>(StringComparer.Ordinal);
    /// <summary>
    /// Records item names that have already produced a missing-prefab warning, so each missing name
    /// is logged once between setups instead of once per loot line.
    /// </summary>
    private readonly HashSet<string> missingItemWarnings = new HashSet<string>(StringComparer.Ordinal);

    /// <summary>
    /// Replaces the whole alias table instead of merging into it. Calling this with null or an
    /// empty dictionary removes every alias. Aliases take effect the next time
    /// ResolveLootSourceName runs, which includes every drop pass that follows.
    /// </summary>
    public void RegisterLootAliases(Dictionary<string, string> aliases)
    {
        lootAliases.Clear();
        if (aliases == null) return;
        foreach (KeyValuePair<string, string> alias in aliases)
        {
            // Pairs with a null or empty key or value are dropped silently. An alias to an empty
            // name would send the prefab to no switch case, and an empty key could never match a
            // prefab name.
            if (string.IsNullOrEmpty(alias.Key) || string.IsNullOrEmpty(alias.Value)) continue;
            lootAliases[alias.Key] = alias.Value;
        }
    }

    /// <summary>
    /// Returns the alias target when one exists, otherwise the name itself. Null and empty names
    /// are returned unchanged without touching the table. Only one step is taken: if "A"→"B" and
    /// "B"→"C" are both registered, "A" resolves to "B", not "C".
    /// </summary>
    public string ResolveLootSourceName(string monsterName)
    {
        if (string.IsNullOrEmpty(monsterName)) return monsterName;
        return lootAliases.TryGetValue(monsterName, out string resolved) ? resolved : monsterName;
    }

    /// <summary>
    /// Resets all name-based state from a fresh prefab list and picks out the creatures. It must
    /// run before EditMonsters or EnsureLevelVisuals do anything, and it is safe to call again with
    /// a new list because every cache is cleared first.
    /// </summary>
    public void SetupMonsterList(List<GameObject> list)
    {
        // A null list logs a warning and returns before anything is reset, so the previous list,
        // name index, caches and creature list all stay as they were.
        if (list == null)
        {
            Debug.LogWarning("Prefab list not found!");
            return;
        }

        // The caches are cleared together because the item cache and the warning set both depend
        // on what the name index can resolve. Leaving either one would keep references or
        // suppressed warnings tied to the old list.
        prefabList = list;
        prefabsByName.Clear();
        itemCache.Clear();
        missingItemWarnings.Clear();
        // The existing list object is cleared and reused rather than replaced, so any holder of a
        // reference to it sees the new contents.
        if (monsterList == null) monsterList = new List<GameObject>();
        else monsterList.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            GameObject prefab = list[i];
            if (prefab == null) continue;
            // The Player prefab is skipped with a case-insensitive test. It never enters the name
            // index or the creature list, even though it has a Humanoid component.
            if (string.Equals(prefab.name, "Player", StringComparison.OrdinalIgnoreCase)) continue;
            // When names repeat, the first prefab in list order wins and later duplicates are
            // ignored. A prefab with an empty name is not indexed, but the next step can still add
            // it to the creature list.
            if (!string.IsNullOrEmpty(prefab.name) && !prefabsByName.ContainsKey(prefab.name)) prefabsByName.Add(prefab.name, prefab);
            // A prefab counts as a creature if it has any one of the three AI or character
            // components. ShouldOwnLevelEffects repeats the same test, so a change to this filter
            // should be made in both places.
            if (prefab.GetComponent<MonsterAI>() != null ||
                prefab.GetComponent<AnimalAI>() != null ||
                prefab.GetComponent<Humanoid>() != null)
            {
                monsterList.Add(prefab);
            }
        }
    }

    /// <summary>
    /// Looks a name up in the local index first and falls back to RuntimePrefabRegistry.FindExact.
    /// This lets the drop passes reach prefabs that were not in the list given to SetupMonsterList.
    /// </summary>
    private GameObject FindPrefabByName(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        // A stored entry that compares equal to null, as a destroyed Unity object does, is not
        // returned. The lookup falls through to the registry, and a hit there replaces the stale
        // entry.
        if (prefabsByName.TryGetValue(name, out GameObject cached) && cached != null) return cached;
        cached = RuntimePrefabRegistry.FindExact(name);
        // Only hits are written back. A name the registry cannot resolve is asked for again on
        // every later call.
        if (cached != null) prefabsByName[name] = cached;
        return cached;
    }

    /// <summary>
    /// Applies visuals first and then drops. It does nothing but log a warning until
    /// SetupMonsterList has succeeded at least once.
    /// </summary>
    public void EditMonsters()
    {
        if (prefabList == null) { Debug.LogWarning("No list found!"); return; }
        EnsureLevelVisuals();
        ChangeMonsterDrops();
    }

    /// <summary>
    /// Public so visuals can be reapplied on their own. Before any setup the creature list is null
    /// and the call is a no-op.
    /// </summary>
    public void EnsureLevelVisuals()
    {
        if (monsterList == null) return;
        foreach (GameObject monster in monsterList)
            SetupLevelVisual(monster);
    }

    /// <summary>
    /// Picks or creates one LevelEffects component for a creature and then has the generator build
    /// its visuals. Creatures that fail the role check, are in the exclusion set, or lack a direct
    /// child named "Visual" are left unchanged.
    /// </summary>
    private void SetupLevelVisual(GameObject monster)
    {
        if (monster == null) return;

        CreatureRole role = CreatureRoleRegistry.Resolve(monster);
        // The role check runs before the exclusion-name check, so any role the registry reports as
        // unused or diagnostic-only is skipped whatever its name.
        if (CreatureRoleRegistry.IsUnusedOrDiagnosticOnly(role)) return;
        // The exclusion set is tested before the special-visual set. A name in both sets, such as
        // "TheHive", is therefore excluded and never reaches the special path.
        if (excludeVisualNames.Contains(monster.name)) return;

        // Transform.Find with a plain name looks only at direct children. A "Visual" object nested
        // deeper does not count.
        Transform visual = monster.transform.Find("Visual");
        if (visual == null) return;

        // An existing LevelEffects anywhere under the prefab is reused. Repeated calls therefore
        // do not stack components; they only run CreateVisuals again on the component that is
        // already there.
        var levelEffects = monster.GetComponentInChildren<LevelEffects>();
        var needsAdd = levelEffects == null;

        // Special names try a renderer at a known path first. For example, Lox with no
        // LevelEffects looks up "Visual/offset/Body". If a SkinnedMeshRenderer is there, the
        // effect is created for that renderer and the generic path is skipped.
        if (needsAdd && specialVisualNames.Contains(monster.name))
        {
            SkinnedMeshRenderer smr = FindSpecificVisualRenderer(monster.name, monster);
            if (smr != null)
            {
                levelEffects = levelEffectGenerator.CreateLevelEffectAt(visual, smr);
                needsAdd = false;
            }
        }

        // Also reached when a special name's path or renderer is missing. That creature then gets
        // the generic component on its Visual child instead of nothing.
        if (needsAdd)
        {
            levelEffects = levelEffectGenerator.CreateLevelEffectComponent(visual);
        }

        // Runs for reused and newly created components alike. If the generator returns null, the
        // creature gets no visuals.
        if (levelEffects != null)
        {
            levelEffectGenerator.CreateVisuals(levelEffects);
        }
    }

    /// <summary>
    /// Null or empty ids return false instead of being looked up. The check uses the same exclusion
    /// set, with ordinal matching, that SetupLevelVisual uses.
    /// </summary>
    internal static bool IsLevelVisualExplicitlyExcluded(string prefabId)
    {
        return !string.IsNullOrEmpty(prefabId) && excludeVisualNames.Contains(prefabId);
    }

    /// <summary>
    /// Applies the creature test from SetupMonsterList plus the role check from SetupLevelVisual.
    /// It does not look at the exclusion set or at whether a Visual child exists, so a true result
    /// does not guarantee that SetupLevelVisual will add anything.
    /// </summary>
    internal static bool ShouldOwnLevelEffects(GameObject prefab)
    {
        // Null prefabs and the Player prefab, matched case-insensitively, are rejected before the
        // role registry is asked.
        if (prefab == null || string.Equals(prefab.name, "Player", StringComparison.OrdinalIgnoreCase)) return false;
        CreatureRole role = CreatureRoleRegistry.Resolve(prefab);
        if (CreatureRoleRegistry.IsUnusedOrDiagnosticOnly(role)) return false;
        return prefab.GetComponent<MonsterAI>() != null ||
               prefab.GetComponent<AnimalAI>() != null ||
               prefab.GetComponent<Humanoid>() != null;
    }

    /// <summary>
    /// Maps a prefab name to the hierarchy path of the renderer that should carry level effects.
    /// Several names can share one path; for example, the three Varsvin variants all use
    /// "Visual/Body".
    /// </summary>
    private SkinnedMeshRenderer FindSpecificVisualRenderer(string name, GameObject prefab)
    {
        string visualPath = null;

        if (name == "Lox") visualPath = "Visual/offset/Body";
        else if (name == "Wraith") visualPath = "Visual/wraith/wraith";
        else if (name == "TentaRoot" || name == "MossRoot_bal" || name == "tentacle_plant_bal") visualPath = "Visual/Tentaroots/Cube.001";
        else if (name == "Hatchling") visualPath = "Visual/Hatchling_mountain/Hatchling";
        else if (name == "GoblinKing") visualPath = "Visual/Yagluth";
        else if (name == "Eikthyr") visualPath = "Visual/Deer";
        else if (name == "Bonemass") visualPath = "Visual/model/bonemass";
        else if (name == "Varsvin" || name == "Varsvin_Brute" || name == "Varsvin_Hunter") visualPath = "Visual/Body";
        else if (name == "Frog" || name == "Haugbui" || name == "Greydwarf_Mystic") visualPath = "Visual/Frog2_mesh";
        else if (name == "SeekerQueen") visualPath = "Visual/Cube";

        // Names without a mapped path return null, which sends SetupLevelVisual to the generic
        // component.
        if (string.IsNullOrEmpty(visualPath)) return null;

        // A slash-separated path walks the hierarchy from the prefab root. The renderer must sit
        // on the final transform itself, because child objects are not searched.
        Transform t = prefab.transform.Find(visualPath);
        return t != null ? t.GetComponent<SkinnedMeshRenderer>() : null;
    }

    /// <summary>
    /// Runs each named creature through the loot switch at most once across the two name passes. It
    /// then reapplies the switch to alias keys, lets the expansion service edit every listed
    /// creature, and finally mirrors Seeker's drops onto the drone. The order matters: the mirror
    /// step runs last, so it copies Seeker's table with all earlier edits in place.
    /// </summary>
    private void ChangeMonsterDrops()
    {
        string[] firstPassNames = new string[]
        {
            "Bjorn", "Goleming_bal", "CrabForest_bal", "Ashdrake_bal", "AshlandsGolem_bal", "Forsaken_bal", "Spectre_bal", "BlobLava_bal", "Haugbui_bal", "Kelpie_bal", "Herald_bal",
            "Frostbjorn_bal", "FrostbjornBrown_bal", "Yotun_bal", "Disir_bal", "AshboneGiant_bal", "YotunWarrior_bal", "MossGolem_bal", "Jormund_bal", "Boar_piggy",
            "LeechLarva_bal", "DeerFawn_bal", "NeckTadpole_bal", "PolarBear_bal", "Fenring_Brute_bal", "Fox_bal", "Penguin_bal", "CorpseCollector_bal", "Ell_bal",
            "LostSoul_bal", "Bloodling_bal", "CrabSea_bal", "CrabStone_bal", "DarkBat_bal", "VoltureNestling_bal", "GiantCrow_bal", "GoatKid_bal", "Goat_bal",
            "goblin_skeleton_bal", "Greydwarf_Crusher_bal", "Greydwarf_Frozen_bal", "Greydwarf_Moss_bal", "Greydwarf_Scorched_bal", "GreylingBeeKeeper_bal",
            "GreylingElite_bal", "Hog_bal", "LeechPrimal_bal", "MossRoot_bal", "Moth_bal", "NeckBrute_bal", "Serpentling_bal", "Shark_bal", "StagGhost_bal",
            "Stag_bal", "Stormdrake_bal", "TrollUndead_bal", "HabrokBirb_bal", "Habrok_bal", "Troll_ru", "Troll", "TrollOutcast_bal", "TrollBrute_bal",
            "FrostDrake_bal", "TrollFrost", "MossRootStatic_bal", "WildWisp_bal", "Bunny_bal", "BjornCub_bal", "CrowNestling_bal",
            "Deathsquito_bal", "GhostYagluth_bal", "Fox_cub_bal", "BullFrog_bal"
        };

        // Tracks names that have already gone through monsterLootChange, so the second pass skips
        // them. A first-pass name that could not be found is not added, so the second pass may try
        // it again.
        HashSet<string> handled = new HashSet<string>(StringComparer.Ordinal);
        foreach (string name in firstPassNames)
        {
            GameObject prefab = FindPrefabByName(name);
            if (prefab != null)
            {
                monsterLootChange(prefab);
                handled.Add(name);
            }
        }
        // The second pass reads MonsterList.monsters, which may hold names that are not in the
        // fixed list above. Empty entries are skipped.
        for (int i = 0; i < MonsterList.monsters.Length; i++)
        {
            string name = MonsterList.monsters[i];
            // Skips names already processed from firstPassNames, so no prefab is edited twice by these two
            // passes.
            if (string.IsNullOrEmpty(name) || handled.Contains(name)) continue;
            GameObject prefab = FindPrefabByName(name);
            if (prefab != null) { monsterLootChange(prefab); handled.Add(name); }
        }

        // Ensure explicitly configured aliases always reach their resolved prefab.
        foreach (string alias in lootAliases.Keys)
        {
            // Alias keys are processed even if a name pass already handled them, so a prefab can
            // go through the switch twice. Repeats are harmless for entries, because
            // addItemToLootTable updates a matching entry instead of adding a second one.
            // Clear-first cases end with the same table either way.
            GameObject prefab = FindPrefabByName(alias);
            if (prefab != null)
            {
                monsterLootChange(prefab);
            }
        }

        // Only prefabs in the creature list reach the expansion service. Prefabs that a name pass
        // found only through the registry are not expanded.
        foreach (GameObject monster in monsterList)
        {
            if (monster == null || string.IsNullOrEmpty(monster.name)) continue;
            // Passes the resolved loot name, so aliased prefabs are expanded as their target. It
            // also passes FindItem, so any item lookups the service makes through that delegate
            // share this class's cache and once-per-name warnings.
            BaoDropExpansionService.Apply(monster, ResolveLootSourceName(monster.name), FindItem);
        }
        MirrorSeekerDropsToGroundDrone();
    }

    /// <summary>
    /// Copies Seeker's drop table onto SeekerDrone_bal, leaving out trophies. A missing drone ends
    /// the step silently. A missing or empty Seeker table logs a diagnostic and leaves the drone's
    /// table unchanged.
    /// </summary>
    private void MirrorSeekerDropsToGroundDrone()
    {
        GameObject seeker = FindPrefabByName("Seeker");
        GameObject groundDrone = FindPrefabByName("SeekerDrone_bal");
        if (groundDrone == null) return;

        CharacterDrop source = seeker != null ? seeker.GetComponent<CharacterDrop>() : null;
        if (source == null || source.m_drops == null || source.m_drops.Count == 0)
        {
            Launch.LogDiagnostic("SeekerDrone_bal loot mirror skipped: Seeker source drop table unavailable.");
            return;
        }

        CharacterDrop droneDrops = groundDrone.GetComponent<CharacterDrop>();
        // The drone gets a CharacterDrop component if it has none, so the copied list always has a
        // component to go into.
        if (droneDrops == null) droneDrops = groundDrone.AddComponent<CharacterDrop>();

        // Each kept entry becomes a new Drop object. Later edits to a drone entry's amounts or
        // chance therefore do not change Seeker's matching entry, although both still point at the
        // same item prefab.
        List<CharacterDrop.Drop> copied = new List<CharacterDrop.Drop>(source.m_drops.Count);
        foreach (CharacterDrop.Drop sourceDrop in source.m_drops)
        {
            // Entries that are null, have no prefab or have an unnamed prefab are dropped from the
            // copy instead of being carried over.
            if (sourceDrop == null || sourceDrop.m_prefab == null || string.IsNullOrEmpty(sourceDrop.m_prefab.name)) continue;
            string itemName = SpawnEntry.NormalizePrefabName(sourceDrop.m_prefab.name);
            // Names are normalized before the prefix test, and the test ignores case. For example,
            // a Seeker trophy entry is left out whatever suffix or casing its prefab name carries,
            // provided the normalized name begins with "Trophy".
            if (itemName.StartsWith("Trophy", StringComparison.OrdinalIgnoreCase)) continue;

            copied.Add(new CharacterDrop.Drop
            {
                m_prefab = sourceDrop.m_prefab,
                m_amountMin = sourceDrop.m_amountMin,
                m_amountMax = sourceDrop.m_amountMax,
                m_chance = sourceDrop.m_chance,
                m_levelMultiplier = sourceDrop.m_levelMultiplier,
                m_onePerPlayer = sourceDrop.m_onePerPlayer,
                m_dontScale = sourceDrop.m_dontScale
            });
        }
        // Replaces the drone's list outright instead of merging. Any entries the drone had before,
        // including ones the expansion service added in this run, are discarded.
        droneDrops.m_drops = copied;
    }
    /// <summary>
    /// Applies the hand-written loot and stat edits for one creature, chosen by its alias-resolved
    /// name. Most cases merge entries into the existing table through addItemToLootTable. Cases
    /// that call Clear first replace the table completely, so only the listed items remain.
    /// </summary>
    private void monsterLootChange(GameObject monster)
    {
        // Only the Unused role is rejected here. SetupLevelVisual instead skips every role that
        // IsUnusedOrDiagnosticOnly accepts, so diagnostic-only creatures can still receive loot
        // edits.
        if (monster == null || CreatureRoleRegistry.Resolve(monster) == CreatureRole.Unused) return;
        var dropsRef = monster.GetComponent<CharacterDrop>();
        // A creature with no CharacterDrop gets one added and a diagnostic logged, so the switch
        // below always has a component to edit.
        if (dropsRef == null)
        {
            Launch.LogDiagnostic("No Drop Component on: " + monster.name);
            dropsRef = monster.AddComponent<CharacterDrop>();
        }

        // Names with no matching case leave the creature unchanged apart from any component added
        // above. This is also what happens when an alias points at a name that has no case.
        switch (ResolveLootSourceName(monster.name))
        {
            // Also sets health to 555 through editMonsterHealth, which expects a Humanoid
            // component on the prefab. The drop lines then merge into whatever table Bjorn already
            // had.
            case "Bjorn":
                editMonsterHealth(monster, 555);
                addItemToLootTable(dropsRef, "LeatherScraps", 3, 5, 0.6f);
                addItemToLootTable(dropsRef, "BoneFragments", 2, 4, 0.5f);
                addItemToLootTable(dropsRef, "RottenMeat", 1, 2, 0.6f);
                addItemToLootTable(dropsRef, "MeatScrap_bal", 3, 5, 0.6f);
                break;
            case "Fox_bal":
                addItemToLootTable(dropsRef, "SmallBloodSack_bal", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "BoneFragments", 1, 2, 0.35f);
                addItemToLootTable(dropsRef, "FoxFur_bal", 1, 1, 0.8f);
                addItemToLootTable(dropsRef, "RawSteak_bal", 1, 1, 0.5f);
                addItemToLootTable(dropsRef, "AppleSeeds_bal", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "BasicSeed_bal", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "TrophyFox_bal", 1, 1, 0.1f, false);
                break;
            // The clear runs first, so the vanilla entries are gone and the table afterwards holds
            // only the nine items below. Any listed item that cannot be found is simply missing
            // from the result.
            case "Greydwarf_Guardian_bal":
                dropsRef.m_drops.Clear();
                addItemToLootTable(dropsRef, "GreydwarfEye", 1, 2, 1f);
                addItemToLootTable(dropsRef, "Resin", 1, 2, 0.8f);
                addItemToLootTable(dropsRef, "ElderBark", 1, 2, 0.7f);
                addItemToLootTable(dropsRef, "Root", 1, 2, 0.6f);
                addItemToLootTable(dropsRef, "FineWood", 1, 2, 0.5f);
                addItemToLootTable(dropsRef, "AncientSeed", 1, 1, 0.4f);
                addItemToLootTable(dropsRef, "Moss_bal", 1, 1, 0.3f);
                addItemToLootTable(dropsRef, "Mycelium_bal", 1, 1, 0.25f);
                addItemToLootTable(dropsRef, "EnrichedSoil_bal", 1, 1, 0.2f);
                break;
            case "HatchlingUndead_bal":
                dropsRef.m_drops.Clear();
                addItemToLootTable(dropsRef, "FreezeGland", 1, 2, 1f);
                addItemToLootTable(dropsRef, "BoneFragments", 1, 3, 0.7f);
                addItemToLootTable(dropsRef, "RottenMeat", 1, 2, 0.6f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 2, 0.4f);
                addItemToLootTable(dropsRef, "DrakeSkin_bal", 1, 1, 0.25f);
                addItemToLootTable(dropsRef, "CursedBone_bal", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "DrakeMeat_bal", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "Ectoplasm", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "CorruptedEitr_bal", 1, 1, 0.05f);
                addItemToLootTable(dropsRef, "TrophyHatchling", 1, 1, 0.1f, false);
                break;
            case "LostSoul_bal":
                addItemToLootTable(dropsRef, "Ectoplasm", 1, 1, 0.75f);
                addItemToLootTable(dropsRef, "Coal", 1, 1, 0.5f);
                addItemToLootTable(dropsRef, "BoneFragments", 1, 1, 0.8f);
                addItemToLootTable(dropsRef, "Peningar_bal", 2, 4, 1f);
                addItemToLootTable(dropsRef, "CorruptedEitr_bal", 1, 1, 0.05f);
                addItemToLootTable(dropsRef, "TrophySouling_bal", 1, 1, 0.1f, false);
                break;
            case "FrostDrake_bal":
                addItemToLootTable(dropsRef, "TrophyElderDrake_bal", 1, 1, 0.3f, false);
                addItemToLootTable(dropsRef, "FreezeGland", 1, 2, 0.8f);
                addItemToLootTable(dropsRef, "CorruptedEitr_bal", 1, 1, 0.05f);
                addItemToLootTable(dropsRef, "DrakeSkin_bal", 1, 2, 0.15f);
                addItemToLootTable(dropsRef, "BoneFragments", 1, 2, 0.1f);
                addItemToLootTable(dropsRef, "DrakeMeat_bal", 1, 2, 0.55f);
                addItemToLootTable(dropsRef, "Crystal", 1, 1, 0.9f);
            
                break;
            // No statements, so a Wyvern_bal prefab keeps its drops exactly as they were, apart
            // from any component added above.
            case "Wyvern_bal":
                
                break;
            case "GiantBat_bal":
                addItemToLootTable(dropsRef, "BoneFragments", 2, 4, 0.35f);
                addItemToLootTable(dropsRef, "LeatherScraps", 2, 4, 0.65f);
                addItemToLootTable(dropsRef, "BatWing_bal", 1, 2, 0.35f);
                addItemToLootTable(dropsRef, "SmallBloodSack_bal", 1, 2, 0.25f);
                break;
            case "Frostbjorn_bal":
            case "FrostbjornBrown_bal":
                addItemToLootTable(dropsRef, "LeatherScraps", 3, 5, 0.7f);
                addItemToLootTable(dropsRef, "BoneFragments", 2, 4, 0.6f);
                addItemToLootTable(dropsRef, "MeatScrap_bal", 2, 4, 0.6f);
                addItemToLootTable(dropsRef, "EverFrostCrystal_bal", 1, 2, 0.25f);
                addItemToLootTable(dropsRef, "SilverScrap_bal", 1, 1, 0.15f, false);
                addItemToLootTable(dropsRef, "RustedScrap_bal", 1, 1, 0.1f, false);
                break;
            
            case "Deathsquito_bal":
                addItemToLootTable(dropsRef, "Needle", 1, 2, 0.8f);
                addItemToLootTable(dropsRef, "SmallBloodSack_bal", 1, 1, 0.25f);
                addItemToLootTable(dropsRef, "Bloodbag", 1, 1, 0.1f);
                break;
            
            case "GhostYagluth_bal":
                addItemToLootTable(dropsRef, "BoneFragments", 1, 2, 0.5f);
                addItemToLootTable(dropsRef, "RottenMeat", 1, 2, 0.4f);
            
                addItemToLootTable(dropsRef, "SilverNecklace", 1, 1, 0.05f, false);
                addItemToLootTable(dropsRef, "CopperScrap", 1, 1, 0.1f, false);
                addItemToLootTable(dropsRef, "RustedScrap_bal", 1, 1, 0.2f, false);
                addItemToLootTable(dropsRef, "Amber", 1, 1, 0.1f, false);
                addItemToLootTable(dropsRef, "Peningar_bal", 1, 3, 0.35f);
                addItemToLootTable(dropsRef, "CursedBone_bal", 1, 1, 0.15f, false);
                break;
            case "Fox_cub_bal":
                addItemToLootTable(dropsRef, "MeatScrap_bal", 1, 1, 1f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 1, 0.5f);
                break;
            case "ElkCalf_bal":
                addItemToLootTable(dropsRef, "MeatScrap_bal", 1, 1, 1f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 1, 0.5f);
                break;
            case "GiantSnake_bal":
                addItemToLootTable(dropsRef, "BoneFragments", 2, 5, 0.65f);
                addItemToLootTable(dropsRef, "LeatherScraps", 2, 5, 0.65f);
                addItemToLootTable(dropsRef, "SerpentMeat", 2, 4, 0.25f);
                addItemToLootTable(dropsRef, "SerpentScale", 2, 5, 0.25f);
                addItemToLootTable(dropsRef, "SmallBloodSack_bal", 1, 2, 0.2f);
                break;
            case "TrollDraugr_bal":
                addItemToLootTable(dropsRef, "RottenMeat", 2, 4, 0.8f);
                addItemToLootTable(dropsRef, "Entrails", 2, 4, 0.7f);
                addItemToLootTable(dropsRef, "LeatherScraps", 2, 5, 0.6f);
                addItemToLootTable(dropsRef, "BoneFragments", 3, 6, 0.7f);
                addItemToLootTable(dropsRef, "TrollMeat_bal", 1, 2, 0.45f);
                addItemToLootTable(dropsRef, "CursedBone_bal", 1, 2, 0.25f);
                addItemToLootTable(dropsRef, "CorruptedEitr_bal", 1, 1, 0.08f, false);
                addItemToLootTable(dropsRef, "RustedScrap_bal", 1, 2, 0.25f, false);
                break;
            case "MossRootStatic_bal":
                addItemToLootTable(dropsRef, "Wood", 1, 2, 1f);
                addItemToLootTable(dropsRef, "RoundLog", 1, 1, 0.25f);
                addItemToLootTable(dropsRef, "FineWood", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "Resin", 1, 1, 0.4f);
                addItemToLootTable(dropsRef, "Root", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "Thistle", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "Dandelion", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "Moss_bal", 1, 1, 0.8f);
                addItemToLootTable(dropsRef, "HangingMossSeeds_bal", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "WillowBark_bal", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "Mycelium_bal", 1, 1, 0.1f);
                break;
            case "WildWisp_bal":
                addItemToLootTable(dropsRef, "Eitr", 1, 1, 0.25f);
                addItemToLootTable(dropsRef, "Crystal", 1, 1, 0.25f);
                addItemToLootTable(dropsRef, "Ectoplasm", 1, 1, 0.25f);
                break;
            case "Shark_bal":
                addItemToLootTable(dropsRef, "TrophyShark_bal", 1, 1, 0.3f, false);
                addItemToLootTable(dropsRef, "SharkMeat_bal", 2, 3, 1f);
                addItemToLootTable(dropsRef, "FishRaw", 1, 2, 0.7f);
                addItemToLootTable(dropsRef, "RottenMeat", 1, 1, 0.45f);
                addItemToLootTable(dropsRef, "Entrails", 1, 1, 0.4f);
                addItemToLootTable(dropsRef, "Bloodbag", 1, 1, 0.4f);
                addItemToLootTable(dropsRef, "BoneFragments", 2, 3, 0.4f);
                addItemToLootTable(dropsRef, "FreshSeaweed", 1, 2, 0.25f);
                addItemToLootTable(dropsRef, "SeaPearl_bal", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "Peningar_bal", 1, 3, 0.05f);
                break;
            case "LeechPrimal_bal":
                addItemToLootTable(dropsRef, "SmallBloodSack_bal", 1, 1, 0.5f);
                addItemToLootTable(dropsRef, "LeechEgg_bal", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "Bloodbag", 1, 1, 0.75f);
                addItemToLootTable(dropsRef, "MeatScrap_bal", 1, 2, 0.35f);
                addItemToLootTable(dropsRef, "TrophyLeechPrimal_bal", 1, 1, 0.1f, false);
                addItemToLootTable(dropsRef, "SwampTreeSeeds_bal", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "RottenMeat", 1, 1, 0.4f);
                break;
            
            // Both names only get their health set to 900. Their drop tables are not touched here.
            case "Troll_ru":
            case "Troll":
                editMonsterHealth(monster, 900);
                break;
            case "TrollOutcast_bal":
                addItemToLootTable(dropsRef, "TrollHide", 2, 4, 1f);
                addItemToLootTable(dropsRef, "TrollMeat_bal", 1, 1, 0.75f);
                addItemToLootTable(dropsRef, "Clay_bal", 1, 2, 0.25f);
                addItemToLootTable(dropsRef, "Peningar_bal", 20, 35, 0.4f);
                addItemToLootTable(dropsRef, "RustedScrap_bal", 1, 1, 0.08f, false);
                addItemToLootTable(dropsRef, "GemChunks_bal", 1, 1, 0.05f);
                addItemToLootTable(dropsRef, "RottenMeat", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "RustyBrokenSword_bal", 1, 1, 0.015f, false);
                addItemToLootTable(dropsRef, "TrophyForestTroll_bal", 1, 1, 0.3f, false);
                break;
            case "TrollBrute_bal":
                addItemToLootTable(dropsRef, "TrollHide", 3, 5, 1f);
                addItemToLootTable(dropsRef, "TrollMeat_bal", 1, 2, 0.8f);
                addItemToLootTable(dropsRef, "Clay_bal", 1, 3, 0.3f);
                addItemToLootTable(dropsRef, "Peningar_bal", 30, 45, 0.5f);
                addItemToLootTable(dropsRef, "RustedScrap_bal", 1, 2, 0.12f, false);
                addItemToLootTable(dropsRef, "GemChunks_bal", 1, 1, 0.08f);
                addItemToLootTable(dropsRef, "RottenMeat", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "RustyBrokenSword_bal", 1, 1, 0.02f, false);
                addItemToLootTable(dropsRef, "TrophyBruteTroll_bal", 1, 1, 0.3f, false);
                break;
            case "WolfUndead_bal":
                addItemToLootTable(dropsRef, "RottenMeat", 1, 1, 0.75f);
                addItemToLootTable(dropsRef, "Entrails", 1, 1, 0.6f);
                addItemToLootTable(dropsRef, "MeatScrap_bal", 1, 3, 0.7f);
                addItemToLootTable(dropsRef, "BoneFragments", 2, 4, 0.6f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 3, 0.5f);
                addItemToLootTable(dropsRef, "CursedBone_bal", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "CorruptedEitr_bal", 1, 1, 0.05f);
                addItemToLootTable(dropsRef, "WolfHairBundle", 1, 1, 0.05f);
                addItemToLootTable(dropsRef, "WolfMeat", 1, 1, 0.03f);
                addItemToLootTable(dropsRef, "WolfPelt", 1, 1, 0.02f);
                addItemToLootTable(dropsRef, "TrophyWolfUndead_bal", 1, 1, 0.1f, false);
                break;
            case "BoarUndead_bal":
                addItemToLootTable(dropsRef, "RottenMeat", 1, 1, 0.75f);
                addItemToLootTable(dropsRef, "Entrails", 1, 1, 0.75f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 3, 0.5f);
                addItemToLootTable(dropsRef, "BoneFragments", 2, 4, 0.5f);
                addItemToLootTable(dropsRef, "MeatScrap_bal", 1, 3, 0.75f);
                addItemToLootTable(dropsRef, "CorruptedEitr_bal", 1, 1, 0.05f);
                addItemToLootTable(dropsRef, "CursedBone_bal", 1, 1, 0.15f);
                break;
            case "TrollUndead_bal":
                addItemToLootTable(dropsRef, "RottenMeat", 1, 2, 0.75f);
                addItemToLootTable(dropsRef, "Entrails", 1, 2, 0.75f);
                addItemToLootTable(dropsRef, "BoneFragments", 2, 4, 0.5f);
                addItemToLootTable(dropsRef, "Ectoplasm", 1, 2, 0.7f);
                addItemToLootTable(dropsRef, "CursedBone_bal", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "CorruptedEitr_bal", 1, 1, 0.05f);
                addItemToLootTable(dropsRef, "RustedScrap_bal", 1, 2, 0.25f, false);
                addItemToLootTable(dropsRef, "Peningar_bal", 30, 45, 0.45f);
                addItemToLootTable(dropsRef, "CryptKey", 1, 1, 0.01f, false);
                addItemToLootTable(dropsRef, "SilverNecklace", 1, 1, 0.05f, false);
                addItemToLootTable(dropsRef, "TrophyTrollSkeleton_bal", 1, 1, 0.1f, false);
                break;
            case "TrollAshlands":
                addItemToLootTable(dropsRef, "CharredBone", 2, 4, 1f);
                addItemToLootTable(dropsRef, "Peningar_bal", 40, 50, 0.9f);
                addItemToLootTable(dropsRef, "CursedBone_bal", 1, 1, 0.5f);
                addItemToLootTable(dropsRef, "CorruptedEitr_bal", 1, 2, 0.05f);
                addItemToLootTable(dropsRef, "RustedScrap_bal", 1, 3, 0.25f, false);
                addItemToLootTable(dropsRef, "FlametalScrap_bal", 1, 1, 0.01f, false);
                addItemToLootTable(dropsRef, "FerroboronScrap_bal", 1, 1, 0.02f, false);
                addItemToLootTable(dropsRef, "DarksteelScrap_bal", 1, 1, 0.03f, false);
                addItemToLootTable(dropsRef, "GemChunks_bal", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "TrophyTrollAshlands_bal", 1, 1, 0.1f, false);
                addItemToLootTable(dropsRef, "MagmaBrokenSword_bal", 1, 1, 0.02f, false);
                break;
            case "Fenring_Brute_bal":
                addItemToLootTable(dropsRef, "FenringMeat_bal", 1, 1, 0.33f);
                addItemToLootTable(dropsRef, "SilverScrap_bal", 1, 1, 0.3f, false);
                addItemToLootTable(dropsRef, "CorruptedEitr_bal", 1, 2, 0.3f);
                addItemToLootTable(dropsRef, "RustedScrap_bal", 1, 1, 0.33f, false);
                addItemToLootTable(dropsRef, "CultInsignia_bal", 1, 1, 0.1f, false);
                addItemToLootTable(dropsRef, "FenringInsygnia_bal", 1, 1, 0.05f, false);
                addItemToLootTable(dropsRef, "WolfHairBundle", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "WolfClaw", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "SilverNecklace", 1, 1, 0.05f, false);
                break;
            case "Greydwarf_Frozen_bal":
                addItemToLootTable(dropsRef, "Blackwood", 1, 2, 1f);
                addItemToLootTable(dropsRef, "GreydwarfEye", 1, 2, 0.9f);
                addItemToLootTable(dropsRef, "EverFrostCrystal_bal", 1, 1, 0.25f);
                addItemToLootTable(dropsRef, "Frostwood", 1, 2, 0.2f);
                addItemToLootTable(dropsRef, "FreezeGland", 1, 3, 0.1f);
                addItemToLootTable(dropsRef, "Crystal", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "SaltCrystal_bal", 1, 1, 0.05f, false);
                addItemToLootTable(dropsRef, "Sapphire_bal", 1, 1, 0.01f, false);
                break;
            case "Greydwarf_Scorched_bal":
                addItemToLootTable(dropsRef, "Blackwood", 1, 3, 1f);
                addItemToLootTable(dropsRef, "Grausten", 1, 2, 0.75f);
                addItemToLootTable(dropsRef, "GreydwarfEye", 1, 1, 0.65f);
                addItemToLootTable(dropsRef, "CharcoalResin", 1, 1, 0.55f);
                addItemToLootTable(dropsRef, "MagmaStone_bal", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "AshtreeSeeds_bal", 1, 1, 0.05f);
                addItemToLootTable(dropsRef, "SurtSpark_bal", 1, 1, 0.01f, false);
                addItemToLootTable(dropsRef, "SurtlingCore", 1, 1, 0.01f);
                addItemToLootTable(dropsRef, "Ruby", 1, 1, 0.05f, false);
                break;
            case "Ghost_bal":
                addItemToLootTable(dropsRef, "BoneFragments", 1, 2, 0.8f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 3, 0.3f);
                addItemToLootTable(dropsRef, "RustedScrap_bal", 1, 1, 0.3f, false);
                addItemToLootTable(dropsRef, "CopperScrap", 1, 1, 0.15f, false);
                addItemToLootTable(dropsRef, "BronzeScrap", 1, 1, 0.1f, false);
                addItemToLootTable(dropsRef, "TinScrap_bal", 1, 1, 0.1f, false);
                addItemToLootTable(dropsRef, "RustyBrokenSword_bal", 1, 1, 0.05f, false);
                addItemToLootTable(dropsRef, "Ectoplasm", 1, 1, 0.2f, false);
                addItemToLootTable(dropsRef, "GemChunks_bal", 1, 1, 0.05f);
                addItemToLootTable(dropsRef, "CorruptedEitr_bal", 1, 1, 0.05f);
                break;
            case "SkeletonElite_bal":
                addItemToLootTable(dropsRef, "TrophySkeleton", 1, 1, 0.2f, false);
                addItemToLootTable(dropsRef, "BoneFragments", 1, 2, 0.9f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 3, 0.1f);
                addItemToLootTable(dropsRef, "CorruptedEitr_bal", 1, 1, 0.05f);
                addItemToLootTable(dropsRef, "RustyBrokenSword_bal", 1, 1, 0.05f, false);
                addItemToLootTable(dropsRef, "RustedScrap_bal", 1, 1, 0.25f, false);
                addItemToLootTable(dropsRef, "BronzeScrap", 1, 1, 0.05f, false);
                addItemToLootTable(dropsRef, "CopperScrap", 1, 1, 0.1f, false);
                addItemToLootTable(dropsRef, "IronScrap", 1, 1, 0.001f, false);
                addItemToLootTable(dropsRef, "GemChunks_bal", 1, 1, 0.1f);
                break;
            case "goblin_skeleton_bal":
                addItemToLootTable(dropsRef, "BoneFragments", 1, 2, 0.9f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 3, 0.1f);
                addItemToLootTable(dropsRef, "CorruptedEitr_bal", 1, 1, 0.05f);
                addItemToLootTable(dropsRef, "RustyBrokenSword_bal", 1, 1, 0.05f, false);
                addItemToLootTable(dropsRef, "CursedBone_bal", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "RustedScrap_bal", 1, 1, 0.25f, false);
                addItemToLootTable(dropsRef, "BronzeScrap", 1, 1, 0.05f, false);
                addItemToLootTable(dropsRef, "CopperScrap", 1, 1, 0.1f, false);
                addItemToLootTable(dropsRef, "IronScrap", 1, 1, 0.001f, false);
                addItemToLootTable(dropsRef, "GemChunks_bal", 1, 1, 0.1f);
                break;
            // Clears and then adds only Wood, so this creature's table ends up holding a single
            // entry, or none if Wood cannot be found.
            case "MossRoot_bal":
                dropsRef.m_drops.Clear();
                addItemToLootTable(dropsRef, "Wood", 1, 1, 1f);
                break;
            case "Greydwarf_Crusher_bal":
                addItemToLootTable(dropsRef, "GreydwarfEye", 1, 1, 1f);
                addItemToLootTable(dropsRef, "Wood", 1, 3, 1f);
                addItemToLootTable(dropsRef, "RoundLog", 1, 2, 0.65f);
                addItemToLootTable(dropsRef, "Resin", 1, 1, 0.65f);
                addItemToLootTable(dropsRef, "Stone", 1, 1, 0.65f);
                addItemToLootTable(dropsRef, "Flint", 1, 1, 0.65f);
                addItemToLootTable(dropsRef, "FineWood", 1, 1, 0.35f);
                addItemToLootTable(dropsRef, "AncientSeed", 1, 1, 0.25f);
                addItemToLootTable(dropsRef, "RustedScrap_bal", 1, 1, 0.02f, false);
                addItemToLootTable(dropsRef, "CopperScrap", 1, 1, 0.01f, false);
                addItemToLootTable(dropsRef, "GreydwarfCharm_bal", 1, 1, 0.01f, false);
                break;
            case "Greydwarf_Moss_bal":
                addItemToLootTable(dropsRef, "GreydwarfEye", 1, 1, 1f);
                addItemToLootTable(dropsRef, "Wood", 1, 3, 1f);
                addItemToLootTable(dropsRef, "RoundLog", 1, 2, 0.65f);
                addItemToLootTable(dropsRef, "Resin", 1, 1, 0.65f);
                addItemToLootTable(dropsRef, "Moss_bal", 1, 2, 0.8f);
                addItemToLootTable(dropsRef, "Thistle", 1, 1, 0.3f);
                addItemToLootTable(dropsRef, "Dandelion", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "Mint_bal", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "StrawSeeds_bal", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "AppleSeeds_bal", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "AncientSeed", 1, 1, 0.25f);
                break;
            case "GreylingBeeKeeper_bal":
                addItemToLootTable(dropsRef, "QueenBee", 1, 1, 0.2f, false);
                addItemToLootTable(dropsRef, "Honey", 1, 2, 0.65f);
                addItemToLootTable(dropsRef, "BeeWax_bal", 1, 1, 0.45f);
                addItemToLootTable(dropsRef, "GreydwarfEye", 1, 1, 0.3f);
                addItemToLootTable(dropsRef, "Wood", 1, 2, 0.8f);
                addItemToLootTable(dropsRef, "Resin", 1, 1, 0.6f);
                addItemToLootTable(dropsRef, "Straw_bal", 1, 3, 0.5f);
                addItemToLootTable(dropsRef, "StrawSeeds_bal", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "Dandelion", 1, 1, 0.1f);
                break;
            case "GreylingElite_bal":
                addItemToLootTable(dropsRef, "GreydwarfEye", 1, 1, 0.5f);
                addItemToLootTable(dropsRef, "Wood", 1, 2, 1f);
                addItemToLootTable(dropsRef, "RoundLog", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "FineWood", 1, 1, 0.01f);
                addItemToLootTable(dropsRef, "Resin", 1, 1, 0.8f);
                addItemToLootTable(dropsRef, "Stone", 1, 1, 0.9f);
                addItemToLootTable(dropsRef, "Flint", 1, 1, 0.65f);
                addItemToLootTable(dropsRef, "StrawSeeds_bal", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "Straw_bal", 2, 3, 0.9f);
                addItemToLootTable(dropsRef, "Dandelion", 1, 1, 0.05f);
                addItemToLootTable(dropsRef, "Moss_bal", 1, 1, 0.5f);
                break;
            case "Stag_bal":
                addItemToLootTable(dropsRef, "DeerHide", 1, 2, 0.9f);
                addItemToLootTable(dropsRef, "DeerMeat", 1, 2, 0.9f);
                addItemToLootTable(dropsRef, "BoneFragments", 1, 2, 0.5f);
                addItemToLootTable(dropsRef, "BasicSeed_bal", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 2, 0.1f);
                addItemToLootTable(dropsRef, "TrophyStag_bal", 1, 1, 0.2f, false);
                break;
            case "StagGhost_bal":
                addItemToLootTable(dropsRef, "Ectoplasm", 1, 1, 0.01f, false);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 2, 0.25f);
                addItemToLootTable(dropsRef, "BoneFragments", 1, 2, 0.35f);
                addItemToLootTable(dropsRef, "Resin", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "DeerHide", 1, 1, 0.05f);
                addItemToLootTable(dropsRef, "TrophyStagGhost_bal", 1, 1, 0.2f, false);
                break;
            case "Habrok_bal":
                addItemToLootTable(dropsRef, "LeatherScraps", 2, 4, 0.35f);
                addItemToLootTable(dropsRef, "MeatScrap_bal", 2, 4, 0.4f);
                addItemToLootTable(dropsRef, "BoneFragments", 2, 4, 0.5f);
                addItemToLootTable(dropsRef, "CorruptedEitr_bal", 1, 1, 0.02f);
                addItemToLootTable(dropsRef, "TrophyHabrok_bal", 1, 1, 0.5f, false);
                addItemToLootTable(dropsRef, "HabrokLiver_bal", 1, 1, 0.5f);
                addItemToLootTable(dropsRef, "RottenMeat", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "Entrails", 1, 1, 0.35f);
                break;
            case "HabrokBirb_bal":
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 3, 0.3f);
                addItemToLootTable(dropsRef, "MeatScrap_bal", 1, 3, 0.35f);
                addItemToLootTable(dropsRef, "BoneFragments", 1, 3, 0.4f);
                addItemToLootTable(dropsRef, "HabrokLiver_bal", 1, 1, 0.25f);
                addItemToLootTable(dropsRef, "CorruptedEitr_bal", 1, 1, 0.02f);
                addItemToLootTable(dropsRef, "TrophyHabrokBirb_bal", 1, 1, 0.5f, false);
                addItemToLootTable(dropsRef, "RottenMeat", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "Entrails", 1, 1, 0.25f);
                break;
            case "BattleHog_bal":
                addItemToLootTable(dropsRef, "BoarHide_bal", 1, 2, 1f);
                addItemToLootTable(dropsRef, "RawMeat", 2, 3, 0.75f);
                addItemToLootTable(dropsRef, "LeatherScraps", 3, 5, 0.5f);

                addItemToLootTable(dropsRef, "MeatScrap_bal", 1, 2, 0.5f);
                addItemToLootTable(dropsRef, "BoneFragments", 1, 2, 0.4f);
                addItemToLootTable(dropsRef, "Straw_bal", 1, 3, 0.6f);
                addItemToLootTable(dropsRef, "StrawSeeds_bal", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "Moss_bal", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "RottenMeat", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "TrophyBattleHog_bal", 1, 1, 0.5f, false);
                break;
            case "Hog_bal":
                addItemToLootTable(dropsRef, "LeatherScraps", 2, 4, 0.5f);
                addItemToLootTable(dropsRef, "RawMeat", 1, 2, 0.5f);
                addItemToLootTable(dropsRef, "TrophyBoar", 1, 1, 0.5f, false);
                addItemToLootTable(dropsRef, "BoarHide_bal", 1, 2, 0.5f);

                addItemToLootTable(dropsRef, "BoneFragments", 1, 2, 0.35f);
                addItemToLootTable(dropsRef, "MeatScrap_bal", 1, 1, 0.3f);
                addItemToLootTable(dropsRef, "Straw_bal", 1, 2, 0.25f);
                break;
            case "PolarBear_bal":
                addItemToLootTable(dropsRef, "RottenMeat", 1, 1, 0.25f);
                addItemToLootTable(dropsRef, "BoneFragments", 1, 2, 0.5f);
                addItemToLootTable(dropsRef, "MeatScrap_bal", 1, 2, 0.5f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 2, 0.5f);
                addItemToLootTable(dropsRef, "PolarBearPelt_bal", 1, 2, 0.75f);

                addItemToLootTable(dropsRef, "BjornMeat", 1, 1, 1f);
                addItemToLootTable(dropsRef, "BjornPaw", 1, 1, 1f);

                addItemToLootTable(dropsRef, "TrophyPolarBear_bal", 1, 1, 0.2f, false);
                break;
            case "LeechLarva_bal":
                addItemToLootTable(dropsRef, "MeatScrap_bal", 1, 1, 1f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 1, 0.5f);
                addItemToLootTable(dropsRef, "BoneFragments", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "SmallBloodSack_bal", 1, 1, 0.15f);
                break;
            case "Boar_piggy":
            case "GoatKid_bal":
            case "BjornCub_bal":
            case "Bunny_bal":
            case "DeerFawn_bal":
                addItemToLootTable(dropsRef, "MeatScrap_bal", 1, 1, 1f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 1, 0.5f);
                addItemToLootTable(dropsRef, "BoneFragments", 1, 1, 0.2f);
                break;
            case "VoltureNestling_bal":
            case "CrowNestling_bal":
                addItemToLootTable(dropsRef, "MeatScrap_bal", 1, 1, 1f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 1, 0.5f);
                addItemToLootTable(dropsRef, "BoneFragments", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "Feathers", 1, 1, 0.25f);
                break;
            case "NeckTadpole_bal":
                addItemToLootTable(dropsRef, "MeatScrap_bal", 1, 1, 1f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 1, 0.5f);
                addItemToLootTable(dropsRef, "BoneFragments", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "NeckSkin_bal", 1, 1, 0.25f, false);
                break;
            case "BullFrog_bal":
                addItemToLootTable(dropsRef, "BoneFragments", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "RottenMeat", 1, 1, 0.6f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 2, 0.5f);
                addItemToLootTable(dropsRef, "Guck", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "Ooze", 1, 1, 0.25f);
                addItemToLootTable(dropsRef, "Cattail_bal", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "WaterLilySeeds_bal", 1, 1, 0.1f);
                break;
            case "NeckBrute_bal":
                addItemToLootTable(dropsRef, "BoneFragments", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "NeckTail", 1, 1, 0.9f);
                addItemToLootTable(dropsRef, "NeckSkin_bal", 1, 2, 0.75f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 2, 0.5f);
                addItemToLootTable(dropsRef, "Clay_bal", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "Cattail_bal", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "TrophyNeckBrute_bal", 1, 1, 0.2f, false);
                break;
            // Besides drops, this case sets the defeat global key through addGlobalKey, which
            // expects a Humanoid component just as editMonsterHealth does.
            case "AshlandsGolem_bal":
                addItemToLootTable(dropsRef, "FlametalOreNew", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "ThoriumOre_bal", 1, 1, 0.02f);
                addItemToLootTable(dropsRef, "BlackMetalOre_bal", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "Grausten", 2, 4, 0.9f);
                addItemToLootTable(dropsRef, "Stone", 2, 4, 1f);
                addItemToLootTable(dropsRef, "Gabro_bal", 2, 4, 0.8f);
                addItemToLootTable(dropsRef, "LeadOre_bal", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "CopperOre", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "IronOre", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "Ruby", 1, 1, 0.05f);
                addItemToLootTable(dropsRef, "Amethyst_bal", 1, 1, 0.05f);
                addItemToLootTable(dropsRef, "Opal_bal", 1, 1, 0.05f);
                addItemToLootTable(dropsRef, "Onyx_bal", 1, 1, 0.05f);
                addItemToLootTable(dropsRef, "GemChunks_bal", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "TrophyAshlandsGolem_bal", 1, 1, 0.33f, false);
                addGlobalKey(monster, "killedStoneGolem");
                break;
            case "Goleming_bal":
                addItemToLootTable(dropsRef, "Stone", 1, 2, 0.8f);
                addItemToLootTable(dropsRef, "YggdrasilWood", 1, 2, 0.7f);
                addItemToLootTable(dropsRef, "Eitr", 1, 1, 0.5f);
                addItemToLootTable(dropsRef, "HardWood_bal", 1, 1, 0.35f);
                addItemToLootTable(dropsRef, "Crystal", 1, 1, 0.4f);
                addItemToLootTable(dropsRef, "Mycelium_bal", 1, 1, 0.3f);
                addItemToLootTable(dropsRef, "Sap", 1, 1, 0.25f);
                addItemToLootTable(dropsRef, "BlackMarble", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "GemChunks_bal", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "Sapphire_bal", 1, 1, 0.05f);
                addItemToLootTable(dropsRef, "TrophyGoleming_bal", 1, 1, 0.33f, false);
                break;
            case "CrabSea_bal":
                addItemToLootTable(dropsRef, "Chitin", 1, 2, 0.35f);
                addItemToLootTable(dropsRef, "CrabLegs_bal", 1, 1, 0.6f);
                addItemToLootTable(dropsRef, "MeatScrap_bal", 1, 1, 0.5f);
                addItemToLootTable(dropsRef, "RedKelp_bal", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "FreshSeaweed", 1, 1, 0.25f);
                addItemToLootTable(dropsRef, "SeaPearl_bal", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "BoneFragments", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 2, 0.2f);
                break;
            case "CrabForest_bal":
                addItemToLootTable(dropsRef, "Chitin", 1, 2, 0.13f);
                addItemToLootTable(dropsRef, "CrabLegs_bal", 1, 1, 0.6f);
                addItemToLootTable(dropsRef, "MeatScrap_bal", 1, 1, 0.25f);
                addItemToLootTable(dropsRef, "Moss_bal", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "BasicSeed_bal", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "Dandelion", 1, 1, 0.33f);
                addItemToLootTable(dropsRef, "Straw_bal", 1, 4, 0.33f);
                addItemToLootTable(dropsRef, "Thistle", 1, 1, 0.2f);
                break;
            case "CrabStone_bal":
                addItemToLootTable(dropsRef, "Chitin", 1, 2, 0.33f);
                addItemToLootTable(dropsRef, "CrabLegs_bal", 1, 1, 0.6f);
                addItemToLootTable(dropsRef, "Stone", 1, 2, 0.6f);
                addItemToLootTable(dropsRef, "Obsidian", 1, 3, 0.33f);
                addItemToLootTable(dropsRef, "Onyx_bal", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "GemChunks_bal", 1, 1, 0.05f);
                addItemToLootTable(dropsRef, "TrophyObsidianCrab_bal", 1, 1, 0.33f, false);
                break;
            case "Ashdrake_bal":
                addItemToLootTable(dropsRef, "DrakeMeat_bal", 1, 1, 0.33f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 2, 0.4f);
                addItemToLootTable(dropsRef, "DrakeSkin_bal", 1, 1, 0.25f);
                addItemToLootTable(dropsRef, "FireGland_bal", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "Coal", 1, 2, 0.25f);
                addItemToLootTable(dropsRef, "Obsidian", 1, 1, 0.1f);
                break;
            case "Stormdrake_bal":
                addItemToLootTable(dropsRef, "DrakeMeat_bal", 1, 1, 0.55f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 2, 0.7f);
                addItemToLootTable(dropsRef, "DrakeSkin_bal", 1, 1, 0.6f);
                // The minimum of 0 is raised to 1 by addItemToLootTable unless the limit service
                // allows a zero amount for ThunderGland_bal. If it is raised, the entry becomes
                // 1–1 at chance 0.5.
                addItemToLootTable(dropsRef, "ThunderGland_bal", 0, 1, 0.5f);
                addItemToLootTable(dropsRef, "BoneFragments", 1, 3, 0.8f);
                addItemToLootTable(dropsRef, "TrophyStormdrake_bal", 1, 1, 0.33f, false);
                break;
            case "GiantCrow_bal":
                addItemToLootTable(dropsRef, "BoneFragments", 1, 1, 0.75f);
                addItemToLootTable(dropsRef, "Feathers", 1, 3, 1f);
                // The same zero-minimum rule applies here: 0–1 Ruby at chance 0.01 becomes 1–1
                // unless the limit service allows zero for Ruby.
                addItemToLootTable(dropsRef, "Ruby", 0, 1, 0.01f);
                addItemToLootTable(dropsRef, "Coins", 1, 2, 0.1f);
                addItemToLootTable(dropsRef, "CrowEgg_bal", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "RawCrowMeat_bal", 1, 1, 1f);
                addItemToLootTable(dropsRef, "TrophyCrow_bal", 1, 1, 0.2f, false);
                break;
            case "Forsaken_bal":
                addItemToLootTable(dropsRef, "BoneFragments", 1, 3, 0.33f);
                addItemToLootTable(dropsRef, "LeatherScraps", 0, 2, 0.7f);
                addItemToLootTable(dropsRef, "CorruptedEitr_bal", 1, 3, 0.1f);
                addItemToLootTable(dropsRef, "SoulCore_bal", 0, 1, 0.2f);
                addItemToLootTable(dropsRef, "TrophyForsaken_bal", 1, 1, 0.33f, false);
                break;
            case "SerpentBlood_bal":
                addItemToLootTable(dropsRef, "SerpentMeat", 3, 6, 0.75f);
                addItemToLootTable(dropsRef, "SerpentScale", 4, 8, 0.55f);
                addItemToLootTable(dropsRef, "BoneFragments", 3, 8, 0.5f);
                addItemToLootTable(dropsRef, "LeatherScraps", 2, 5, 0.3f);
                addItemToLootTable(dropsRef, "Bloodbag", 1, 2, 0.5f);
                addItemToLootTable(dropsRef, "SmallBloodSack_bal", 1, 2, 0.4f);
                addItemToLootTable(dropsRef, "SeaPearl_bal", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "SerpentEgg_bal", 1, 1, 0.1f, false);
                addItemToLootTable(dropsRef, "CorruptedEitr_bal", 1, 1, 0.05f, false);
                break;
            case "DeepSeaSerpent_bal":
                addItemToLootTable(dropsRef, "SerpentMeat", 3, 6, 0.8f);
                addItemToLootTable(dropsRef, "SerpentScale", 4, 8, 0.65f);
                addItemToLootTable(dropsRef, "BoneFragments", 3, 8, 0.6f);
                addItemToLootTable(dropsRef, "LeatherScraps", 2, 5, 0.3f);
                addItemToLootTable(dropsRef, "SeaPearl_bal", 1, 2, 0.25f);
                addItemToLootTable(dropsRef, "FreshSeaweed", 1, 2, 0.4f);
                addItemToLootTable(dropsRef, "SaltCrystal_bal", 1, 1, 0.15f, false);
                addItemToLootTable(dropsRef, "GemChunks_bal", 1, 1, 0.08f, false);
                addItemToLootTable(dropsRef, "SerpentEgg_bal", 1, 1, 0.1f, false);
                break;
            case "Serpentling_bal":
                addItemToLootTable(dropsRef, "BoneFragments", 1, 3, 0.35f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 2, 0.4f);
                addItemToLootTable(dropsRef, "SerpentMeat", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "SerpentScale", 1, 2, 0.15f);
                addItemToLootTable(dropsRef, "FreshSeaweed", 1, 1, 0.1f);
                break;
            case "SerpentlingBlood_bal":
                addItemToLootTable(dropsRef, "BoneFragments", 1, 3, 0.4f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 2, 0.4f);
                addItemToLootTable(dropsRef, "SerpentMeat", 1, 1, 0.25f);
                addItemToLootTable(dropsRef, "SerpentScale", 1, 2, 0.2f);
                addItemToLootTable(dropsRef, "SmallBloodSack_bal", 1, 1, 0.25f);
                addItemToLootTable(dropsRef, "Bloodbag", 1, 1, 0.1f);
                break;
            case "Penguin_bal":
                addItemToLootTable(dropsRef, "Stone", 1, 1, 1f);
                addItemToLootTable(dropsRef, "Flint", 1, 1, 0.7f);
                addItemToLootTable(dropsRef, "Feathers", 1, 3, 0.5f);
                addItemToLootTable(dropsRef, "ChickenMeat", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "BoneFragments", 1, 3, 0.25f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 2, 0.2f);
                addItemToLootTable(dropsRef, "Onyx_bal", 1, 1, 0.005f, false);
                addItemToLootTable(dropsRef, "SeaPearl_bal", 1, 1, 0.02f, false);
                break;
            case "Elk_bal":
                addItemToLootTable(dropsRef, "BoneFragments", 1, 3, 0.7f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 2, 0.4f);
                addItemToLootTable(dropsRef, "DeerHide", 1, 2, 0.9f);
                addItemToLootTable(dropsRef, "DeerMeat", 1, 2, 0.9f);
                addItemToLootTable(dropsRef, "MeatScrap_bal", 1, 1, 0.5f);
                addItemToLootTable(dropsRef, "AppleSeeds_bal", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "BasicSeed_bal", 1, 1, 0.25f);
                addItemToLootTable(dropsRef, "Crystal", 1, 1, 0.05f, false);
                addItemToLootTable(dropsRef, "Sapphire_bal", 1, 1, 0.02f, false);
                break;
            case "Goat_bal":
                addItemToLootTable(dropsRef, "BoneFragments", 1, 3, 0.33f);
                addItemToLootTable(dropsRef, "LeatherScraps", 0, 2, 0.7f);
                addItemToLootTable(dropsRef, "Milk_bal", 1, 3, 0.5f);
                // Unlike the other trophy lines, this one passes true for the level multiplier
                // flag, which is the same value the default would give.
                addItemToLootTable(dropsRef, "TrophyGoat_bal", 1, 1, 0.33f, true);
                addItemToLootTable(dropsRef, "GoatMeat_bal", 1, 1, 0.55f);
                break;
            case "Moth_bal":
                addItemToLootTable(dropsRef, "Chitin", 1, 3, 0.4f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 2, 0.3f);
                addItemToLootTable(dropsRef, "RawSilk_bal", 1, 2, 0.35f);
                addItemToLootTable(dropsRef, "BugMeat", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "MushroomInkcap_bal", 1, 1, 0.1f);
                break;
            case "DarkBat_bal":
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 2, 0.5f);
                addItemToLootTable(dropsRef, "BoneFragments", 1, 2, 0.2f);
                addItemToLootTable(dropsRef, "BatWing_bal", 1, 2, 0.2f);
                addItemToLootTable(dropsRef, "SmallBloodSack_bal", 1, 1, 0.15f);
                break;
            case "Spectre_bal":
                addItemToLootTable(dropsRef, "Ectoplasm", 1, 2, 0.7f);
                addItemToLootTable(dropsRef, "Chain", 1, 3, 0.4f);
                addItemToLootTable(dropsRef, "IronScrap", 1, 2, 0.15f, false);
                addItemToLootTable(dropsRef, "RustedScrap_bal", 1, 1, 0.15f, false);
                addItemToLootTable(dropsRef, "CorruptedEitr_bal", 1, 2, 0.1f);
                addItemToLootTable(dropsRef, "GemChunks_bal", 1, 1, 0.08f);
                addItemToLootTable(dropsRef, "SilverNecklace", 1, 1, 0.03f, false);
                addItemToLootTable(dropsRef, "TrophySpectre_bal", 1, 1, 0.33f, false);
                break;
            case "CorpseCollector_bal":
                addItemToLootTable(dropsRef, "GemChunks_bal", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "Chain", 1, 1, 0.33f);
                addItemToLootTable(dropsRef, "Ectoplasm", 0, 2, 0.6f);
                addItemToLootTable(dropsRef, "CorruptedEitr_bal", 1, 3, 0.1f);
                addItemToLootTable(dropsRef, "BoneFragments", 3, 5, 1f);
                addItemToLootTable(dropsRef, "Entrails", 2, 3, 0.5f);
                addItemToLootTable(dropsRef, "RottenMeat", 1, 1, 0.9f);
                addItemToLootTable(dropsRef, "RustedScrap_bal", 1, 2, 0.1f, false);
                addItemToLootTable(dropsRef, "LeatherScraps", 2, 4, 0.7f);
                addItemToLootTable(dropsRef, "TrophyCorpseCollector_bal", 1, 1, 0.33f, false);
                break;
            case "Haugbui_bal":
                addItemToLootTable(dropsRef, "Ectoplasm", 1, 2, 0.7f);
                addItemToLootTable(dropsRef, "Chain", 1, 2, 0.55f);
                addItemToLootTable(dropsRef, "IronScrap", 1, 3, 0.1f, false);
                addItemToLootTable(dropsRef, "CorruptedEitr_bal", 1, 3, 0.1f);
                // Passing true here is the same as leaving out the argument, because true is the
                // parameter's default.
                addItemToLootTable(dropsRef, "Peningar_bal", 5, 15, 0.25f, true);
                addItemToLootTable(dropsRef, "Amber", 1, 2, 0.2f, false);
                addItemToLootTable(dropsRef, "AmberPearl", 1, 1, 0.1f, false);
                addItemToLootTable(dropsRef, "Ruby", 1, 1, 0.05f, false);
                addItemToLootTable(dropsRef, "Amethyst_bal", 1, 1, 0.05f, false);
                addItemToLootTable(dropsRef, "Emerald_bal", 1, 1, 0.05f, false);
                addItemToLootTable(dropsRef, "Opal_bal", 1, 1, 0.05f, false);
                addItemToLootTable(dropsRef, "Onyx_bal", 1, 1, 0.05f, false);
                addItemToLootTable(dropsRef, "Sapphire_bal", 1, 1, 0.05f, false);
                addItemToLootTable(dropsRef, "SilverNecklace", 1, 1, 0.05f, false);
                addItemToLootTable(dropsRef, "TrophyHaugbui_bal", 1, 1, 0.2f, false);
                break;
            case "BlobAcid_bal":
                addItemToLootTable(dropsRef, "Tar", 1, 1, 0.3f);
                addItemToLootTable(dropsRef, "Ooze", 1, 1, 1f);
                addItemToLootTable(dropsRef, "Guck", 1, 1, 0.7f);
                addItemToLootTable(dropsRef, "Coal", 1, 1, 0.6f);
                addItemToLootTable(dropsRef, "RustedScrap_bal", 1, 1, 0.1f);
                break;
            case "BlobLava_bal":
                addItemToLootTable(dropsRef, "Tar", 1, 1, 0.4f);
                addItemToLootTable(dropsRef, "MagmaStone_bal", 1, 1, 0.3f);
                addItemToLootTable(dropsRef, "Obsidian", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "Coal", 1, 1, 0.7f);
                addItemToLootTable(dropsRef, "SulfurStone", 1, 1, 0.3f);
                break;
            case "AshboneGiant_bal":
                addItemToLootTable(dropsRef, "BoneFragments", 5, 10, 0.4f);
                addItemToLootTable(dropsRef, "CharredBone", 2, 5, 0.6f);
                addItemToLootTable(dropsRef, "Tar", 1, 3, 0.4f);
                addItemToLootTable(dropsRef, "MagmaStone_bal", 1, 3, 0.3f);
                addItemToLootTable(dropsRef, "Obsidian", 1, 3, 0.1f);
                addItemToLootTable(dropsRef, "Coal", 1, 3, 0.7f);
                addItemToLootTable(dropsRef, "Sulfur", 1, 2, 0.3f);
                addItemToLootTable(dropsRef, "TrophyAshbone_bal", 1, 1, 0.3f, false);
                break;
            case "Ell_bal":
                addItemToLootTable(dropsRef, "ThunderGland_bal", 1, 1, 0.7f);
                addItemToLootTable(dropsRef, "SmallBloodSack_bal", 1, 1, 0.5f);
                addItemToLootTable(dropsRef, "Bloodbag", 1, 1, 0.25f);
                addItemToLootTable(dropsRef, "LeatherScraps", 1, 3, 0.6f);
                addItemToLootTable(dropsRef, "MeatScrap_bal", 1, 1, 0.6f);
                addItemToLootTable(dropsRef, "BoneFragments", 1, 3, 0.35f);
                addItemToLootTable(dropsRef, "Ooze", 1, 1, 0.35f);
                addItemToLootTable(dropsRef, "FishRaw", 1, 2, 0.25f);
                addItemToLootTable(dropsRef, "Entrails", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "RustedScrap_bal", 1, 1, 0.05f, false);
                addGlobalKey(monster, "killedMjolfisk");
                break;
            case "MossGolem_bal":
                addItemToLootTable(dropsRef, "Stone", 1, 2, 0.7f);
                addItemToLootTable(dropsRef, "Clay_bal", 1, 2, 0.5f);
                addItemToLootTable(dropsRef, "Moss_bal", 1, 2, 0.6f);
                addItemToLootTable(dropsRef, "Wood", 1, 2, 0.4f);
                addItemToLootTable(dropsRef, "RoundLog", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "Flint", 1, 1, 0.25f);
                addItemToLootTable(dropsRef, "CopperOre", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "TinOre", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "Dandelion", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "Root", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "Emerald_bal", 1, 1, 0.03f, false);
                addGlobalKey(monster, "killedMossGolem");
                break;
            case "Bloodling_bal":
                addItemToLootTable(dropsRef, "Bloodbag", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "Ooze", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "GiantBloodSack", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "SmallBloodSack_bal", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "CorruptedEitr_bal", 2, 4, 0.02f);
                break;
            case "Yotun_bal":

                addItemToLootTable(dropsRef, "YmirRemains", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "RawDragonRibs_bal", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "JotunInsygnia_bal", 1, 1, 0.03f, false);
                addGlobalKey(monster, "killedYotun");
                break;
            case "YotunWarrior_bal":
                addItemToLootTable(dropsRef, "YmirRemains", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "RawDragonRibs_bal", 1, 1, 0.15f);
                addItemToLootTable(dropsRef, "JotunInsygnia_bal", 1, 1, 0.05f, false);
                addGlobalKey(monster, "killedYotun");
                break;
            case "Kelpie_bal":
                addItemToLootTable(dropsRef, "FreshSeaweed", 1, 2, 0.4f);
                addItemToLootTable(dropsRef, "Ectoplasm", 1, 1, 0.25f);
                addItemToLootTable(dropsRef, "RedKelp_bal", 1, 1, 0.25f);
                addItemToLootTable(dropsRef, "WaterLilySeeds_bal", 1, 1, 0.2f);
                addItemToLootTable(dropsRef, "DeerMeat", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "FreezeGland", 1, 1, 0.1f);
                addItemToLootTable(dropsRef, "SeaPearl_bal", 1, 1, 0.05f, false);
                addItemToLootTable(dropsRef, "TrophyKelpie_bal", 1, 1, 0.15f, false);
                addGlobalKey(monster, "killedKelpie");
                break;
        }
    }

    /// <summary>
    /// Appends an item to the Humanoid's default item array by building a new array that holds the
    /// old items plus the new one. Nothing changes if the prefab has no Humanoid or the item cannot
    /// be found. Adding the same item twice produces two entries.
    /// </summary>
    private void addAttack(GameObject gameObject, string name)
    {
        Humanoid humanoid = gameObject.GetComponent<Humanoid>();
        if (humanoid == null) return;

        GameObject attack = FindItem(name);
        if (attack == null) return;

        List<GameObject> defaultItems = new List<GameObject>();
        // A null array is treated as empty, so the result then holds just the new item.
        if (humanoid.m_defaultItems != null) defaultItems.AddRange(humanoid.m_defaultItems);
        defaultItems.Add(attack);
        humanoid.m_defaultItems = defaultItems.ToArray();
    }

    /// <summary>
    /// Sets health directly on the Humanoid component; the prefab must have one.
    /// </summary>
    private void editMonsterHealth(GameObject gameObject, int health)
    {
        Humanoid humanoid = gameObject.GetComponent<Humanoid>();
        humanoid.m_health = health;
    }

    /// <summary>
    /// Overwrites amounts, chance and the level multiplier flag on every entry whose prefab name
    /// equals itemName, not just the first one. It adds nothing when there is no match and leaves
    /// m_onePerPlayer alone.
    /// </summary>
    private void editDrop(CharacterDrop drops, string itemName, int amountMin, int amountMax, float chance, bool multiplier = true)
    {
        foreach (CharacterDrop.Drop drop in drops.m_drops)
        {
            if (drop.m_prefab.name == itemName)
            {
                drop.m_amountMin = amountMin;
                drop.m_amountMax = amountMax;
                drop.m_chance = chance;
                drop.m_levelMultiplier = multiplier;
            }
        }
    }

    /// <summary>
    /// Updates the first entry for an item, or appends a new one if none exists, so the call can be
    /// repeated without creating duplicates. When optionalWhenMissing is true the item is looked up
    /// without the cache or the missing-item warning. A failed lookup returns before any entry is
    /// touched, so an existing entry for that name stays as it was.
    /// </summary>
    private void addItemToLootTable(CharacterDrop drops, string itemName, int amountMin, int amountMax, float chance,
        bool multiplier = true, bool perPlayer = false, bool optionalWhenMissing = false)
    {
        if (drops == null || drops.m_drops == null || string.IsNullOrEmpty(itemName)) return;
        GameObject itemToAdd = optionalWhenMissing ? FindPrefabByName(itemName) : FindItem(itemName);
        if (itemToAdd == null) return;
        // A positive chance with a minimum below 1 is raised to 1 unless LootDropLimitService
        // allows a zero amount for this item. For example, LeatherScraps at 0–2 with chance 0.7
        // becomes 1–2. With a chance of 0 the minimum is kept as given.
        if (chance > 0f && amountMin < 1 && !LootDropLimitService.AllowsIntentionalZeroAmount(itemName)) amountMin = 1;
        // Runs after the minimum is adjusted, so the range never ends up inverted. For example,
        // 3–1 becomes 3–3.
        if (amountMax < amountMin) amountMax = amountMin;

        for (int i = 0; i < drops.m_drops.Count; i++)
        {
            CharacterDrop.Drop existing = drops.m_drops[i];
            // Matching is ordinal on the stored prefab's name, and null entries or prefabs are
            // skipped. Only the first match is updated, because the method returns right after.
            // That entry keeps its own prefab and its m_dontScale value.
            if (existing != null && existing.m_prefab != null && string.Equals(existing.m_prefab.name, itemName, StringComparison.Ordinal))
            {
                existing.m_amountMin = amountMin;
                existing.m_amountMax = amountMax;
                existing.m_chance = chance;
                existing.m_levelMultiplier = multiplier;
                existing.m_onePerPlayer = perPlayer;
                return;
            }
        }

        // Any field not set here keeps the Drop type's own initial value.
        CharacterDrop.Drop newDrop = new CharacterDrop.Drop
        {
            m_amountMin = amountMin,
            m_amountMax = amountMax,
            m_chance = chance,
            m_levelMultiplier = multiplier,
            m_prefab = itemToAdd,
            m_onePerPlayer = perPlayer
        };
        drops.m_drops.Add(newDrop);
    }

    /// <summary>
    /// Sets the global key that the Humanoid records when it is defeated. The prefab must have a
    /// Humanoid, and a later call replaces the earlier key.
    /// </summary>
    private void addGlobalKey(GameObject monster, string key)
    {
        Humanoid humanoid = monster.GetComponent<Humanoid>();
        humanoid.m_defeatSetGlobalKey = key;
    }
    
    /// <summary>
    /// Resolves an item prefab by exact name through the cache and then the shared name lookup. A
    /// miss logs at most one warning per name until the next SetupMonsterList, and then returns
    /// null, leaving callers to skip the operation.
    /// </summary>
    private GameObject FindItem(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        // A cached hit is returned without the null test that FindPrefabByName applies, so an
        // entry stays cached until the next setup clears it.
        if (itemCache.TryGetValue(name, out GameObject cached)) return cached;

        GameObject exact = FindPrefabByName(name);
        if (exact != null)
        {
            itemCache[name] = exact;
            return exact;
        }

        // HashSet.Add returns false for a name already present, which is what limits the warning
        // to the first miss.
        if (missingItemWarnings.Add(name))
            Launch.LogWarning("Required loot/attack prefab was not found; operation skipped without fallback: " + name);
        return null;
    }

    private static readonly string[] thiefNames = new string[]
    {
        "Greyling", "Greydwarf", "Greydwarf_Elite", "Draugr", "Draugr_Elite", "Draugr_Ranged", "Skeleton", "Skeleton_NoArcher", "Skeleton_Poison",
        "Forsaken", "GoblinBrute", "GoblinArcher", "Goblin", "GoblinShaman"
    };

    /// <summary>
    /// Names that try a fixed renderer path before falling back to the generic level-effect
    /// component. Membership only matters when the prefab has no LevelEffects yet and the name is
    /// not also in the exclusion set.
    /// </summary>
    private static readonly HashSet<string> specialVisualNames = new HashSet<string>(StringComparer.Ordinal)
    {
        "Lox", "Wraith", "TentaRoot", "TheHive",
        "Hatchling", "GoblinKing", "Eikthyr", "Bonemass", "Varsvin", "Varsvin_Brute", "Varsvin_Hunter",
        "SeekerQueen"
    };

    /// <summary>
    /// Names that never receive level visuals from SetupLevelVisual.
    /// IsLevelVisualExplicitlyExcluded exposes the same set to other code, with ordinal matching.
    /// </summary>
    private static readonly HashSet<string> excludeVisualNames = new HashSet<string>(StringComparer.Ordinal)
    {
        "TheHive", "Haugbui", "Greydwarf_Mystic"
    };
}
