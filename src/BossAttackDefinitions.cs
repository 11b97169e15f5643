/*
 * Sets up boss attack configuration in one pass. RegisterAll first applies edits to existing
 * attack items for each boss, then adds new attack entries, chaining a HealthRange pair onto each
 * one. All data goes through BossAttackPhaseService's fluent builders, keyed by a boss name string
 * and an attack name string, so this class holds no state of its own. One added Bonemass attack is
 * registered only if two other prefabs are already in RuntimePrefabRegistry, so the outcome
 * depends on when RegisterAll is called relative to prefab registration.
 */
namespace SolriTia;

internal static class BossAttackDefinitions
{
    internal static void RegisterAll()
    {
        // Every Edit call runs before any Add call in this method.
        RegisterVanillaAttackItemEdits();
        // Every Add here passes 0 as the lower HealthRange bound and either 0.75 or 0.5 as the
        // upper bound. When a boss gets more than one added attack, the first uses 0.75 and the
        // later ones use 0.5.
        BossAttackPhaseService
            .Add("Eikthyr", "BMM_Eikthyr_ThunderOrbs_Attack")
            .HealthRange(0f, 0.75f);
        BossAttackPhaseService
            .Add("Eikthyr", "BMM_Eikthyr_LightningMarks_Attack")
            .HealthRange(0f, 0.5f);
        BossAttackPhaseService
            .Add("gd_king", "BMM_Elder_EntangleField_Attack")
            .HealthRange(0f, 0.75f);
        BossAttackPhaseService
            .Add("gd_king", "BMM_Elder_SporeCloud_Attack")
            .HealthRange(0f, 0.5f);
        BossAttackPhaseService
            .Add("gd_king", "BMM_Elder_InterruptibleHeal_Attack")
            .HealthRange(0f, 0.5f);
        BossAttackPhaseService
            .Add("Bonemass", "BMM_Bonemass_Globules_Attack")
            .HealthRange(0f, 0.75f);

        // Both lookups must return non-null. If either prefab is missing, the SludgeFields Add is
        // skipped entirely and Bonemass ends up with only the Globules attack from this method.
        if (RuntimePrefabRegistry.FindExact("BMM_Bonemass_SludgeFields_Aoe") != null
            && RuntimePrefabRegistry.FindExact("BMM_Bonemass_SludgeFields_projectile") != null)
        {
            BossAttackPhaseService
                .Add("Bonemass", "BMM_Bonemass_SludgeFields_Attack")
                .HealthRange(0f, 0.5f);
        }
        else
        {
            // A missing prefab only produces a verbose log line, with no exception, so
            // registration of the remaining bosses continues.
            Launch.LogVerbose(
                "Bonemass SludgeFields attack unavailable until its authored child prefabs are supplied.");
        }

        BossAttackPhaseService
            .Add("Dragon", "BMM_Moder_FreezingWind_Attack")
            .HealthRange(0f, 0.75f);
        BossAttackPhaseService
            .Add("GoblinKing", "BMM_Yagluth_FlamePillars_Attack")
            .HealthRange(0f, 0.75f);
        BossAttackPhaseService
            .Add("GoblinKing", "BMM_Yagluth_SolarSwarm_Attack")
            .HealthRange(0f, 0.5f);
        BossAttackPhaseService
            .Add("SeekerQueen", "BMM_SeekerQueen_LargeEgg_Attack")
            .HealthRange(0f, 0.75f);
        BossAttackPhaseService
            .Add("SeekerQueen", "BMM_SeekerQueen_FliesDebuff_Attack")
            .HealthRange(0f, 0.5f);
    }

