/*
 * Scans the loaded scene for MinorMutationRuntime components and reports them two ways: a
 * tab-separated file with one row per runtime on a Character, and a one-line count per mutation
 * type. Both methods rescan on every call and keep no state, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using SolriTia.Config;
using UnityEngine;

namespace SolriTia.Diagnostics
{
    internal static class MinorMutationDiagnosticsService
    {
        /// <summary>
        /// Overwrites MM_Mutations.tsv with a header and one row per qualifying runtime, with
        /// reason repeated on each row. With no runtimes the file holds only the header. File
        /// errors are not caught here and reach the caller.
        /// </summary>
        internal static void WriteReport(string reason)
        {
            var lines = new List<string>();
            lines.Add("Prefab\tLevel\tStars\tMutation\tResistance\tRollChancePercent\tBoss\tTamed\tNetworkOwner\tHealth\tMaxHealth\tLocalEffectsApplied\tOwnerHealthApplied\tVisualScaleApplied\tResistanceApplied\tReason");

            // FindObjectsSortMode.None skips sorting, so row order can differ between reports.
            MinorMutationRuntime[] runtimes = UnityEngine.Object.FindObjectsByType<MinorMutationRuntime>(FindObjectsSortMode.None);
            if (runtimes != null)
            {
                for (int i = 0; i < runtimes.Length; i++)
                {
                    MinorMutationRuntime runtime = runtimes[i];
                    if (runtime == null) continue;

                    Character character = runtime.GetComponent<Character>();
                    ZNetView view = runtime.GetComponent<ZNetView>();
                    // Runtimes without a Character are left out of the file, though
                    // DescribeActiveSummary still counts them.
                    if (character == null) continue;

                    // Levels below 1 are clamped to 1 before being written and passed to
                    // GetStarCount.
                    int level = Mathf.Max(1, character.GetLevel());
                    // RollChance is written as a percentage with invariant culture and up to three
                    // decimals, so 0.125 becomes 12.5. The owner column is True only for a valid
                    // ZNetView that this peer owns.
                    lines.Add(
                        Safe(runtime.PrefabId) + "\t" +
                        level + "\t" +
                        MinorMutationService.GetStarCount(level) + "\t" +
                        runtime.Mutation + "\t" +
                        runtime.Resistance + "\t" +
                        (runtime.RollChance * 100f).ToString("0.###", CultureInfo.InvariantCulture) + "\t" +
                        character.m_boss + "\t" +
                        character.IsTamed() + "\t" +
                        ((view != null && view.IsValid() && view.IsOwner()) ? "True" : "False") + "\t" +
                        character.GetHealth().ToString("0.###", CultureInfo.InvariantCulture) + "\t" +
                        character.GetMaxHealth().ToString("0.###", CultureInfo.InvariantCulture) + "\t" +
                        runtime.LocalEffectsApplied + "\t" +
                        runtime.OwnerHealthApplied + "\t" +
                        runtime.VisualScaleApplied + "\t" +
                        runtime.ResistanceApplied + "\t" +
                        Safe(reason));
                }
            }

            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_Mutations.tsv"), lines.ToArray());
        }

        /// <summary>
        /// Counts every non-null runtime, including those without a Character. Any Mutation value
        /// outside the four named cases falls to the default branch and is reported as none.
        /// </summary>
        internal static string DescribeActiveSummary()
        {
            MinorMutationRuntime[] runtimes = UnityEngine.Object.FindObjectsByType<MinorMutationRuntime>(FindObjectsSortMode.None);
            int total = 0;
            int none = 0;
            int robust = 0;
            int ferocious = 0;
            int swift = 0;
            int resistant = 0;

            if (runtimes != null)
            {
                for (int i = 0; i < runtimes.Length; i++)
                {
                    MinorMutationRuntime runtime = runtimes[i];
                    if (runtime == null) continue;
                    total++;

                    switch (runtime.Mutation)
                    {
                        case MinorMutationType.Robust: robust++; break;
                        case MinorMutationType.Ferocious: ferocious++; break;
                        case MinorMutationType.Swift: swift++; break;
                        case MinorMutationType.Resistant: resistant++; break;
                        default: none++; break;
                    }
                }
            }

            return "[MM] active mutation runtimes=" + total +
                   " | none=" + none +
                   " | Robust=" + robust +
                   " | Ferocious=" + ferocious +
                   " | Swift=" + swift +
                   " | Resistant=" + resistant + ".";
        }

        /// <summary>
        /// Null or empty gives an empty string, and tabs and line breaks become spaces, so a value
        /// can never split a column or a row.
        /// </summary>
        private static string Safe(string value)
        {
            if (string.IsNullOrEmpty(value)) return string.Empty;
            return value.Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
        }
    }
}
