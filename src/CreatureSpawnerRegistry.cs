/*
 * Holds the explicit spawner definitions that RegisterAll builds before its generic pass over
 * monster names. Each entry names a creature prefab and an existing spawner to copy base settings
 * from; every entry turns on patrol spawn points. The list is public and can be changed, so any
 * entries present when RegisterAll runs are included.
 */
using System.Collections.Generic;
namespace SolriTia{
    public static class CreatureSpawnerRegistry{
        /// <summary>
        /// Fields left unset here keep the template's values; Wolf is the only entry that sets
        /// levels, ranging from 1 to 3.
        /// </summary>
        public static readonly List<CreatureSpawnerDefinition> Spawners=new List<CreatureSpawnerDefinition>
        {
            new CreatureSpawnerDefinition("Bjorn"){TemplateSpawnerName="Spawner_Troll",SetPatrolSpawnPoint=true},
            new CreatureSpawnerDefinition("BjornCub_bal"){TemplateSpawnerName="Spawner_Goblin",SetPatrolSpawnPoint=true},
            new CreatureSpawnerDefinition("TrollBrute_bal"){TemplateSpawnerName="Spawner_Troll",SetPatrolSpawnPoint=true},
            new CreatureSpawnerDefinition("Fenring_Brute_bal"){TemplateSpawnerName="Spawner_Fenring",SetPatrolSpawnPoint=true},
            new CreatureSpawnerDefinition("BlobAcid_bal"){TemplateSpawnerName="Spawner_Blob",SetPatrolSpawnPoint=true},
            new CreatureSpawnerDefinition("Wolf"){TemplateSpawnerName="Spawner_Boar",MaxLevel=3,MinLevel=1,SetPatrolSpawnPoint=true},
            new CreatureSpawnerDefinition("Ulv"){TemplateSpawnerName="Spawner_Boar",SetPatrolSpawnPoint=true},
            new CreatureSpawnerDefinition("GhostYagluth_bal"){TemplateSpawnerName="Spawner_Skeleton",SetPatrolSpawnPoint=true},
            new CreatureSpawnerDefinition("Ghost_bal"){TemplateSpawnerName="Spawner_Skeleton",SetPatrolSpawnPoint=true},
            new CreatureSpawnerDefinition("Ghost"){TemplateSpawnerName="Spawner_Skeleton",SetPatrolSpawnPoint=true},
            new CreatureSpawnerDefinition("Neck"){TemplateSpawnerName="Spawner_Boar",SetPatrolSpawnPoint=true},
            new CreatureSpawnerDefinition("goblin_skeleton_bal"){TemplateSpawnerName="Spawner_Skeleton",SetPatrolSpawnPoint=true}
        };
    }
}
