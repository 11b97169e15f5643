/*
 * Describes, for one creature prefab, which tamed stances it may take, how it moves and whether it
 * fights, and steps through its allowed stances in a fixed cycle. Flag maps each stance to one bit
 * of TamedStanceFlags, and Allows tests that bit against the Allowed mask.
 */
namespace SolriTia.Features.Taming
{
    internal sealed class TamedStanceProfile
    {
        internal string PrefabId;
        internal TamedStanceFlags Allowed;
        internal TamedStance DefaultStance;
        internal TamedLocomotion Locomotion;
        internal TamedCombatRole CombatRole;
        internal bool Juvenile;
        internal bool Stationary;
        internal bool ConservativeFallback;
        /// <summary>
        /// Cycle order for Next. Passive is not in it and has no flag.
        /// </summary>
        private static readonly TamedStance[] CycleOrder = { TamedStance.Roam, TamedStance.Stay,
            TamedStance.Follow, TamedStance.Guard, TamedStance.Protect };

        internal bool Allows(TamedStance stance)
        {
            return (Allowed & Flag(stance)) != 0;
        }

        internal TamedStance Next(TamedStance current)
        {
            int index = -1;
            for (int i = 0; i < CycleOrder.Length; i++) if (CycleOrder[i] == current) { index = i; break; }
            // A stance not in the cycle, such as Passive, leaves index at -1, so the search starts
            // at Roam. With Allowed Roam|Stay|Follow and current Follow, Guard and Protect are
            // skipped and Roam is returned. The last step lands on current itself, so a
            // single-stance profile returns that stance. DefaultStance is returned only when
            // nothing in the cycle is allowed.
            for (int step = 1; step <= CycleOrder.Length; step++)
            {
                TamedStance candidate = CycleOrder[(index + step) % CycleOrder.Length];
                if (Allows(candidate)) return candidate;
            }
            return DefaultStance;
        }

        internal static TamedStanceFlags Flag(TamedStance stance)
        {
            switch (stance)
            {
                case TamedStance.Roam: return TamedStanceFlags.Roam;
                case TamedStance.Stay: return TamedStanceFlags.Stay;
                case TamedStance.Follow: return TamedStanceFlags.Follow;
                case TamedStance.Guard: return TamedStanceFlags.Guard;
                case TamedStance.Protect: return TamedStanceFlags.Protect;
                // Passive and unknown values give None, so Allows returns false for them.
                default: return TamedStanceFlags.None;
            }
        }
    }

    /// <summary>
    /// Stored as an int under BMM_TamedStance; only Roam..Protect (0..4) are read back, so
    /// Passive lies outside that range and is never stored.
    /// </summary>
    internal enum TamedStance
    {
        Roam = 0,
        Stay = 1,
        Follow = 2,
        Guard = 3,
        Protect = 4,
        Passive = 5
    }

    [System.Flags]
    internal enum TamedStanceFlags
    {
        None = 0,
        Roam = 1 << 0,
        Stay = 1 << 1,
        Follow = 1 << 2,
        Guard = 1 << 3,
        Protect = 1 << 4
    }

    internal enum TamedLocomotion
    {
        Land,
        Flying,
        Water
    }

    internal enum TamedCombatRole
    {
        Combat,
        AvoidCombat
    }
}
