using System;
using System.Collections.Generic;
using UnityEngine;

public class Character : MonoBehaviour { public virtual void OnDestroy() {} public enum Faction { Players, AnimalsVeg, ForestMonsters, Undead, Demon, MountainMonsters, SeaMonsters, PlainsMonsters, Boss, MistlandsMonsters, Dverger, PlayerSpawned, TrainingDummy } }
public class Humanoid : Character { }
public class Player : Humanoid { }
public class BaseAI : MonoBehaviour { public static bool IsEnemy(Character a, Character b) => false; public Character FindEnemy() => null; }
public class MonsterAI : BaseAI { }
public class AnimalAI : BaseAI { }
public interface Interactable { }
public interface Hoverable { }
public interface TextReceiver { }
public class Tameable : MonoBehaviour, Interactable, TextReceiver { }
public class Procreation : MonoBehaviour { }
public class Growup : MonoBehaviour { [Serializable] public class GrownEntry { } }
public class EggGrow : MonoBehaviour { }
public class CharacterDrop : MonoBehaviour { [Serializable] public class Drop { } }
public class LevelEffects : MonoBehaviour { [Serializable] public class LevelSetup { } }
public class ZNetView : MonoBehaviour { }
public class ZNetScene : MonoBehaviour { }
public class ObjectDB : MonoBehaviour { public void CopyOtherDB(ObjectDB other) {} }
public class Game : MonoBehaviour { }
public class AudioMan : MonoBehaviour { }
public class Terminal : MonoBehaviour { public class ConsoleEventArgs {} public delegate void ConsoleEvent(ConsoleEventArgs args); public delegate List<string> ConsoleOptionsFetcher(); public class ConsoleCommand {} }
public class Localization { }
public class FejdStartup : MonoBehaviour { }
public class RandEventSystem : MonoBehaviour { public void StartRandomEvent() {} }
[Serializable] public class RandomEvent { }
public class SpawnSystem : MonoBehaviour { [Serializable] public class SpawnData { } }
public class SpawnSystemList : MonoBehaviour { }
public class CreatureSpawner : MonoBehaviour { }
public class SpawnArea : MonoBehaviour { [Serializable] public class SpawnData { } }
public class DropOnDestroyed : MonoBehaviour { }
[Serializable] public class DropTable { [Serializable] public struct DropData { } }
public class Container : MonoBehaviour, Interactable { }
public class Inventory { }
public class Door : MonoBehaviour, Interactable { }
public class StaticTarget : MonoBehaviour { }
public class Piece : StaticTarget { [Serializable] public class Requirement { } }
public class PieceTable : MonoBehaviour { }
public class WearNTear : MonoBehaviour { }
public class Destructible : MonoBehaviour { }
public class Sadle : MonoBehaviour, Interactable { }
public class ItemDrop : MonoBehaviour { [Serializable] public class ItemData { [Serializable] public class SharedData { } } }
[Serializable] public class Attack { }
public class StatusEffect : ScriptableObject { }
public class SE_Stats : StatusEffect { }
public class SEMan { }
public class Recipe : ScriptableObject { }
[Serializable] public class EffectList { [Serializable] public class EffectData { } }
public class FootStep : MonoBehaviour { [Serializable] public class StepEffect { } }
public class HitData { [Serializable] public struct DamageTypes { } [Serializable] public struct DamageModifiers { } public enum DamageModifier { Normal, Resistant, Weak, Immune, Ignore, VeryResistant, VeryWeak, SlightlyResistant, SlightlyWeak } }
public class ZDO { }
public struct ZDOID { }
public class ZNet : MonoBehaviour { }
public class ZNetPeer { }
public class ZDOMan { }
public static class ZDOVars { }
public class ZSyncAnimation : MonoBehaviour { }
public class MessageHud : MonoBehaviour { }
public class GameCamera : MonoBehaviour { }
public class EnvMan : MonoBehaviour { }
public class WorldGenerator { }
public class ZoneSystem : MonoBehaviour { }
public class PrivateArea : MonoBehaviour { }
public class Heightmap : MonoBehaviour { [Flags] public enum Biome { None=0, Meadows=1, Swamp=2, Mountain=4, BlackForest=8, Plains=16, AshLands=32, DeepNorth=64, Ocean=256, Mistlands=512, All=895 } [Flags] public enum BiomeArea { Edge=1, Median=2, Everything=3 } }
public static class Utils { }
public static class StringExtensionMethods { }
public enum GlobalKeys { NoMap }
public enum PlayerStatType { Tames, AnimalsTamed }
public static class ZInput { }
public class TextInput : MonoBehaviour { }
public class CharacterAnimEvent : MonoBehaviour { }
public class MineRock : MonoBehaviour { }
public class MineRock5 : MonoBehaviour { }
public class Pickable : MonoBehaviour { }
public class Projectile : MonoBehaviour { }
public class InstanceRenderer : MonoBehaviour { }
