/*
 * Adds taming, feeding, naming and breeding to a creature that runs AnimalAI, and keeps that state
 * in the object's ZDO: the remaining taming time, the last feeding tick, the custom name, love
 * points and the pregnancy start tick. Awake caches sibling components, registers the rename and
 * feed RPCs, and starts two repeating timers. TamingUpdate counts the taming time down while the
 * animal is fed and calm. Procreate builds love points toward pregnancy and birth. Update keeps a
 * tamed animal's AnimalAI calm and steers a hungry animal toward nearby dropped food. The CopyFrom
 * methods seed these settings from vanilla Tameable, Procreation and MonsterAI components.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace SolriTia
{
    [DisallowMultipleComponent]
    public class AnimalAITamable : MonoBehaviour, Interactable, TextReceiver
    {
        /// <summary>
        /// Farthest distance a player may stand from the animal when hand-feeding in UseItem;
        /// beyond 15 units the item is not taken.
        /// </summary>
        private const float m_playerMaxDistance = 15f;
        /// <summary>
        /// Used both as the TamingUpdate period and as the seconds subtracted per call before
        /// boosts, so the countdown tracks real seconds.
        /// </summary>
        private const float m_tameDeltaTime = 3f;
        /// <summary>
        /// When set, Awake tames the character at start, and IsTamed reports true whatever
        /// Character says.
        /// </summary>
        public bool m_startsTamed;
        /// <summary>
        /// Throttles ApplyTamedAnimalAIState in Update to roughly five runs per second.
        /// </summary>
        private const float TamedAiMaintenanceInterval = 0.2f;
        /// <summary>
        /// Capacity of the shared overlap buffer; a result count that fills it may be truncated,
        /// which triggers the allocating fallback query.
        /// </summary>
        private const int ItemHitBufferSize = 128;
        /// <summary>
        /// Both RPC names are registered in Awake and must match on every peer that invokes them.
        /// </summary>
        private const string RPC_SetNameKey = "SolriTia_SetName";
        private const string RPC_FeedKey = "SolriTia_Feed";
        /// <summary>
        /// Ensures the RPC handlers are registered at most once per component instance.
        /// </summary>
        private bool m_rpcRegistered;

        /// <summary>
        /// Scratch list shared by all instances so DecreaseRemainingTime allocates nothing; it is
        /// cleared before each fill.
        /// </summary>
        private static readonly List<Player> s_nearbyPlayers = new List<Player>();
        private static readonly Collider[] s_itemHits = new Collider[ItemHitBufferSize];
        /// <summary>
        /// Layer mask for the "item" layer, resolved lazily; zero means it has not been looked up
        /// yet.
        /// </summary>
        private static int s_itemMask;

        /// <summary>
        /// These flags let the reflection handles below reach private instance members of AnimalAI
        /// and BaseAI.
        /// </summary>
        private static readonly BindingFlags Flags =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Any reflection handle may be null if the member is not found; every use below checks for
        /// null first.
        /// </summary>
        private static readonly FieldInfo FI_AnimalAI_Target =
            typeof(AnimalAI).GetField("m_target", Flags);
        private static readonly FieldInfo FI_AnimalAI_InDangerTimer =
            typeof(AnimalAI).GetField("m_inDangerTimer", Flags);
        private static readonly FieldInfo FI_BaseAI_AfraidOfFire =
            typeof(BaseAI).GetField("m_afraidOfFire", Flags);
        private static readonly FieldInfo FI_BaseAI_AvoidFire =
            typeof(BaseAI).GetField("m_avoidFire", Flags);
        private static readonly MethodInfo MI_BaseAI_SetAlerted =
            typeof(BaseAI).GetMethod("SetAlerted", Flags);

        /// <summary>
        /// Seconds after the last feeding during which the animal counts as fed; IsHungry compares
        /// elapsed network time against it.
        /// </summary>
        [Header("Tameable")]
        public float m_fedDuration = 30f;
        /// <summary>
        /// Full length of the taming countdown; also the default remaining time for a fresh ZDO and
        /// the denominator of the tameness percent.
        /// </summary>
        public float m_tamingTime = 1800f;
        /// <summary>
        /// Receives the ItemDrop that was eaten; from UseItem this is the drop prefab's component
        /// and may be null.
        /// </summary>
        public System.Action<ItemDrop> m_onConsumedItem;
        public EffectList m_tamedEffect = new EffectList();
        public EffectList m_sootheEffect = new EffectList();
        public EffectList m_petEffect = new EffectList();
        /// <summary>
        /// Radius in which players are checked for the TamingBoost status attribute.
        /// </summary>
        public float m_tamingSpeedMultiplierRange = 60f;
        /// <summary>
        /// Applied once per boosted player, so boosts compound: with two boosted players and a
        /// value of 2, a 3 s step removes 12 s.
        /// </summary>
        public float m_tamingBoostMultiplier = 2f;
        public bool m_nameBeforeText = true;
        public string m_tameText = "$hud_tamelove";

        [Header("Brivovel rules")]
        public bool m_canBeTamed = true;
        public bool m_canProcreateWild = true;
        /// <summary>
        /// Procreate runs only when both this flag and m_enableProcreation are set.
        /// </summary>
        public bool m_canProcreateTamed = true;

        [Header("Consume items")]
        public List<ItemDrop> m_consumeItems = new List<ItemDrop>();
        public float m_consumeRange = 2f;
        public float m_consumeSearchRange = 5f;
        /// <summary>
        /// Seconds between food searches in UpdateConsume; the current target is kept in between.
        /// </summary>
        public float m_consumeSearchInterval = 10f;
        public EffectList m_consumeItemEffects = new EffectList();

        [Header("Procreation")]
        public bool m_enableProcreation = true;
        /// <summary>
        /// Procreate period; the first call is delayed randomly between one and one and a half
        /// intervals, e.g. 10 to 15 s with the default, to stagger animals.
        /// </summary>
        public float m_updateInterval = 10f;
        public float m_totalCheckRange = 10f;
        /// <summary>
        /// Adults of this prefab plus offspring within m_totalCheckRange; at or above this count no
        /// love points are gained.
        /// </summary>
        public int m_maxCreatures = 4;
        public float m_partnerCheckRange = 3f;
        /// <summary>
        /// Per-attempt chance; the check returns when Random.value exceeds it, so 0.5 continues
        /// about half the time.
        /// </summary>
        public float m_pregnancyChance = 0.5f;
        public float m_pregnancyDuration = 10f;
        /// <summary>
        /// Number of successful Procreate passes needed before pregnancy starts.
        /// </summary>
        public int m_requiredLovePoints = 4;
        public GameObject m_offspring;
        public int m_minOffspringLevel;
        public float m_spawnOffset = 2f;
        /// <summary>
        /// When positive, the spawn offset is randomized between m_spawnOffset and this value.
        /// </summary>
        public float m_spawnOffsetMax;
        public bool m_spawnRandomDirection;
        /// <summary>
        /// If set, this prefab is counted as the partner and one in range is enough; otherwise at
        /// least two of the animal's own prefab are needed.
        /// </summary>
        public GameObject m_seperatePartner;
        /// <summary>
        /// Spawned instead of m_offspring when too few partners are in range at birth; its presence
        /// also lets Procreate proceed without partners.
        /// </summary>
        public GameObject m_noPartnerOffspring;
        public EffectList m_birthEffects = new EffectList();
        public EffectList m_loveEffects = new EffectList();

        [Header("AnimalAI bridge")]
        public bool m_disableFleeWhenTamed = true;
        public bool m_clearTargetWhenTamed = true;
        public bool m_clearAlertedWhenTamed = true;
        public bool m_disableAfraidOfFireWhenTamed;

        [Header("Naming")]
        public bool m_allowRename = true;
        /// <summary>
        /// Enforced in SetText and again in RPC_SetName, and passed to the text input dialog.
        /// </summary>
        public int m_maxNameLength = 10;

        private ZNetView m_nview;
        private Character m_character;
        private BaseAI m_baseAI;
        private AnimalAI m_animalAI;
        private Piece m_piece;
        /// <summary>
        /// Separates "looked up and found no Piece" from "not looked up yet", so EnsureComponents
        /// does not call GetComponent every frame for an absent Piece.
        /// </summary>
        private bool m_pieceLookupCompleted;
        /// <summary>
        /// Food item currently being approached; null when there is none.
        /// </summary>
        private ItemDrop m_consumeTarget;
        /// <summary>
        /// Seconds accumulated since the last food search.
        /// </summary>
        private float m_consumeSearchTimer;
        /// <summary>
        /// Time.time of the last successful pet, used for a one-second cooldown.
        /// </summary>
        private float m_lastPetTime;
        /// <summary>
        /// Time.time at which Update next runs the tamed-AI maintenance.
        /// </summary>
        private float m_nextTamedAiMaintenance;
        /// <summary>
        /// Network prefabs for this animal and its offspring, resolved through ZNetScene on the
        /// first Procreate that reaches them.
        /// </summary>
        private GameObject m_myPrefab;
        private GameObject m_offspringPrefab;

        /// <summary>
        /// Returns the existing adapter or adds one, so repeated calls never stack components.
        /// </summary>
        public static AnimalAITamable AddTo(GameObject go)
        {
            AnimalAITamable existing = go.GetComponent<AnimalAITamable>();
            return existing ? existing : go.AddComponent<AnimalAITamable>();
        }

        private void Awake()
        {
            // When several adapters exist, each one except the first destroys itself before
            // touching any state.
            AnimalAITamable[] adapters = GetComponents<AnimalAITamable>();
            if (adapters.Length > 1 && adapters[0] != this)
            {
                Destroy(this);
                return;
            }

            // RPCs and timers are set up only with a valid ZNetView; otherwise the component does
            // nothing beyond Update and start-tamed handling.
            CacheComponents();
            if (m_nview != null && m_nview.IsValid())
            {
                if (!m_rpcRegistered)
                {
                    m_rpcRegistered = true;
                    m_nview.Register<string>(RPC_SetNameKey, RPC_SetName);
                    m_nview.Register(RPC_FeedKey, RPC_Feed);
                }

                // Cancelling first keeps at most one schedule of each timer running.
                CancelInvoke("TamingUpdate");
                if (m_canBeTamed) InvokeRepeating("TamingUpdate", m_tameDeltaTime, m_tameDeltaTime);
                CancelInvoke("Procreate");
                if (m_enableProcreation && m_canProcreateTamed)
                {
                    InvokeRepeating("Procreate", Random.Range(m_updateInterval, m_updateInterval + m_updateInterval * 0.5f), m_updateInterval);
                }
            }

            // Start-tamed handling runs even without a valid network view.
            if (m_startsTamed && m_character)
            {
                m_character.SetTamed(true);
                OnBecomeTamed();
            }
        }

        private void Update()
        {
            EnsureComponents();
            // The IsTamed logic is inlined here; maintenance repeats every 0.2 s while tamed, not
            // just once at taming.
            if (m_disableFleeWhenTamed && ((m_character && m_character.IsTamed()) || m_startsTamed) && Time.time >= m_nextTamedAiMaintenance)
            {
                m_nextTamedAiMaintenance = Time.time + TamedAiMaintenanceInterval;
                ApplyTamedAnimalAIState();
            }

            // Runs every frame, but UpdateConsume returns early unless this peer owns the object
            // and the animal is hungry and calm.
            UpdateConsume(Time.deltaTime);
        }

        /// <summary>
        /// Public so callers can refresh references explicitly; it also marks the Piece lookup as
        /// done.
        /// </summary>
        public void CacheComponents()
        {
            m_nview = GetComponent<ZNetView>();
            m_character = GetComponent<Character>();
            m_baseAI = GetComponent<BaseAI>();
            m_animalAI = GetComponent<AnimalAI>();
            m_piece = GetComponent<Piece>();
            m_pieceLookupCompleted = true;
        }

        /// <summary>
        /// Refills any reference that is missing or destroyed (Unity null), so methods work even
        /// when called before Awake.
        /// </summary>
        private void EnsureComponents()
        {
            if (!m_nview) m_nview = GetComponent<ZNetView>();
            if (!m_character) m_character = GetComponent<Character>();
            if (!m_baseAI) m_baseAI = GetComponent<BaseAI>();
            if (!m_animalAI) m_animalAI = GetComponent<AnimalAI>();
            if (!m_pieceLookupCompleted)
            {
                m_piece = GetComponent<Piece>();
                m_pieceLookupCompleted = true;
            }
        }

        /// <summary>
        /// True if Character reports tamed or m_startsTamed is set.
        /// </summary>
        public bool IsTamed()
        {
            EnsureComponents();
            return (m_character && m_character.IsTamed()) || m_startsTamed;
        }

        /// <summary>
        /// The last feeding is stored as DateTime ticks of network time; 0 means never fed and
        /// counts as hungry. E.g. fed at time T with m_fedDuration 30, the animal is hungry once
        /// more than 30 s have passed. Without a valid view it reports not hungry.
        /// </summary>
        public bool IsHungry()
        {
            EnsureComponents();
            if (!m_nview || !m_nview.IsValid()) return false;
            ZDO zdo = m_nview.GetZDO();
            if (zdo == null) return false;
            long lastFeeding = zdo.GetLong(ZDOVars.s_tameLastFeeding, 0L);
            if (lastFeeding == 0L) return true;
            System.DateTime feedingTime = new System.DateTime(lastFeeding);
            return (ZNet.instance.GetTime() - feedingTime).TotalSeconds > m_fedDuration;
        }

        /// <summary>
        /// A stored custom name wins; otherwise it falls back to the Character name, then the Piece
        /// name, then the GameObject name, localized.
        /// </summary>
        public string GetName()
        {
            EnsureComponents();
            string fallbackName = m_character ? m_character.m_name : m_piece ? m_piece.m_name : gameObject.name;
            if (m_nview && m_nview.IsValid())
            {
                string customName = m_nview.GetZDO().GetString(ZDOVars.s_tamedName, "");
                if (!string.IsNullOrEmpty(customName)) return customName;
            }
            return Localization.instance.Localize(fallbackName);
        }

        /// <summary>
        /// Uses the custom name with rich-text tags stripped, or GetName when none is stored.
        /// </summary>
        public string GetHoverName()
        {
            string text = GetText();
            return !string.IsNullOrEmpty(text) ? text.RemoveRichTextTags() : GetName();
        }

        /// <summary>
        /// Priority is frightened, then hungry, then happy or in progress.
        /// </summary>
        public string GetStatusString()
        {
            EnsureComponents();
            if (m_baseAI && m_baseAI.IsAlerted()) return "$hud_tamefrightened";
            if (IsHungry()) return "$hud_tamehungry";
            return IsTamed() ? "$hud_tamehappy" : "$hud_tameinprogress";
        }

        /// <summary>
        /// Tamed animals show pet and rename prompts, with a different key hint for a gamepad in
        /// non-classic input mode. Untamed animals show wild or a tameness percent.
        /// </summary>
        public string GetHoverText()
        {
            EnsureComponents();
            if (!m_nview || !m_nview.IsValid()) return "";
            string result = GetName();
            if (IsTamed())
            {
                result += Localization.instance.Localize(" ( $hud_tame, " + GetStatusString() + " )");
                result += Localization.instance.Localize("\n[<color=yellow><b>$KEY_Use</b></color>] $hud_pet");
                if (m_allowRename)
                {
                    result += ZInput.IsNonClassicFunctionality() && ZInput.IsGamepadActive()
                        ? Localization.instance.Localize("\n[<color=yellow><b>$KEY_AltKeys + $KEY_Use</b></color>] $hud_rename")
                        : Localization.instance.Localize("\n[<color=yellow><b>$KEY_AltPlace + $KEY_Use</b></color>] $hud_rename");
                }
                return result;
            }

            if (!m_canBeTamed) return result + Localization.instance.Localize(" ( $hud_wild )");
            // E.g. with m_tamingTime 1800 and 450 s remaining, tameness is 75, shown as "75%".
            int tameness = GetTameness();
            return tameness <= 0
                ? result + Localization.instance.Localize(" ( $hud_wild, " + GetStatusString() + " )")
                : result + Localization.instance.Localize(" ( $hud_tameness  " + tameness + "%, " + GetStatusString() + " )");
        }

        /// <summary>
        /// Hold input is ignored. With alt and renaming allowed it returns true even when
        /// RequestRename does nothing because the animal is untamed. Petting has a one-second
        /// cooldown.
        /// </summary>
        public bool Interact(Humanoid user, bool hold, bool alt)
        {
            EnsureComponents();
            if (!m_nview || !m_nview.IsValid() || hold) return false;

            if (alt && m_allowRename)
            {
                RequestRename();
                return true;
            }

            if (!IsTamed() || Time.time - m_lastPetTime <= 1f) return false;

            m_lastPetTime = Time.time;
            m_petEffect.Create(transform.position, transform.rotation);
            string text = m_nameBeforeText ? GetHoverName() + " " + m_tameText : m_tameText;
            user.Message(MessageHud.MessageType.Center, text);
            return true;
        }

        /// <summary>
        /// Check order matters. Wrong food returns false, so other handlers may use the item. A fed
        /// or frightened animal gets a message and true without consuming anything. The item is
        /// removed from the inventory before feeding takes effect.
        /// </summary>
        public bool UseItem(Humanoid user, ItemDrop.ItemData item)
        {
            EnsureComponents();
            if (!m_canBeTamed) return false;
            if (!(m_nview && m_nview.IsValid()) || item == null) return false;
            if (!CanConsume(item)) return false;
            if (!IsHungry())
            {
                user.Message(MessageHud.MessageType.Center, GetHoverName() + " $hud_tamehappy");
                return true;
            }
            if (m_baseAI && m_baseAI.IsAlerted())
            {
                user.Message(MessageHud.MessageType.Center, GetHoverName() + " $hud_tamefrightened");
                return true;
            }
            if (Vector3.Distance(user.transform.position, transform.position) > m_playerMaxDistance) return false;
            if (!user.GetInventory().RemoveOneItem(item)) return false;

            // Passes the drop prefab's ItemDrop rather than the inventory data, so
            // m_onConsumedItem sees a prefab component or null.
            ItemDrop consumedItem = item.m_dropPrefab ? item.m_dropPrefab.GetComponent<ItemDrop>() : null;
            OnConsumedItem(consumedItem);
            return true;
        }

        /// <summary>
        /// Opens the text dialog with this component as receiver; the entered text comes back
        /// through SetText.
        /// </summary>
        private void RequestRename()
        {
            if (!IsTamed()) return;
            if (TextInput.instance != null) TextInput.instance.RequestText(this, "$hud_rename", m_maxNameLength);
        }

        /// <summary>
        /// Raw stored name; empty when none is set or the view is invalid.
        /// </summary>
        public string GetText()
        {
            EnsureComponents();
            if (!m_nview || !m_nview.IsValid()) return "";
            return m_nview.GetZDO().GetString(ZDOVars.s_tamedName, "");
        }

        /// <summary>
        /// Trims and truncates locally, then sends the name to the owner, which repeats the checks.
        /// E.g. "  Bartholomew  " with a limit of 10 becomes "Bartholome".
        /// </summary>
        public void SetText(string text)
        {
            EnsureComponents();
            if (!m_nview || !m_nview.IsValid()) return;
            if (text == null) text = "";
            text = text.Trim();
            if (text.Length > m_maxNameLength) text = text.Substring(0, m_maxNameLength);
            m_nview.InvokeRPC(RPC_SetNameKey, text);
        }

        /// <summary>
        /// Only the owner writes, and only for a tamed animal; an empty name clears the custom name
        /// so GetName falls back.
        /// </summary>
        private void RPC_SetName(long sender, string name)
        {
            EnsureComponents();
            if (!(m_nview && m_nview.IsValid() && m_nview.IsOwner()) || !IsTamed()) return;
            if (name == null) name = "";
            name = name.Trim();
            if (name.Length > m_maxNameLength) name = name.Substring(0, m_maxNameLength);
            m_nview.GetZDO().Set(ZDOVars.s_tamedName, name);
        }

        /// <summary>
        /// Progress happens only on the owner, for an untamed, fed and calm animal; each step that
        /// does not finish plays the soothe effect.
        /// </summary>
        private void TamingUpdate()
        {
            EnsureComponents();
            if (!m_canBeTamed) return;
            if (!(m_nview && m_nview.IsValid() && m_nview.IsOwner() && !IsTamed()) || IsHungry()) return;
            if (m_baseAI && m_baseAI.IsAlerted()) return;
            DecreaseRemainingTime(m_tameDeltaTime);
            if (GetRemainingTime() <= 0f) Tame();
            else m_sootheEffect.Create(transform.position, transform.rotation);
        }

        /// <summary>
        /// Marks the character tamed, applies the AI adjustments, plays the tamed effect and tells
        /// the closest player within 30 units.
        /// </summary>
        private void Tame()
        {
            EnsureComponents();
            if (!m_canBeTamed) return;
            if (Game.instance != null) Game.instance.IncrementPlayerStat(PlayerStatType.AnimalsTamed);
            if (!m_nview || !m_nview.IsValid() || !m_nview.IsOwner() || IsTamed() || !m_character) return;
            m_character.SetTamed(true);
            OnBecomeTamed();
            m_tamedEffect.Create(transform.position, transform.rotation);
            Player player = Player.GetClosestPlayer(transform.position, 30f);
            if (player) player.Message(MessageHud.MessageType.Center, m_character.m_name + " $hud_tamedone");
        }

        /// <summary>
        /// Runs once at taming: clears the alert and the AnimalAI target, and optionally turns off
        /// fire fear through reflection.
        /// </summary>
        private void OnBecomeTamed()
        {
            EnsureComponents();
            if (!m_baseAI) return;
            ForceSetAlerted(false);
            ClearAnimalTarget();
            if (m_disableAfraidOfFireWhenTamed)
            {
                TrySetField(FI_BaseAI_AfraidOfFire, m_baseAI, false);
                TrySetField(FI_BaseAI_AvoidFire, m_baseAI, false);
            }
        }

        /// <summary>
        /// Re-applied every maintenance tick so later changes to these private fields are
        /// overwritten again. The in-danger timer is set 0.1 s past m_timeToSafe.
        /// </summary>
        private void ApplyTamedAnimalAIState()
        {
            EnsureComponents();
            if (!m_animalAI) return;
            if (m_clearTargetWhenTamed)
            {
                ClearAnimalTarget();
                TrySetField(FI_AnimalAI_InDangerTimer, m_animalAI, m_animalAI.m_timeToSafe + 0.1f);
            }
            if (m_clearAlertedWhenTamed) ForceSetAlerted(false);
        }

        /// <summary>
        /// Writes null to AnimalAI's private target field when both the field handle and the AI
        /// exist.
        /// </summary>
        private void ClearAnimalTarget()
        {
            if (FI_AnimalAI_Target != null && m_animalAI)
                FI_AnimalAI_Target.SetValue(m_animalAI, null);
        }

        /// <summary>
        /// Skips the reflective call when the alert state already matches.
        /// </summary>
        private void ForceSetAlerted(bool alert)
        {
            if (MI_BaseAI_SetAlerted == null || !m_baseAI) return;
            if (m_baseAI.IsAlerted() == alert) return;
            MI_BaseAI_SetAlerted.Invoke(m_baseAI, new object[] { alert });
        }

        /// <summary>
        /// Does nothing when the field was not found or the instance is missing.
        /// </summary>
        private static void TrySetField(FieldInfo field, object instance, object value)
        {
            if (field != null && instance != null) field.SetValue(instance, value);
        }

        /// <summary>
        /// Clamp01 keeps the result between 0 and 100, and the cast truncates: with 1 s left of
        /// 1800, 99.94 becomes 99, not 100.
        /// </summary>
        private int GetTameness()
        {
            return (int)((1f - Mathf.Clamp01(GetRemainingTime() / m_tamingTime)) * 100f);
        }

        /// <summary>
        /// The owner stamps the time directly; other peers send the feed RPC so the owner writes it
        /// with its own network time.
        /// </summary>
        private void ResetFeedingTimer()
        {
            EnsureComponents();
            if (!m_nview || !m_nview.IsValid()) return;
            if (!m_nview.IsOwner())
            {
                m_nview.InvokeRPC(RPC_FeedKey);
                return;
            }
            m_nview.GetZDO().Set(ZDOVars.s_tameLastFeeding, ZNet.instance.GetTime().Ticks);
        }

        /// <summary>
        /// Ignored on peers that do not own the object.
        /// </summary>
        private void RPC_Feed(long sender)
        {
            EnsureComponents();
            if (!(m_nview && m_nview.IsValid() && m_nview.IsOwner())) return;
            m_nview.GetZDO().Set(ZDOVars.s_tameLastFeeding, ZNet.instance.GetTime().Ticks);
        }

        /// <summary>
        /// Remaining time never goes below zero, so TamingUpdate sees exactly 0 once taming
        /// completes.
        /// </summary>
        private void DecreaseRemainingTime(float time)
        {
            EnsureComponents();
            if (!m_nview || !m_nview.IsValid()) return;
            float remaining = GetRemainingTime();
            s_nearbyPlayers.Clear();
            Player.GetPlayersInRange(transform.position, m_tamingSpeedMultiplierRange, s_nearbyPlayers);
            foreach (Character player in s_nearbyPlayers)
            {
                if (player.GetSEMan().HaveStatusAttribute(StatusEffect.StatusAttribute.TamingBoost)) time *= m_tamingBoostMultiplier;
            }
            float updated = remaining - time;
            if (updated < 0f) updated = 0f;
            m_nview.GetZDO().Set(ZDOVars.s_tameTimeLeft, updated);
        }

        /// <summary>
        /// The default of m_tamingTime gives a fresh animal a full countdown; an invalid view
        /// yields 0.
        /// </summary>
        private float GetRemainingTime()
        {
            EnsureComponents();
            return !(m_nview && m_nview.IsValid()) ? 0f : m_nview.GetZDO().GetFloat(ZDOVars.s_tameTimeLeft, m_tamingTime);
        }

        /// <summary>
        /// Hunger is checked before ResetFeedingTimer, so the soothe effect plays only when the
        /// animal was hungry. The "consume" animation trigger follows.
        /// </summary>
        private void OnConsumedItem(ItemDrop item)
        {
            if (IsHungry())
            {
                Vector3 soothePos = m_character ? m_character.GetCenterPoint() : transform.position;
                m_sootheEffect.Create(soothePos, Quaternion.identity);
            }
            ResetFeedingTimer();
            m_onConsumedItem?.Invoke(item);
            m_consumeItemEffects.Create(transform.position, Quaternion.identity);
            if (m_character != null && m_character.m_zanim != null)
                m_character.m_zanim.SetTrigger("consume");
        }

        /// <summary>
        /// Returns true if any configured item has the same shared name; a null item or list gives
        /// false.
        /// </summary>
        public bool CanConsume(ItemDrop.ItemData item)
        {
            if (item == null || m_consumeItems == null) return false;
            foreach (ItemDrop consumeItem in m_consumeItems)
            {
                if (consumeItem && consumeItem.m_itemData.m_shared.m_name == item.m_shared.m_name)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The first search happens only after a full interval has accumulated. The target is kept
        /// between searches.
        /// </summary>
        private void UpdateConsume(float dt)
        {
            if (!(m_nview && m_nview.IsValid()) || !m_nview.IsOwner()) return;
            if (m_consumeItems == null || m_consumeItems.Count == 0) return;
            if (!IsHungry()) return;
            if (m_baseAI && m_baseAI.IsAlerted()) return;

            m_consumeSearchTimer += dt;
            if (m_consumeSearchTimer > m_consumeSearchInterval)
            {
                m_consumeSearchTimer = 0f;
                m_consumeTarget = FindClosestConsumableItem(m_consumeSearchRange);
            }

            if (!m_consumeTarget || !m_baseAI) return;
            // When MoveTo reports arrival within m_consumeRange, the animal must also face the
            // item within 20 degrees. If RemoveOne fails, the target stays and is tried again next
            // frame.
            if (m_baseAI.MoveTo(dt, m_consumeTarget.transform.position, m_consumeRange, false))
            {
                m_baseAI.LookAt(m_consumeTarget.transform.position);
                if (m_baseAI.IsLookingAt(m_consumeTarget.transform.position, 20f, false) && m_consumeTarget.RemoveOne())
                {
                    OnConsumedItem(m_consumeTarget);
                    m_consumeTarget = null;
                }
            }
        }

        /// <summary>
        /// Finds the nearest edible item on the item layer, counting only colliders with a
        /// rigidbody that carries an ItemDrop with a valid ZNetView. Only that nearest item is
        /// path-checked; if it has no path the result is null even if a farther item is reachable.
        /// </summary>
        private ItemDrop FindClosestConsumableItem(float maxRange)
        {
            EnsureComponents();
            if (s_itemMask == 0) s_itemMask = LayerMask.GetMask("item");
            int hits = Physics.OverlapSphereNonAlloc(transform.position, maxRange, s_itemHits, s_itemMask);
            Collider[] fallbackHits = null;
            // A full buffer may hide extra hits, so the allocating query is rerun to get them all.
            if (hits >= s_itemHits.Length)
            {
                fallbackHits = Physics.OverlapSphere(transform.position, maxRange, s_itemMask);
                hits = fallbackHits.Length;
            }

            ItemDrop closest = null;
            float closestSqr = float.PositiveInfinity;
            for (int i = 0; i < hits; i++)
            {
                Collider col = fallbackHits != null ? fallbackHits[i] : s_itemHits[i];
                if (col == null || !col.attachedRigidbody) continue;
                ItemDrop item = col.attachedRigidbody.GetComponent<ItemDrop>();
                if (!item) continue;
                ZNetView nview = item.GetComponent<ZNetView>();
                if (!nview || !nview.IsValid()) continue;
                if (!CanConsume(item.m_itemData)) continue;
                float sqrDist = (item.transform.position - transform.position).sqrMagnitude;
                if (!closest || sqrDist < closestSqr)
                {
                    closest = item;
                    closestSqr = sqrDist;
                }
            }
            return (closest && m_baseAI && m_baseAI.HavePath(closest.transform.position)) ? closest : null;
        }

        /// <summary>
        /// Guards come first. A pregnant animal only waits for the due time and gives birth.
        /// Otherwise a calm, fed animal passes a chance roll, a population cap and a partner check,
        /// then gains one love point.
        /// </summary>
        private void Procreate()
        {
            EnsureComponents();
            if (!m_enableProcreation || !m_canProcreateTamed) return;
            if (!(m_nview && m_nview.IsValid() && m_nview.IsOwner()) || m_nview.GetZDO() == null) return;
            if (ZNetScene.instance == null || ZNet.instance == null) return;
            if (!IsTamed()) return;
            if (m_offspring == null) return;

            // Resolved once by prefab name; both prefabs are needed for the instance counts and
            // the birth.
            if (m_offspringPrefab == null)
            {
                m_offspringPrefab = ZNetScene.instance.GetPrefab(Utils.GetPrefabName(m_offspring));
                m_myPrefab = ZNetScene.instance.GetPrefab(m_nview.GetZDO().GetPrefab());
            }
            if (m_offspringPrefab == null || m_myPrefab == null) return;

            if (IsPregnant())
            {
                if (!IsDue()) return;
                ResetPregnancy();
                SpawnOffspring(true);
                return;
            }

            if (m_baseAI && m_baseAI.IsAlerted()) return;
            if (IsHungry()) return;
            if (Random.value > m_pregnancyChance) return;

            // E.g. with m_maxCreatures 4, three matching instances in range allow another attempt,
            // and four stop it.
            int total = SpawnSystem.GetNrOfInstances(m_myPrefab, transform.position, m_totalCheckRange, false, false)
                + SpawnSystem.GetNrOfInstances(m_offspringPrefab, transform.position, m_totalCheckRange, false, false);
            if (total >= m_maxCreatures) return;

            GameObject partnerPrefab = m_seperatePartner ? m_seperatePartner : m_myPrefab;
            int partners = SpawnSystem.GetNrOfInstances(partnerPrefab, transform.position, m_partnerCheckRange, false, false);
            // With m_noPartnerOffspring set, the attempt goes ahead even without enough partners.
            if (!m_noPartnerOffspring && (!m_seperatePartner ? partners < 2 : partners < 1)) return;

            if (partners > 0 && m_loveEffects != null)
                m_loveEffects.Create(transform.position, transform.rotation);

            // E.g. with 4 required points, the fourth successful pass resets the count to 0 and
            // starts the pregnancy.
            int lovePoints = GetLovePoints() + 1;
            m_nview.GetZDO().Set(ZDOVars.s_lovePoints, lovePoints);
            if (lovePoints < m_requiredLovePoints) return;

            m_nview.GetZDO().Set(ZDOVars.s_lovePoints, 0);
            MakePregnant();
        }

        /// <summary>
        /// Counts partners again at birth and switches to m_noPartnerOffspring if too few are near.
        /// The newborn spawns opposite the chosen direction, which is behind the parent by default,
        /// and faces away from the parent's forward.
        /// </summary>
        private void SpawnOffspring(bool parentIsTamed)
        {
            GameObject prefab = m_offspringPrefab;
            if (m_noPartnerOffspring)
            {
                int partners = SpawnSystem.GetNrOfInstances(m_seperatePartner ? m_seperatePartner : m_myPrefab,
                    transform.position, m_partnerCheckRange, false, true);
                if (!m_seperatePartner ? partners < 2 : partners < 1) prefab = m_noPartnerOffspring;
            }

            Vector3 direction = transform.forward;
            if (m_spawnRandomDirection)
            {
                float angle = Random.Range(0f, Mathf.PI * 2f);
                direction = new Vector3(Mathf.Cos(angle), 0f, Mathf.Sin(angle));
            }
            float offset = m_spawnOffsetMax > 0f ? Random.Range(m_spawnOffset, m_spawnOffsetMax) : m_spawnOffset;
            GameObject spawned = Object.Instantiate(prefab, transform.position - direction * offset,
                Quaternion.LookRotation(-transform.forward, Vector3.up));
            Character character = spawned.GetComponent<Character>();
            // The offspring level is at least m_minOffspringLevel and at least the parent's level;
            // a non-character spawn gets it as item quality.
            int level = Mathf.Max(m_minOffspringLevel, m_character ? m_character.GetLevel() : m_minOffspringLevel);
            if (character)
            {
                character.SetTamed(parentIsTamed);
                character.SetLevel(level);
            }
            else
            {
                ItemDrop item = spawned.GetComponent<ItemDrop>();
                if (item) item.SetQuality(level);
            }
            m_birthEffects.Create(spawned.transform.position, Quaternion.identity);
        }

        /// <summary>
        /// Returns 0 when the view is invalid or no points are stored.
        /// </summary>
        public int GetLovePoints()
        {
            EnsureComponents();
            return (m_nview != null && m_nview.IsValid()) ? m_nview.GetZDO().GetInt(ZDOVars.s_lovePoints, 0) : 0;
        }

        /// <summary>
        /// Checks only flags, tameness, pregnancy and hunger; alertness, chance and population are
        /// left to Procreate.
        /// </summary>
        public bool ReadyForProcreation()
        {
            if (!m_enableProcreation || !m_canProcreateTamed) return false;
            if (!IsTamed()) return false;
            return !IsPregnant() && !IsHungry();
        }

        /// <summary>
        /// Stores the network time in ticks as the pregnancy start; ResetPregnancy writes 0, which
        /// IsPregnant reads as not pregnant.
        /// </summary>
        private void MakePregnant()
        {
            EnsureComponents();
            if (m_nview && m_nview.IsValid())
                m_nview.GetZDO().Set(ZDOVars.s_pregnant, ZNet.instance.GetTime().Ticks);
        }

        private void ResetPregnancy()
        {
            EnsureComponents();
            if (m_nview && m_nview.IsValid())
                m_nview.GetZDO().Set(ZDOVars.s_pregnant, 0L);
        }

        /// <summary>
        /// E.g. with m_pregnancyDuration 10, the birth happens on the first Procreate more than 10
        /// s after the stored start.
        /// </summary>
        private bool IsDue()
        {
            EnsureComponents();
            if (!(m_nview && m_nview.IsValid())) return false;
            long pregnancyStartTime = m_nview.GetZDO().GetLong(ZDOVars.s_pregnant, 0L);
            if (pregnancyStartTime == 0L) return false;
            System.DateTime pregnancyStart = new System.DateTime(pregnancyStartTime);
            return (ZNet.instance.GetTime() - pregnancyStart).TotalSeconds > m_pregnancyDuration;
        }

        private bool IsPregnant()
        {
            EnsureComponents();
            return m_nview != null && m_nview.IsValid() && m_nview.GetZDO().GetLong(ZDOVars.s_pregnant, 0L) > 0L;
        }

        /// <summary>
        /// Copies the taming settings field by field; a missing source leaves the current values in
        /// place.
        /// </summary>
        public void CopyFromTameable(Tameable tameable)
        {
            if (!tameable) return;
            m_fedDuration = tameable.m_fedDuration;
            m_tamingTime = tameable.m_tamingTime;
            m_startsTamed = tameable.m_startsTamed;
            m_tamedEffect = tameable.m_tamedEffect;
            m_sootheEffect = tameable.m_sootheEffect;
            m_petEffect = tameable.m_petEffect;
            m_tamingSpeedMultiplierRange = tameable.m_tamingSpeedMultiplierRange;
            m_tamingBoostMultiplier = tameable.m_tamingBoostMultiplier;
            m_nameBeforeText = tameable.m_nameBeforeText;
            m_tameText = tameable.m_tameText;
        }

        /// <summary>
        /// Copies the breeding settings; a missing source leaves the current values in place.
        /// </summary>
        public void CopyFromProcreation(Procreation procreation)
        {
            if (!procreation) return;
            m_updateInterval = procreation.m_updateInterval;
            m_totalCheckRange = procreation.m_totalCheckRange;
            m_maxCreatures = procreation.m_maxCreatures;
            m_partnerCheckRange = procreation.m_partnerCheckRange;
            m_pregnancyChance = procreation.m_pregnancyChance;
            m_pregnancyDuration = procreation.m_pregnancyDuration;
            m_requiredLovePoints = procreation.m_requiredLovePoints;
            m_offspring = procreation.m_offspring;
            m_minOffspringLevel = procreation.m_minOffspringLevel;
            m_spawnOffset = procreation.m_spawnOffset;
            m_spawnOffsetMax = procreation.m_spawnOffsetMax;
            m_spawnRandomDirection = procreation.m_spawnRandomDirection;
            m_seperatePartner = procreation.m_seperatePartner;
            m_noPartnerOffspring = procreation.m_noPartnerOffspring;
            m_birthEffects = procreation.m_birthEffects;
            m_loveEffects = procreation.m_loveEffects;
        }

        public void CopyFromMonsterAI(MonsterAI monsterAI)
        {
            if (!monsterAI) return;
            // Copies into a new list so later edits here do not change the source's list; a null
            // source list becomes empty.
            m_consumeItems = new List<ItemDrop>(monsterAI.m_consumeItems ?? new List<ItemDrop>());
            m_consumeRange = monsterAI.m_consumeRange;
            m_consumeSearchRange = monsterAI.m_consumeSearchRange;
            m_consumeSearchInterval = monsterAI.m_consumeSearchInterval;
            // The consume effects come from this object's own Humanoid, not from the source
            // prefab.
            Humanoid humanoid = GetComponent<Humanoid>();
            if (humanoid != null) m_consumeItemEffects = humanoid.m_consumeItemEffects;
        }

        /// <summary>
        /// Each copy ignores a missing component, so a source with only some of the three still
        /// works.
        /// </summary>
        public void CopyValuesFrom(GameObject sourcePrefab)
        {
            if (!sourcePrefab) return;
            CopyFromTameable(sourcePrefab.GetComponent<Tameable>());
            CopyFromProcreation(sourcePrefab.GetComponent<Procreation>());
            CopyFromMonsterAI(sourcePrefab.GetComponent<MonsterAI>());
        }

        /// <summary>
        /// Replaces the list and drops null or destroyed entries. A null array leaves the list
        /// empty, which disables foraging and hand feeding.
        /// </summary>
        public void SetConsumeItems(params ItemDrop[] items)
        {
            m_consumeItems = new List<ItemDrop>();
            if (items == null) return;
            foreach (ItemDrop item in items)
            {
                if (item)
                    m_consumeItems.Add(item);
            }
        }

        /// <summary>
        /// Always cancels first, then reschedules with a random first delay only when enabled,
        /// active, and backed by a valid network view.
        /// </summary>
        public void SetProcreationEnabled(bool enabled)
        {
            m_enableProcreation = enabled;
            CancelInvoke("Procreate");

            if (enabled && isActiveAndEnabled)
            {
                EnsureComponents();
                if (m_nview != null && m_nview.IsValid())
                {
                    InvokeRepeating("Procreate", Random.Range(m_updateInterval, m_updateInterval + m_updateInterval * 0.5f), m_updateInterval);
                }
            }
        }
    }
}
