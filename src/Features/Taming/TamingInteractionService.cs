/*
 * Builds hover text and handles modifier-key interactions for tamed creatures and for containers.
 * Pet hover is assembled from MountInteractionService, TamingHoverService and the stance and
 * growth helpers. Both pet and container hovers are cached in ConditionalWeakTables and reused
 * only while the native text is unchanged and the snapshot is fresh. Each TryHandle method returns
 * true when it consumes a use press with its key combination: Alt cycles stance, Ctrl+Alt toggles
 * growth, Ctrl opens mount storage, and Shift on a container toggles animal feeding. The Localize
 * helpers fall back to built-in text when a token has no translation.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using SolriTia.Compatibility;
using SolriTia.Config;
using HarmonyLib;
using UnityEngine;

namespace SolriTia.Features.Taming
{
    internal static class TamingInteractionService
    {
        /// <summary>
        /// Native text the hover was built from, the finished text, and the unscaled time it was
        /// built.
        /// </summary>
        private sealed class HoverSnapshot
        {
            internal string NativeText;
            internal string FullText;
            internal float RefreshedAt;
        }

        private sealed class ContainerHoverSnapshot
        {
            internal string NativeText;
            internal string FullText;
            internal float RefreshedAt;
        }

        /// <summary>
        /// How long a snapshot may be reused, in unscaled seconds.
        /// </summary>
        private const float HoverRefreshSeconds = 0.15f;
        private const float ContainerHoverRefreshSeconds = 0.20f;

        /// <summary>
        /// ConditionalWeakTable holds its keys weakly, so a snapshot goes away with its Tameable.
        /// </summary>
        private static
            ConditionalWeakTable<Tameable, HoverSnapshot> HoverSnapshots = new();

        private static ConditionalWeakTable<Container, ContainerHoverSnapshot>
            ContainerHoverSnapshots = new();

        /// <summary>
        /// Swaps in new tables, discarding every snapshot at once.
        /// </summary>
        internal static void ResetHoverCache()
        {
            HoverSnapshots =
                new ConditionalWeakTable<Tameable, HoverSnapshot>();
            ContainerHoverSnapshots =
                new ConditionalWeakTable<Container, ContainerHoverSnapshot>();
        }

        /// <summary>
        /// Forces the next AppendPetHover for this creature to rebuild.
        /// </summary>
        internal static void InvalidateHover(Tameable tameable)
        {
            if (tameable != null) HoverSnapshots.Remove(tameable);
        }

        /// <summary>
        /// Ready means a valid network view that has a ZDO.
        /// </summary>
        internal static bool HasReadyCharacter(Character character)
        {
            return character != null && character.m_nview != null &&
                character.m_nview.IsValid() &&
                character.m_nview.GetZDO() != null;
        }

        internal static bool HasReadyTameable(Tameable tameable)
        {
            return tameable != null && tameable.m_nview != null &&
                tameable.m_nview.IsValid() &&
                HasReadyCharacter(
                    tameable.GetComponent<Character>());
        }

        /// <summary>
        /// False when taming is disabled (a null config entry counts as enabled), or when the
        /// creature belongs to another compatibility handler, is a miniboss, is untamed, or has no
        /// stance profile.
        /// </summary>
        internal static bool ShouldManageStance(
            Tameable tameable)
        {
            if ((MonsterMayhemConfig.EnableTaming != null &&
                 !MonsterMayhemConfig.EnableTaming.Value) ||
                tameable == null ||
                OdinHorseCompatibility.OwnsCreature(tameable) ||
                NorseDemigodsCompatibility.OwnsCreature(tameable))
            {
                return false;
            }

            Character character = tameable.GetComponent<Character>();
            return HasReadyCharacter(character) &&
                tameable.m_nview != null && tameable.m_nview.IsValid() &&
                !PathOfValheimanCompatibility.OwnsCompanion(
                    tameable.m_nview) &&
                !ProceduralMinibossService.IsMiniboss(character) &&
                character.IsTamed() &&
                TamedStanceRegistry.Resolve(tameable) != null;
        }

        internal static void AppendPetHover(Tameable tameable,
            ref string result)
        {
            // Skips unready creatures, an empty base text, and companions owned by
            // PathOfValheimanCompatibility.
            if (!HasReadyTameable(tameable) ||
                string.IsNullOrEmpty(result))
            {
                return;
            }

            if (PathOfValheimanCompatibility.OwnsCompanion(
                tameable.m_nview)) return;

            // A cache hit needs the same native text within 0.15 s. Example: built at 10.00,
            // reused at 10.10, rebuilt at 10.16 or if the clock goes backwards.
            if (HoverSnapshots.TryGetValue(
                    tameable,
                    out HoverSnapshot hoverSnapshot) &&
                Time.unscaledTime >= hoverSnapshot.RefreshedAt &&
                Time.unscaledTime -
                    hoverSnapshot.RefreshedAt <
                    HoverRefreshSeconds &&
                string.Equals(
                    hoverSnapshot.NativeText,
                    result,
                    StringComparison.Ordinal))
            {
                result = hoverSnapshot.FullText;
                return;
            }

            // The native text is saved before BuildPetHover changes result, because the cache
            // compares against the text as it arrived.
            string previousNativeText = result;
            BuildPetHover(tameable, ref result);

            // Created only on a miss with no entry; otherwise the existing snapshot is
            // overwritten.
            if (hoverSnapshot == null)
            {
                hoverSnapshot = new HoverSnapshot();
                HoverSnapshots.Add(tameable, hoverSnapshot);
            }

            hoverSnapshot.NativeText = previousNativeText;
            hoverSnapshot.FullText = result;
            hoverSnapshot.RefreshedAt = Time.unscaledTime;
        }

        private static void BuildPetHover(Tameable tameable,
            ref string result)
        {
            // Creatures owned by these handlers keep the native text untouched.
            if (OdinHorseCompatibility.OwnsCreature(tameable) ||
                NorseDemigodsCompatibility.OwnsCreature(tameable))
            {
                return;
            }

            MountInteractionService.ReplaceHover(tameable, ref result);

            // Untamed creatures get only the taming progress lines.
            if (!tameable.IsTamed())
            {
                TamingHoverService.Append(tameable, ref result);
                return;
            }

            // Tamed creatures whose stance is not managed get the taming and storage lines but no
            // stance or growth lines.
            if (!ShouldManageStance(tameable))
            {
                TamingHoverService.Append(tameable, ref result);
                TamingHoverService.AppendMountStorage(tameable, ref result);
                return;
            }

            TamedStanceProfile profile =
                TamedStanceRegistry.Resolve(tameable);
            // The summon lifetime line comes first, above the taming and storage lines.
            if (TryGetSummonRemainingSeconds(tameable,
                    out float summonLifetime))
            {
                result += Yellow(
                    FormatSummonLifetime(summonLifetime));
            }

            TamingHoverService.Append(tameable, ref result);
            TamingHoverService.AppendMountStorage(tameable, ref result);

            // A single-stance profile shows no toggle line but can still show the growth line.
            if (!TamedStanceRegistry.HasMultipleStances(profile))
            {
                string use = Localize("$KEY_Use", "E");
                AppendJuvenileGrowthHover(tameable, ref result, use);
                return;
            }

            TamedStance current =
                TamedStanceStateService.GetStance(tameable, profile);
            string stanceName = LocalizeStance(current);
            string usedKey = Localize("$KEY_Use", "E");
            result += Yellow($"[Alt+{usedKey}] {Format("$tag_bmm_toggle_stance", "Toggle Stance (Current: {0})", stanceName)}");
            AppendJuvenileGrowthHover(tameable, ref result, usedKey);
        }

        /// <summary>
        /// Only for Summon or Minion roles. It finds a component whose type name is
        /// "CharacterTimedDestruction" and tries a parameterless GetRemainingTime (any case), then
        /// the listed fields. The first positive value wins, and exceptions move on to the next
        /// candidate.
        /// </summary>
        private static bool TryGetSummonRemainingSeconds(Tameable tameable,
            out float seconds)
        {
            seconds = 0f;
            if (tameable == null) return false;

            Character character = tameable.GetComponent<Character>();
            CreatureRole role =
                CreatureRoleRegistry.Resolve(
                    Utils.GetPrefabName(tameable.gameObject), character);
            if (role != CreatureRole.Summon &&
                role != CreatureRole.Minion)
            {
                return false;
            }

            foreach (Component component in
                     tameable.GetComponents<Component>())
            {
                if (component == null ||
                    !string.Equals(component.GetType().Name,
                        "CharacterTimedDestruction", StringComparison.Ordinal))
                {
                    continue;
                }

                foreach (MethodInfo method in
                         component.GetType().GetMethods(
                             BindingFlags.Instance | BindingFlags.Public |
                             BindingFlags.NonPublic))
                {
                    if (method == null ||
                        method.GetParameters().Length != 0 ||
                        !string.Equals(method.Name, "GetRemainingTime",
                            StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    try
                    {
                        object value = method.Invoke(component, null);
                        if (TryConvertSeconds(value, out seconds) &&
                            seconds > 0f) return true;
                    }
                    catch
                    {
                    }
                }

                foreach (string fieldName in
                         new[] { "m_remainingTime", "m_timeRemaining",
                                 "m_remaining" })
                {
                    FieldInfo field =
                        component.GetType().GetField(fieldName,
                            BindingFlags.Instance | BindingFlags.Public |
                            BindingFlags.NonPublic);
                    if (field == null) continue;
                    try
                    {
                        if (TryConvertSeconds(field.GetValue(component),
                                out seconds) &&
                            seconds > 0f)
                        {
                            return true;
                        }
                    }
                    catch
                    {
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Accepts float, double, int or TimeSpan and returns false for any other type. Zero and
        /// negative values convert here; the caller rejects them.
        /// </summary>
        private static bool TryConvertSeconds(object value,
            out float seconds)
        {
            seconds = 0f;
            if (value == null) return false;
            if (value is float f)
            {
                seconds = f;
                return true;
            }

            if (value is double d)
            {
                seconds = (float)d;
                return true;
            }

            if (value is int i)
            {
                seconds = i;
                return true;
            }

            if (value is TimeSpan timeSpan)
            {
                seconds = (float)timeSpan.TotalSeconds;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rounds up. Examples: 125.3 gives "2:06", 45 gives "45s".
        /// </summary>
        private static string FormatSummonLifetime(float seconds)
        {
            int total = Mathf.Max(0, Mathf.CeilToInt(seconds));
            int minutes = total / 60;
            int rest = total % 60;
            string time = minutes > 0
                ? minutes + ":" + rest.ToString("00")
                : rest + "s";
            return Format("$tag_bmm_summon_remaining",
                "Summon remaining: {0}", time);
        }

        private static void AppendJuvenileGrowthHover(Tameable tameable,
            ref string result, string use)
        {
            // Shown with Ctrl+Alt only when JuvenileGrowthPauseService allows control of this
            // creature.
            if (!JuvenileGrowthPauseService.CanControl(tameable)) return;
            string state = JuvenileGrowthPauseService.IsPaused(tameable)
                ? Localize("$tag_bmm_growth_paused", "Paused")
                : Localize("$tag_bmm_growth_growing", "Growing");
            result += Yellow(
                $"[Ctrl+Alt+{use}] {Format("$tag_bmm_growth_toggle", "Growth: {0} (toggle)", state)}");
        }

        /// <summary>
        /// Needs both Ctrl and Alt, where Alt may come from the caller's flag. If RequestToggle
        /// refuses, the press is not consumed.
        /// </summary>
        internal static bool TryHandleJuvenileGrowth(Tameable tameable,
            Humanoid user, bool hold, bool alt, out bool result)
        {
            result = false;
            if (hold || !JuvenileGrowthPauseService.CanControl(tameable)) return false;
            bool control = Input.GetKey(KeyCode.LeftControl) ||
                Input.GetKey(KeyCode.RightControl);
            bool altHeld = alt || Input.GetKey(KeyCode.LeftAlt) ||
                Input.GetKey(KeyCode.RightAlt);
            if (!control || !altHeld) return false;
            if (!(user is Player player)) return false;
            if (!JuvenileGrowthPauseService.RequestToggle(tameable, player)) return false;
            // The message says "requested" whether or not the change has already taken effect.
            Message(player, "$tag_bmm_growth_requested", "Growth change requested.");
            result = true;
            return true;
        }

        internal static bool TryHandleMountInventory(Tameable tameable,
            Humanoid user, bool hold, out bool result)
        {
            return MountInventoryService.TryHandleOpen(tameable, user,
                hold, out result);
        }

        /// <summary>
        /// Ctrl is not checked, so a Ctrl+Alt press also meets this method's key condition.
        /// </summary>
        internal static bool TryHandleStanceToggle(Tameable tameable,
            Humanoid user, bool hold, bool alt, out bool result)
        {
            result = false;

            if (!ShouldManageStance(tameable) || hold) return false;
            bool effectiveAlt = alt ||
                Input.GetKey(KeyCode.LeftAlt) ||
                Input.GetKey(KeyCode.RightAlt);
            if (!effectiveAlt) return false;
            if (!(user is Player player)) return false;

            TamedStanceProfile profile =
                TamedStanceRegistry.Resolve(tameable);
            if (profile == null ||
                !TamedStanceRegistry.HasMultipleStances(profile))
            {
                return false;
            }

            // A refused cycle leaves the press unconsumed.
            if (!TamedStanceStateService.RequestCycle(tameable, player,
                    profile, out TamedStance newStance,
                    out bool requestedFromClient))
            {
                return false;
            }

            // A request sent from a client gets a "requested" message; a local change shows the
            // new stance at once.
            if (requestedFromClient)
            {
                Message(player, "$tag_bmm_command_requested",
                    "Stance change requested.");
            }
            else
            {
                player.Message(MessageHud.MessageType.Center,
                    Format("$tag_bmm_stance_changed",
                        "Stance: {0}", LocalizeStance(newStance)));
            }

            result = true;
            return true;
        }

        internal static void AppendContainerHover(Container container,
            ref string result)
        {
            // Feeding must be explicitly enabled: a null EnableContainerFeeding hides the line,
            // while a null EnableTaming counts as enabled.
            if ((MonsterMayhemConfig.EnableTaming != null &&
                 !MonsterMayhemConfig.EnableTaming.Value) ||
                container == null || string.IsNullOrEmpty(result) ||
                MonsterMayhemConfig.EnableContainerFeeding == null ||
                !MonsterMayhemConfig.EnableContainerFeeding.Value)
            {
                return;
            }

            // Same reuse rule as the pet hover, with a 0.2 s window.
            if (ContainerHoverSnapshots.TryGetValue(
                    container,
                    out ContainerHoverSnapshot hoverSnapshot) &&
                Time.unscaledTime >= hoverSnapshot.RefreshedAt &&
                Time.unscaledTime -
                    hoverSnapshot.RefreshedAt <
                    ContainerHoverRefreshSeconds &&
                string.Equals(
                    hoverSnapshot.NativeText,
                    result,
                    StringComparison.Ordinal))
            {
                result = hoverSnapshot.FullText;
                return;
            }

            string previousNativeText = result;
            string state = AnimalContainerIndex.IsEnabled(container)
                ? Localize("$tag_bmm_on", "On")
                : Localize("$tag_bmm_off", "Off");
            string line = Yellow(Format("$tag_bmm_animal_feeding_toggle",
                "[Shift+E] Animal Feeding: {0}", state));

            if (hoverSnapshot == null)
            {
                hoverSnapshot = new ContainerHoverSnapshot();
                ContainerHoverSnapshots.Add(container, hoverSnapshot);
            }

            // The line is appended after the native text is saved, so the snapshot keeps both
            // versions.
            result += line;
            hoverSnapshot.NativeText = previousNativeText;
            hoverSnapshot.FullText = result;
            hoverSnapshot.RefreshedAt = Time.unscaledTime;
        }

        internal static bool TryHandleContainerInteract(Container container,
            Humanoid character, bool hold, out bool result)
        {
            result = false;

            if ((MonsterMayhemConfig.EnableTaming != null &&
                 !MonsterMayhemConfig.EnableTaming.Value) ||
                container == null || hold ||
                MonsterMayhemConfig.EnableContainerFeeding == null ||
                !MonsterMayhemConfig.EnableContainerFeeding.Value ||
                (!Input.GetKey(KeyCode.LeftShift) &&
                    !Input.GetKey(KeyCode.RightShift)))
            {
                return false;
            }

            if (!(character is Player player))
            {
                return false;
            }

            try
            {
                // Access is checked with the player's id; a failed or throwing check leaves the
                // press unconsumed.
                if (!container.CheckAccess(player.GetPlayerID()))
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            bool enabled = AnimalContainerIndex.Toggle(container);
            // The cached hover is dropped so the next hover shows the new On/Off state.
            ContainerHoverSnapshots.Remove(container);
            Message(player,
                enabled
                    ? "$tag_bmm_animal_feeding_enabled"
                    : "$tag_bmm_animal_feeding_disabled",
                enabled
                    ? "Animal feeding enabled."
                    : "Animal feeding disabled.");
            result = true;
            return true;
        }

        internal static string LocalizeStance(TamedStance stance)
        {
            switch (stance)
            {
                case TamedStance.Stay:
                    return Localize("$tag_bmm_stance_stay", "Stay");
                case TamedStance.Follow:
                    return Localize("$tag_bmm_stance_follow", "Follow");
                case TamedStance.Guard:
                    return Localize("$tag_bmm_stance_guard", "Guard");
                case TamedStance.Protect:
                    return Localize("$tag_bmm_stance_protect", "Protect");
                // Any stance not listed, including Roam, shows as Roam.
                default:
                    return Localize("$tag_bmm_stance_roam", "Roam");
            }
        }

        private static void Message(Player player, string token,
            string fallback)
        {
            if (player != null)
            {
                player.Message(MessageHud.MessageType.Center,
                    Localize(token, fallback));
            }
        }

        private static string Yellow(string text)
        {
            return $"\n<color=yellow>{text}</color>";
        }

        /// <summary>
        /// Only the literal "{0}" is replaced, not string.Format, so other braces stay as they are;
        /// a null value becomes empty.
        /// </summary>
        private static string Format(string token, string fallback,
            string value)
        {
            return Localize(token, fallback).Replace("{0}", value ?? string.Empty);
        }

        /// <summary>
        /// Exposes this class's Localize to MountInventoryService.
        /// </summary>
        internal static string LocalizeText(string token, string fallback)
        {
            return Localize(token, fallback);
        }

        /// <summary>
        /// Falls back when there is no Localization instance, or when the result is empty, equals
        /// the token, or equals the token without its leading '$'. Unlike
        /// TamingHoverService.Localize it does not catch exceptions.
        /// </summary>
        private static string Localize(string token, string fallback)
        {
            if (Localization.instance == null) return fallback;
            string translated = Localization.instance.Localize(token);
            return string.IsNullOrEmpty(translated) ||
                string.Equals(translated, token, StringComparison.Ordinal) ||
                string.Equals(translated, token.TrimStart('$'),
                    StringComparison.Ordinal)
                ? fallback
                : translated;
        }
    }
}
