using System.Reflection;
using HarmonyLib;

namespace SolriTia
{
    /// <summary>
    /// Small reflection boundary for fields that moved between Valheim DTO schemas.
    /// Native rows are never cloned or reinitialized when these fields change shape.
    /// </summary>
    internal static class SpawnSystemCompatibility
    {
        /// <summary>
        /// Resolved once, when the class is first used. It is null on game builds whose SpawnData
        /// has no such field.
        /// </summary>
        private static readonly FieldInfo RequiredPersistentEventField =
            AccessTools.Field(typeof(SpawnSystem.SpawnData), "m_requiredPersistentEvent");

        public static bool SupportsPersistentEvents { get { return RequiredPersistentEventField != null; } }

        /// <summary>
        /// Returns null when the field is missing or the read throws. Callers treat null and empty
        /// the same, as meaning no gate.
        /// </summary>
        public static string GetRequiredPersistentEvent(SpawnSystem.SpawnData spawn)
        {
            if (spawn == null || RequiredPersistentEventField == null) return null;
            try { object v = RequiredPersistentEventField.GetValue(spawn); return v as string; }
            catch { return null; }
        }

        /// <summary>
        /// Does nothing when the field is missing. A failed write only logs a warning.
        /// </summary>
        public static void SetRequiredPersistentEvent(SpawnSystem.SpawnData spawn, string value)
        {
            if (spawn == null || RequiredPersistentEventField == null) return;
            try { RequiredPersistentEventField.SetValue(spawn, value); }
            catch (System.Exception e) { SpawnEntry.LogWarning("Could not set SpawnData.m_requiredPersistentEvent: " + e.Message); }
        }
    }
}
