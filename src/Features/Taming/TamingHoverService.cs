/*
 * Appends extra yellow hover lines for creatures being tamed and for tamed creatures, unlocked by
 * the local player's taming skill level from ExtraSkillsTamingApi. Append shows tameness progress
 * for untamed creatures and, for tamed ones, fed and pregnancy timers at higher skill levels.
 * AppendMountStorage adds either a saddle hint or the storage slot count using
 * MountInventoryService. The skill level is cached per player for SkillRefreshSeconds instead of
 * being queried on every call.
 */
using System;
using SolriTia.Compatibility;
using HarmonyLib;
using UnityEngine;

namespace SolriTia.Features.Taming
{
    internal static class TamingHoverService
    {
        /// <summary>
        /// Skill thresholds: 20 unlocks time estimates and fed timers, 40 unlocks pregnancy timers.
        /// </summary>
        private const float DetailedInfoLevel = 20f;
        private const float PregnancyInfoLevel = 40f;
        private const float SkillRefreshSeconds = 0.20f;
        private static Player _cachedPlayer;
        private static float _cachedSkillLevel;
        /// <summary>
        /// -1 marks "no snapshot yet" and forces the next lookup.
        /// </summary>
        private static float _skillLastChecked = -1f;

        /// <summary>
        /// Clears the cached skill so the next call queries the API again.
        /// </summary>
        internal static void ResetSkillSnapshot()
        {
            _cachedPlayer = null;
            _cachedSkillLevel = 0f;
            _skillLastChecked = -1f;
        }

        private static float GetLocalSkillLevel(Player local)
        {
            if (local == null) return 0f;
            float now = Time.unscaledTime;
            // The snapshot is refreshed for a different player, when none exists, when the clock
            // has gone backwards, or once 0.2 seconds have passed. It is 0 when the skill API is
            // disabled.
            if (!ReferenceEquals(_cachedPlayer, local) ||
                _skillLastChecked < 0f ||
                now < _skillLastChecked ||
                now - _skillLastChecked >= SkillRefreshSeconds)
            {
                _cachedPlayer = local;
                _skillLastChecked = now;
                _cachedSkillLevel =
                    SolriTia.Integrations.ExtraSkillsTamingApi.IsEnabled()
                    ? SolriTia.Integrations.ExtraSkillsTamingApi.GetLevel(local)
                    : 0f;
            }

            return _cachedSkillLevel;
        }

        internal static void Append(Tameable tameable, ref string result)
        {
            // Does nothing for an unready creature, one owned by OdinHorseCompatibility, or an
            // empty base text.
            if (!TamingInteractionService.HasReadyTameable(tameable) ||
                OdinHorseCompatibility.OwnsCreature(tameable) ||
                string.IsNullOrEmpty(result))
            {
                return;
            }

            ZNetView view = tameable.GetComponent<ZNetView>();
            ZDO zdo = view != null && view.IsValid() ? view.GetZDO() : null;
            if (zdo == null) return;

            Player local = Player.m_localPlayer;
            float skillLevel = GetLocalSkillLevel(local);

            if (!tameable.IsTamed())
            {
                // Clamped to at least 1 so the division below cannot be by zero.
                float tamingTime =
                    Mathf.Max(1f, tameable.m_tamingTime);
                // A missing ZDO value defaults to the full taming time, which reads as 0%.
                float timeLeft =
                    Mathf.Clamp(
                        zdo.GetFloat(
                            ZDOVars.s_tameTimeLeft, tamingTime),
                        0f, tamingTime);
                // Example: tamingTime 600 with timeLeft 150 gives (1 - 0.25) * 100 = 75%.
                int tameness =
                    Mathf.Clamp(
                        Mathf.FloorToInt(
                            (1f - timeLeft / tamingTime) * 100f),
                        0, 100);
                string text = Localize("$tag_bmm_tameness", "Tameness") +
                    ": " + tameness + "%";

                if (local != null &&
                    skillLevel >= DetailedInfoLevel && timeLeft > 0f)
                {
                    // The remaining time is scaled by the skill multiplier, floored at 0.1.
                    // Example: 150 s at multiplier 0.5 shows "~2m 30s" scaled to 75 s, i.e. "~1m
                    // 15s".
                    float multiplier =
                        SolriTia.Integrations
                            .ExtraSkillsTamingApi
                            .GetTamingTimeMultiplier(local);
                    text +=
                        " | ~" +
                        FormatTime(timeLeft *
                            Mathf.Max(0.1f, multiplier));
                }

                result += Yellow(text);
                return;
            }

            string extra = string.Empty;
            if (local != null &&
                skillLevel >= DetailedInfoLevel &&
                !tameable.IsHungry())
            {
                // The feeding time is stored as DateTime ticks; 0 means it was never fed, and no
                // line is added.
                long fedRaw = zdo.GetLong(
                    ZDOVars.s_tameLastFeeding, 0L);
                if (fedRaw > 0L && ZNet.instance != null)
                {
                    double fedAge =
                        (ZNet.instance.GetTime() -
                         new DateTime(fedRaw)).TotalSeconds;
                    // Remaining = m_fedDuration minus elapsed seconds, floored at 0.
                    float fedLeft =
                        Mathf.Max(0f,
                            tameable.m_fedDuration -
                            (float)fedAge);
                    extra = Localize("$tag_bmm_fed", "Fed") + ": " +
                        FormatTime(fedLeft);
                }
            }

            if (local != null && skillLevel >= PregnancyInfoLevel)
            {
                Procreation procreation =
                    tameable.GetComponent<Procreation>();
                // Same tick encoding as feeding; the line needs a Procreation component as well.
                long pregnancyRaw = zdo.GetLong(ZDOVars.s_pregnant, 0L);
                if (procreation != null &&
                    pregnancyRaw > 0L && ZNet.instance != null)
                {
                    double pregnantAge =
                        (ZNet.instance.GetTime() -
                         new DateTime(pregnancyRaw)).TotalSeconds;
                    float pregnantLeft =
                        Mathf.Max(0f,
                            procreation.m_pregnancyDuration -
                            (float)pregnantAge);
                    // Joined onto any fed text with " | ", so both appear on one yellow line.
                    if (extra.Length > 0) extra += " | ";
                    extra += Localize("$tag_bmm_pregnant", "Pregnant") +
                        ": " + FormatTime(pregnantLeft);
                }
            }

            if (extra.Length > 0)
                result += Yellow(extra);
        }

