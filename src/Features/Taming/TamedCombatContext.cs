/*
 * Remembers, for each player ID, the last living character that hurt that player, for 8 seconds,
 * so a tamed creature protecting that player has a target. NotifyDamage records hits through Set,
 * and GetPreferredProtectTarget reads them through Get, which drops a stale entry when it reads
 * it. Set also sweeps the whole map, but at most once per 60 seconds of game time. All state is
 * static and shared, and Reset clears it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolriTia.Features.Taming
{
    internal static class TamedCombatContext
    {
        private const float ContextSeconds = 8f;

        private sealed class CombatMark
        {
            internal Character Target;
            internal float ExpiresAt;
        }

        private static readonly Dictionary<long, CombatMark> PlayerThreatTargets = new();
        private const float CachePruneInterval = 60f;
        private static float _nextCachePrune;

        internal static void Reset()
        {
            PlayerThreatTargets.Clear();
            _nextCachePrune = 0f;
        }

        internal static void NotifyDamage(Character victim, Character attacker)
        {
            // Self-inflicted damage is ignored, and only hits on a Player are recorded.
            if (victim == null || attacker == null || victim == attacker) return;

            var player = victim as Player;
            if (player != null && !attacker.IsDead())
                Set(PlayerThreatTargets, player.GetPlayerID(), attacker);
        }

        internal static Character GetPreferredProtectTarget(Player player)
        {
            if (player == null) return null;
            var playerId = player.GetPlayerID();
            return Get(PlayerThreatTargets, playerId);
        }

        private static void Set(Dictionary<long, CombatMark> map, long playerId, Character target)
        {
            // A player ID of 0 is never stored.
            if (playerId == 0L || target == null) return;
            PruneExpiredCacheIfNeeded();
            // The existing mark is reused, and a null value is replaced with a new one.
            if (!map.TryGetValue(playerId, out var mark) || mark == null)
            {
                mark = new CombatMark();
                map[playerId] = mark;
            }
            mark.Target = target;
            // Each hit restarts the window: a hit at Time.time 100 keeps the target until 108, and
            // a second hit at 105 moves that to 113.
            mark.ExpiresAt = Time.time + ContextSeconds;
        }

        private static void PruneExpiredCacheIfNeeded()
        {
            // The first call after Reset sweeps at once, because _nextCachePrune is 0.
            if (Time.time < _nextCachePrune) return;
            _nextCachePrune = Time.time + CachePruneInterval;
            Prune(PlayerThreatTargets);
        }

        private static void Prune(Dictionary<long, CombatMark> map)
        {
            // Keys are gathered first because removing from a Dictionary while enumerating it
            // throws.
            List<long> stale = null;
            foreach (var pair in map)
            {
                var mark = pair.Value;
                if (mark == null || mark.Target == null || mark.Target.IsDead() || Time.time > mark.ExpiresAt)
                {
                    stale ??= new List<long>();
                    stale.Add(pair.Key);
                }
            }
            if (stale != null)
            {
                for (int i = 0; i < stale.Count; i++)
                    map.Remove(stale[i]);
            }
        }

        private static Character Get(Dictionary<long, CombatMark> map, long playerId)
        {
            if (!map.TryGetValue(playerId, out var mark) || mark == null) return null;
            // A dead, destroyed or expired target is removed on read, so it is never returned.
            if (mark.Target == null || mark.Target.IsDead() || Time.time > mark.ExpiresAt)
            {
                map.Remove(playerId);
                return null;
            }
            return mark.Target;
        }
    }
}
