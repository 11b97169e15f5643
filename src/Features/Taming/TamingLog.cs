/*
 * Logs a warning only the first time each area-and-key pair is seen, until Reset empties the set.
 */
using System.Collections.Generic;

namespace SolriTia.Features.Taming
{
    internal static class TamingLog
    {
        private static readonly HashSet<string> Seen = new HashSet<string>();

        internal static void Reset() { Seen.Clear(); }

        internal static void DebugOnce(string key, string area, string message)
        {
            string id = (area ?? string.Empty) + ":" + (key ?? string.Empty);
            if (Seen.Add(id)) Launch.LogWarning("[" + area + "] " + message);
        }
    }
}
