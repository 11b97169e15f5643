/*
 * Records the owning list, index, object and persistent-event gate of every non-null spawn row. It
 * later checks that each recorded object still sits at the same index of the same list and still
 * has its gate. Capture must run before Validate on the same instance. Validate returns true only
 * when no row moved, went missing or lost its gate, and it logs a summary either way. Rows added
 * after Capture are not checked.
 */
using System.Collections.Generic;

namespace SolriTia
{
    /// <summary>
    /// Proves native/event rows were not moved, removed, or had their persistent-event gate erased.
    /// </summary>
    internal sealed class SpawnTopologyAudit
    {
        private sealed class Slot
        {
            /// <summary>
            /// Holds the list object itself, so Validate checks the index within that exact list
            /// even if the outer collection is reordered.
            /// </summary>
            public SpawnSystemList Owner;
            public int ListIndex;
            public int SpawnIndex;
            public SpawnSystem.SpawnData Spawn;
            public string Name;
            public string Prefab;
            public string PersistentEvent;
        }

        /// <summary>
        /// Instance state: each audit object keeps its own baseline, unlike the static maps in the
        /// other services.
        /// </summary>
        private readonly List<Slot> _nativeSlots = new List<Slot>();

        public void Capture(IList<SpawnSystemList> lists)
        {
            // Clearing first makes each Capture replace the earlier baseline.
            _nativeSlots.Clear();
            if (lists == null) return;

            for (int li = 0; li < lists.Count; li++)
            {
                SpawnSystemList list = lists[li];
                if (list == null || list.m_spawners == null) continue;
                for (int si = 0; si < list.m_spawners.Count; si++)
                {
                    SpawnSystem.SpawnData spawn = list.m_spawners[si];
                    if (spawn == null) continue;
                    // Stores the raw prefab name, not a normalized one.
                    _nativeSlots.Add(new Slot
                    {
                        Owner = list,
                        ListIndex = li,
                        SpawnIndex = si,
                        Spawn = spawn,
                        Name = spawn.m_name,
                        Prefab = spawn.m_prefab != null ? spawn.m_prefab.name : null,
                        PersistentEvent = SpawnSystemCompatibility.GetRequiredPersistentEvent(spawn)
                    });
                }
            }
        }

        public bool Validate(IList<SpawnSystemList> lists)
        {
            // A null argument fails validation. Otherwise it is only null-checked, because each
            // slot carries its own owner list.
            if (lists == null) return false;
            int moved = 0, missing = 0, gateLost = 0;

            for (int i = 0; i < _nativeSlots.Count; i++)
            {
                Slot slot = _nativeSlots[i];
                // Counted as missing and skipped, so such a slot is never checked for moves or
                // gate loss.
                if (slot.Owner == null || slot.Spawn == null || slot.Owner.m_spawners == null) { missing++; continue; }
                // Counted as moved if the index is now past the end or another object sits there.
                // For example, inserting a row before index 3 shifts the captured row to 4, and it
                // counts as moved. The gate check below still runs for a moved row.
                if (slot.SpawnIndex < 0 || slot.SpawnIndex >= slot.Owner.m_spawners.Count || !object.ReferenceEquals(slot.Owner.m_spawners[slot.SpawnIndex], slot.Spawn)) moved++;

                string current = SpawnSystemCompatibility.GetRequiredPersistentEvent(slot.Spawn);
                if (!string.IsNullOrEmpty(slot.PersistentEvent) && string.IsNullOrEmpty(current))
                {
                    gateLost++;
                    SpawnEntry.LogWarning("Native persistent-event gate was lost for spawn '" + (slot.Name ?? "<unnamed>") + "' prefab='" + (slot.Prefab ?? "<null>") + "' event='" + slot.PersistentEvent + "'.");
                }
            }

            // With zero captured rows and a non-null argument, the audit passes.
            if (moved == 0 && missing == 0 && gateLost == 0)
            {
                Launch.LogDiagnostic("Spawn topology audit passed: " + _nativeSlots.Count.ToString() + " native rows kept their original list/index and persistent-event gates.");
                return true;
            }

            Launch.LogWarning("Spawn topology audit failed: native=" + _nativeSlots.Count.ToString() + ", moved=" + moved.ToString() + ", missing=" + missing.ToString() + ", persistent-event-gates-lost=" + gateLost.ToString() + ".");
            return false;
        }
    }
}