    /// <summary>
    /// Each Edit names a boss and an existing attack item, and every one of them sets DamageScale.
    /// Eikthyr's three items use 1.1 and every other boss uses 1.
    /// </summary>
    private static void RegisterVanillaAttackItemEdits()
    {
        // The first LightningMinimum argument rises from 8 to 12 to 16 across antler, charge and
        // stomp, while the second stays at 1.25.
        BossAttackPhaseService.Edit("Eikthyr", "Eikthyr_antler")
            .DamageScale(1.1f)
            .LightningMinimum(8f, 1.25f);
        BossAttackPhaseService.Edit("Eikthyr", "Eikthyr_charge")
            .DamageScale(1.1f)
            .LightningMinimum(12f, 1.25f);
        BossAttackPhaseService.Edit("Eikthyr", "Eikthyr_stomp")
            .DamageScale(1.1f)
            .LightningMinimum(16f, 1.25f);

        BossAttackPhaseService.Edit("gd_king", "gd_king_rootspawn")
            .DamageScale(1f);
        BossAttackPhaseService.Edit("gd_king", "gd_king_scream")
            .DamageScale(1f);
        BossAttackPhaseService.Edit("gd_king", "gd_king_shoot")
            .DamageScale(1f);
        // gd_king_stomp is the only edit here that calls SpawnOnHit, and it passes another
        // prefab's name string.
        BossAttackPhaseService.Edit("gd_king", "gd_king_stomp")
            .DamageScale(1f)
            .SpawnOnHit("troll_groundslam_aoe");

        BossAttackPhaseService.Edit("Bonemass", "bonemass_attack_aoe")
            .DamageScale(1f);
        BossAttackPhaseService.Edit("Bonemass", "bonemass_attack_punch")
            .DamageScale(1f);
        BossAttackPhaseService.Edit("Bonemass", "bonemass_attack_throw")
            .DamageScale(1f);

        BossAttackPhaseService.Edit("Dragon", "dragon_taunt")
            .DamageScale(1f);
        BossAttackPhaseService.Edit("Dragon", "dragon_bite")
            .DamageScale(1f);
        BossAttackPhaseService.Edit("Dragon", "dragon_claw_left")
            .DamageScale(1f);
        BossAttackPhaseService.Edit("Dragon", "dragon_claw_right")
            .DamageScale(1f);
        BossAttackPhaseService.Edit("Dragon", "dragon_spit_shotgun")
            .DamageScale(1f);
        BossAttackPhaseService.Edit("Dragon", "dragon_coldbreath")
            .DamageScale(1f);

        BossAttackPhaseService.Edit("GoblinKing", "GoblinKing_Beam")
            .DamageScale(1f);
        BossAttackPhaseService.Edit("GoblinKing", "GoblinKing_Meteors")
            .DamageScale(1f);
        BossAttackPhaseService.Edit("GoblinKing", "GoblinKing_Nova")
            .DamageScale(1f);
        BossAttackPhaseService.Edit("GoblinKing", "GoblinKing_Taunt")
            .DamageScale(1f);

        BossAttackPhaseService.Edit("SeekerQueen", "SeekerQueen_Teleport")
            .DamageScale(1f);
        BossAttackPhaseService.Edit("SeekerQueen", "SeekerQueen_Rush")
            .DamageScale(1f);
        BossAttackPhaseService.Edit("SeekerQueen", "SeekerQueen_Bite")
            .DamageScale(1f);
        // Of the SeekerQueen edits, only SeekerQueen_Call gets a HealthRange, using the same 0 to
        // 0.75 pair as the first-phase Add calls.
        BossAttackPhaseService.Edit("SeekerQueen", "SeekerQueen_Call")
            .DamageScale(1f)
            .HealthRange(0f, 0.75f);
        BossAttackPhaseService.Edit("SeekerQueen", "SeekerQueen_Spit")
            .DamageScale(1f);
        BossAttackPhaseService.Edit("SeekerQueen", "SeekerQueen_Slap")
            .DamageScale(1f);
        BossAttackPhaseService.Edit("SeekerQueen", "SeekerQueen_PierceAOE")
            .DamageScale(1f);

        // Unlike the Add calls, some Fader ranges start above 0. Each base attack's lower bound
        // equals the upper bound of its _Intense twin. For example, Fader_Fissure gets (0.5, 0.75)
        // and Fader_Fissure_Intense gets (0, 0.5), so they share the value 0.5.
        BossAttackPhaseService.Edit("Fader", "Fader_Fissure")
            .DamageScale(1f)
            .HealthRange(0.5f, 0.75f);

        // Bite, the two claws and Spin receive no HealthRange call.
        BossAttackPhaseService.Edit("Fader", "Fader_Bite")
            .DamageScale(1f);
        BossAttackPhaseService.Edit("Fader", "Fader_Claw_Left")
            .DamageScale(1f);
        BossAttackPhaseService.Edit("Fader", "Fader_Claw_Right")
            .DamageScale(1f);
        BossAttackPhaseService.Edit("Fader", "Fader_Spin")
            .DamageScale(1f);
        BossAttackPhaseService.Edit("Fader", "Fader_Flamebreath")
            .DamageScale(1f)
            .HealthRange(0f, 0.5f);
        // Fader_Meteors spans 0.25 to 0.75, and its 0.25 lower bound is the upper bound of
        // Fader_Meteors_Intense below.
        BossAttackPhaseService.Edit("Fader", "Fader_Meteors")
            .DamageScale(1f)
            .HealthRange(0.25f, 0.75f);
        // Fader_Roar spans 0.25 to 0.5 and meets Fader_Roar_Intense at 0.25.
        BossAttackPhaseService.Edit("Fader", "Fader_Roar")
            .DamageScale(1f)
            .HealthRange(0.25f, 0.5f);
        BossAttackPhaseService.Edit("Fader", "Fader_WallOfFire")
            .DamageScale(1f)
            .HealthRange(0f, 0.5f);
        // Fader_Meteors_Intense covers 0 to 0.25, the band directly under Fader_Meteors.
        BossAttackPhaseService.Edit(
                "Fader",
                "Fader_Meteors_Intense")
            .DamageScale(1f)
            .HealthRange(0f, 0.25f);
        BossAttackPhaseService.Edit("Fader", "Fader_Fissure_Intense")
            .DamageScale(1f)
            .HealthRange(0f, 0.5f);
        BossAttackPhaseService.Edit("Fader", "Fader_Roar_Intense")
            .DamageScale(1f)
            .HealthRange(0f, 0.25f);
    }
}
