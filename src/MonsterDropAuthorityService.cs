/*
 * Snapshots the CharacterDrop table of every character prefab, then audits the final tables to
 * check that native rows survive at their original positions, that added rows are appended, and
 * that no item gains more than one extra row. SanitizeOwnedInvalidRows strips null rows from
 * prefabs named in MonsterList.monsters before capture. CaptureNativeTables then fills Native, and
 * ValidateFinalTables compares the live prefab list against it using the captured row objects and
 * per-item counts. A fixed set of prefab names is exempt from the position checks and gets a
 * stricter duplicate limit. The audit only logs and never edits tables; Reset clears the baseline.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolriTia
{
    internal static class MonsterDropAuthorityService
    {
        /// <summary>
        /// Row keeps the Drop instance itself rather than a copy of its fields, so the audit can
        /// find that same entry in the final list with IndexOf.
        /// </summary>
        private sealed class NativeDropRowSnapshot
        {
            public CharacterDrop.Drop Row;
            public string ItemPrefab;
            /// <summary>
            /// Index is the raw position in the native list, counted before any null rows are
            /// skipped, so the indices of stored rows can have gaps.
            /// </summary>
            public int Index;
        }

        /// <summary>
        /// RowCount includes null rows. ItemCounts tallies normalized item names, so two rows
        /// dropping the same item give a count of 2.
        /// </summary>
        private sealed class NativeDropSnapshot
        {
            public string Monster;
            public int RowCount;
            public readonly Dictionary<string, int> ItemCounts =
                new Dictionary<string, int>(StringComparer.Ordinal);
            public readonly List<NativeDropRowSnapshot> Rows =
                new List<NativeDropRowSnapshot>();
        }

        private static readonly Dictionary<string, NativeDropSnapshot> Native =
            new Dictionary<string, NativeDropSnapshot>(StringComparer.Ordinal);

        /// <summary>
        /// Prefabs whose whole drop table is replaced; the audit skips position and growth checks
        /// for them and allows only one row per item.
        /// </summary>
        private static readonly HashSet<string> IntentionalFullTableRebuilds =
            new HashSet<string>(StringComparer.Ordinal)
            {
                "Greydwarf_Guardian_bal",
                "HatchlingUndead_bal",
                "MossRoot_bal",
                "SeekerDrone_bal"
            };

        internal static bool IsIntentionalFullTableRebuild(string prefabId)
        {
            return !string.IsNullOrEmpty(prefabId) &&
                   IntentionalFullTableRebuilds.Contains(prefabId);
        }

        /// <summary>
        /// Removes rows that are null or have no item prefab, but only from prefabs whose name is
        /// in MonsterList.monsters, and returns how many were removed (0 for a null list).
        /// </summary>
        public static int SanitizeOwnedInvalidRows(IList<GameObject> prefabs)
        {
            if (prefabs == null)
                return 0;

            HashSet<string> owned = new HashSet<string>(
                MonsterList.monsters,
                StringComparer.Ordinal);

            int removed = 0;
            for (int prefabIndex = 0; prefabIndex < prefabs.Count; prefabIndex++)
            {
                GameObject prefab = prefabs[prefabIndex];
                if (prefab == null || string.IsNullOrEmpty(prefab.name) ||
                    !owned.Contains(prefab.name))
                    continue;

                CharacterDrop drops = prefab.GetComponent<CharacterDrop>();
                if (drops == null || drops.m_drops == null)
                    continue;

                // Walks backwards so RemoveAt never shifts a row not yet visited. The logged index
                // is therefore the row's original position; with null rows at 1 and 2 of 4, row 2
                // is removed and then row 1.
                for (int row = drops.m_drops.Count - 1; row >= 0; row--)
                {
                    CharacterDrop.Drop drop = drops.m_drops[row];
                    if (drop != null && drop.m_prefab != null)
                        continue;

                    drops.m_drops.RemoveAt(row);
                    removed++;
                    Launch.LogWarning("Removed invalid MM-owned CharacterDrop row before baseline capture: monster='" + prefab.name + "', row=" + row + ", reason=" + (drop == null ? "null row" : "null item prefab") + ".");
                }
            }

            if (removed > 0)
                Launch.LogDiagnostic("MonsterDropAuthority sanitized " + removed + " invalid MM-owned CharacterDrop row(s) before baseline capture.");

            return removed;
        }

        public static void CaptureNativeTables(IList<GameObject> prefabs)
        {
            // Cleared before the null check, so a null list leaves an empty baseline and the final
            // audit inspects nothing.
            Native.Clear();
            if (prefabs == null)
                return;

            HashSet<string> seenCharacters = new HashSet<string>(StringComparer.Ordinal);

            for (int prefabIndex = 0; prefabIndex < prefabs.Count; prefabIndex++)
            {
                GameObject prefab = prefabs[prefabIndex];
                if (prefab == null || string.IsNullOrEmpty(prefab.name))
                    continue;

                // The name is marked as seen before the Character check, so a later prefab with
                // the same name is skipped even if the first one had no Character.
                if (!seenCharacters.Add(prefab.name))
                    continue;

                Character character = prefab.GetComponent<Character>();
                // The player prefab is left out of the baseline and therefore out of the audit.
                if (character == null || string.Equals(prefab.name, "Player", StringComparison.Ordinal))
                    continue;

                // A snapshot is stored even without a CharacterDrop, with RowCount 0, so a table
                // that gains rows later is still audited.
                CharacterDrop drops = prefab.GetComponent<CharacterDrop>();
                NativeDropSnapshot snapshot = new NativeDropSnapshot();
                snapshot.Monster = prefab.name;

                if (drops != null && drops.m_drops != null)
                {
                    snapshot.RowCount = drops.m_drops.Count;
                    for (int row = 0; row < drops.m_drops.Count; row++)
                    {
                        CharacterDrop.Drop drop = drops.m_drops[row];
                        if (drop == null)
                            continue;

                        // Rows without an item are kept with a null ItemPrefab: they are still
                        // checked for position but are not counted in ItemCounts.
                        string itemPrefab = drop.m_prefab != null && !string.IsNullOrEmpty(drop.m_prefab.name)
                            ? SpawnEntry.NormalizePrefabName(drop.m_prefab.name)
                            : null;

                        if (!string.IsNullOrEmpty(itemPrefab))
                        {
                            int existing;
                            // TryGetValue leaves existing at 0 for a new item, so the first row
                            // stores 1.
                            snapshot.ItemCounts.TryGetValue(itemPrefab, out existing);
                            snapshot.ItemCounts[itemPrefab] = existing + 1;
                        }

                        snapshot.Rows.Add(
                            new NativeDropRowSnapshot()
                            {
                                Row = drop,
                                ItemPrefab = itemPrefab,
                                Index = row
                            });
                    }
                }

                Native[prefab.name] = snapshot;
            }

            Launch.LogDiagnostic("MonsterDropAuthority captured native CharacterDrop baseline for " + Native.Count + " character prefabs.");
        }

        public static void ValidateFinalTables(IList<GameObject> prefabs)
        {
            if (prefabs == null)
                return;

            Dictionary<string, GameObject> liveByName =
                new Dictionary<string, GameObject>(StringComparer.Ordinal);

            // First prefab with a given name wins, matching how CaptureNativeTables picked its
            // baseline prefab.
            for (int i = 0; i < prefabs.Count; i++)
            {
                GameObject prefab = prefabs[i];
                if (prefab != null && !string.IsNullOrEmpty(prefab.name) && !liveByName.ContainsKey(prefab.name))
                    liveByName.Add(prefab.name, prefab);
            }

            int lost = 0;
            int moved = 0;
            int missingRows = 0;
            int appendedRows = 0;
            int duplicatedItemRows = 0;
            int intentionallyRebuilt = 0;
            int inspected = 0;
            int totalRows = 0;

            foreach (var nativeEntry in Native)
            {
                GameObject prefab;
                if (!liveByName.TryGetValue(nativeEntry.Key, out prefab) || prefab == null)
                    continue;

                bool intentionalRebuild = IsIntentionalFullTableRebuild(nativeEntry.Key);
                if (intentionalRebuild)
                    intentionallyRebuilt++;

                CharacterDrop drops = prefab.GetComponent<CharacterDrop>();
                // When the table is gone, all native rows count as lost with a single warning, and
                // the per-row checks are skipped.
                if (drops == null || drops.m_drops == null)
                {
                    if (nativeEntry.Value.RowCount > 0)
                    {
                        lost += nativeEntry.Value.RowCount;
                        Launch.LogWarning("MonsterDropAuthority: complete native drop table disappeared: monster='" + nativeEntry.Key + "'.");
                    }
                    continue;
                }

                inspected++;
                totalRows += drops.m_drops.Count;
                // Counts only growth; a table that shrank adds nothing here. For example, native 3
                // rows and final 5 rows adds 2.
                if (!intentionalRebuild && drops.m_drops.Count > nativeEntry.Value.RowCount)
                    appendedRows += drops.m_drops.Count - nativeEntry.Value.RowCount;

                Dictionary<string, int> finalItemCounts =
                    new Dictionary<string, int>(StringComparer.Ordinal);

                for (int row = 0; row < drops.m_drops.Count; row++)
                {
                    CharacterDrop.Drop drop = drops.m_drops[row];
                    if (drop == null || drop.m_prefab == null || string.IsNullOrEmpty(drop.m_prefab.name))
                        continue;

                    string itemPrefab = SpawnEntry.NormalizePrefabName(drop.m_prefab.name);
                    int existing;
                    finalItemCounts.TryGetValue(itemPrefab, out existing);
                    finalItemCounts[itemPrefab] = existing + 1;
                }

                // Rebuilt tables skip the row-survival and position checks, since their native
                // rows are expected to be gone.
                if (!intentionalRebuild)
                {
                    for (int nativeIndex = 0; nativeIndex < nativeEntry.Value.Rows.Count; nativeIndex++)
                    {
                        NativeDropRowSnapshot nativeRow = nativeEntry.Value.Rows[nativeIndex];
                        if (nativeRow == null || nativeRow.Row == null)
                            continue;

                        int finalIndex = drops.m_drops.IndexOf(nativeRow.Row);
                        // A native row no longer found adds to both lost and missingRows; the
                        // summary reports these as native-rows-lost and
                        // native-row-objects-replaced.
                        if (finalIndex < 0)
                        {
                            lost++;
                            missingRows++;
                            Launch.LogWarning("MonsterDropAuthority: native CharacterDrop row object disappeared/replaced: monster='" + nativeEntry.Key + "', nativeEntry='" + (nativeRow.ItemPrefab ?? "<null>") + "', originalIndex=" + nativeRow.Index + ".");
                        }
                        else if (finalIndex != nativeRow.Index)
                        {
                            // Any shift counts as a move, so inserting one row ahead of native row
                            // 2 moves it to 3 and breaks the append-only rule.
                            moved++;
                            Launch.LogWarning("MonsterDropAuthority: native CharacterDrop row moved: monster='" + nativeEntry.Key + "', nativeEntry='" + (nativeRow.ItemPrefab ?? "<null>") + "', originalIndex=" + nativeRow.Index + ", finalIndex=" + finalIndex + ". New MM/BAO rows must be append-only.");
                        }
                    }
                }

                foreach (var finalItem in finalItemCounts)
                {
                    int nativeCount;
                    nativeEntry.Value.ItemCounts.TryGetValue(finalItem.Key, out nativeCount);
                    // A full table rebuild is only acceptable for assets whose
                    // vanilla table is intentionally unusable. Preserve the normal
                    // duplicate-row diagnostic for the rest of MM-owned monsters.
                    int allowedCount = intentionalRebuild ? 1 : nativeCount + 1;
                    // Example: an item with 2 native rows allows 3 in a normal table, so 4 final
                    // rows add 1 duplicate. An item absent natively allows 1, and a rebuilt table
                    // allows 1 whatever its native count.
                    if (finalItem.Value > allowedCount)
                    {
                        duplicatedItemRows += finalItem.Value - allowedCount;
                        Launch.LogWarning("MonsterDropAuthority: repeated newly-added nativeEntry row: monster='" + nativeEntry.Key + "', nativeEntry='" + finalItem.Key + "', count=" + finalItem.Value + ".");
                    }
                }
            }

            Launch.LogDiagnostic("MonsterDropAuthority final audit: tables=" + inspected + ", rows=" + totalRows + ", appended-rows=" + appendedRows + ", native-rows-lost=" + lost + ", native-row-objects-replaced=" + missingRows + ", native-row-index-moves=" + moved + ", intentional-full-rebuilds=" + intentionallyRebuilt + ", duplicate-new-rows=" + duplicatedItemRows + ".");
        }

        /// <summary>
        /// Clears only the drop baseline; the set of intentional rebuilds is fixed.
        /// </summary>
        public static void Reset()
        {
            Native.Clear();
        }
    }
}