        /// <summary>
        /// Adds nothing for a mount that MountInteractionService handles. Without a saddle it shows
        /// the hint only if a saddle is configured; with one it shows "[Ctrl+E] Storage
        /// used/capacity".
        /// </summary>
        internal static void AppendMountStorage(Tameable tameable,
            ref string result)
        {
            if (!TamingInteractionService.HasReadyTameable(tameable) ||
                !tameable.IsTamed()) return;
            if (MountInteractionService.TryGet(tameable, out _)) return;
            if (!MountInventoryService.HasSaddle(tameable))
            {
                if (MountInventoryService.HasConfiguredSaddle(tameable))
                {
                    result += Yellow(
                        Localize("$tag_bmm_equip_saddle",
                            "Add Saddle: use the matching saddle from your hotbar") +
                        " [1–8]: " +
                        MountInventoryService.GetSaddleName(tameable));
                }

                return;
            }

            int capacity;
            int used = MountInventoryService.GetUsedSlots(
                tameable, out capacity);
            // Unprofiled creatures report capacity 0 and get no storage line.
            if (capacity <= 0) return;
            string use = Localize("$KEY_Use", "E");
            result += Yellow("[Ctrl+" + use + "] " +
                Localize("$tag_bmm_storage", "Storage") + " " +
                used + "/" + capacity);
        }

        /// <summary>
        /// Rounds up, then shows two units. Examples: 3725 gives "1h 2m", 75 gives "1m 15s", 0.2
        /// gives "1s", and a negative value gives "0s".
        /// </summary>
        private static string FormatTime(float seconds)
        {
            int total = Mathf.Max(0, Mathf.CeilToInt(seconds));
            int hours = total / 3600;
            int minutes = (total % 3600) / 60;
            int secs = total % 60;
            if (hours > 0) return hours + "h " + minutes + "m";
            if (minutes > 0) return minutes + "m " + secs + "s";
            return secs + "s";
        }

        private static string Yellow(string text)
        {
            // Starts with a newline so each call adds its own line to the hover.
            return "\n<color=yellow>" + text + "</color>";
        }

        /// <summary>
        /// Uses the fallback when the translation is empty, equals the token, or throws. With no
        /// Localization instance the token itself comes back, so the fallback is used.
        /// </summary>
        private static string Localize(string token, string fallback)
        {
            try
            {
                string value = Localization.instance != null
                    ? Localization.instance.Localize(token)
                    : token;
                return string.IsNullOrEmpty(value) || value == token
                    ? fallback
                    : value;
            }
            catch
            {
                return fallback;
            }
        }

    }
}
