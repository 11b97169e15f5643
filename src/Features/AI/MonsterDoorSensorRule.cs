/*
 * Holds the settings that MonsterDoorSensor.Configure copies onto a sensor.
 */
using System.Collections.Generic;

namespace SolriTia.Features.AI;

public sealed class MonsterDoorSensorRule
{
    public string[]? DoorPrefabNames;
    public string[]? AllowedMonsterPrefabNames;
    internal HashSet<string>? CompiledAllowedMonsterNames;

    /// <summary>
    /// Configure raises the radius to at least 0.5 and the interval to at least 0.1 on the sensor.
    /// </summary>
    public float DetectRadius = 2f;
    public float CheckInterval = 0.35f;

    public bool AllowOpening = true;
    public bool RespectPrivateArea = true;
    public bool MakeAttackTargetIfBlockedByWard = true;
    public bool IgnoreKeyedDoors = true;
    public bool RequireMonsterTarget = true;
    public bool RequireMovingOrFacingDoor = true;

    public float MinFacingDot = 0.35f;
}
