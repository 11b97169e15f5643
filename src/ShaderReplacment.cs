/*
 * Swaps placeholder shaders on prefab materials for real shaders that are loaded at runtime, and
 * carries each material's settings across to the new shader. Callers register prefabs through
 * Replace, which walks every renderer, including inactive ones, and records their materials. A
 * material whose shader name starts with "Brivovel/" also gets a snapshot of its properties, taken
 * while that placeholder is still assigned. RunMaterialFix then rebuilds a name-keyed shader cache
 * and maps each placeholder name to an ordered list of target names. It assigns the first loaded
 * target that is supported and has passes, then restores compatible properties, keywords, queue
 * and GI settings from the snapshot. All state is static and shared, so registration must come
 * before a fix run, and each Clear method resets a different subset of that state.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Rendering;

namespace SolriTia
{
    public static class ShaderReplacment
    {
        /// <summary>
        /// Prefabs passed to Replace, kept once each in call order. Nothing in this class reads the
        /// list back.
        /// </summary>
        public static readonly List<GameObject> prefabsToReplaceShader = new List<GameObject>();
        /// <summary>
        /// Every distinct material seen on a registered prefab, in first-seen order. The list
        /// includes materials with no placeholder shader, and RunMaterialFix walks it by index.
        /// </summary>
        public static readonly List<Material> materialsInPrefabs = new List<Material>();
        /// <summary>
        /// Public list of shaders that were put into the cache or registered as trusted. Entries
        /// are compared by reference, so each shader object appears at most once.
        /// RefreshShaderCache empties and refills it.
        /// </summary>
        public static readonly List<Shader> shaders = new List<Shader>();

        /// <summary>
        /// Turns on general per-step logging for registration, cache rebuilds, repairs and rejected
        /// shaders.
        /// </summary>
        public static bool debug = false;
        /// <summary>
        /// When set, TryApplyTargetShader logs a one-time property comparison for each
        /// placeholder-to-target pair before swapping.
        /// </summary>
        public static bool debugShaderDifferences = false;
        /// <summary>
        /// Also lists properties that only the target shader declares. It only matters while the
        /// differences analysis is running.
        /// </summary>
        public static bool debugTargetOnlyProperties = false;
        /// <summary>
        /// Logs the scored candidate list whenever more than one loaded shader object carries the
        /// name being resolved.
        /// </summary>
        public static bool debugShaderCollisions = false;
        /// <summary>
        /// Cap on per-property warnings for one analysed pair. A value of zero or less suppresses
        /// them, but the summary line is still written.
        /// </summary>
        public static int maxDifferenceLogsPerShaderPair = 20;
        /// <summary>
        /// Cutoff used for a known cutout shader when neither the snapshot nor other loaded
        /// materials give a usable value. It is clamped to 0..1 when applied.
        /// </summary>
        public static float fallbackCutoff = 0.5f;

        /// <summary>
        /// Target shader name to chosen shader. It is filled by RefreshShaderCache and by lazy
        /// lookups in GetShaderByName. Failed lookups are never stored, so a name that does not
        /// resolve is searched again on every request.
        /// </summary>
        private static readonly Dictionary<string, Shader> ShaderCache =
            new Dictionary<string, Shader>(StringComparer.Ordinal);

        /// <summary>
        /// Shaders pinned to a name by RegisterTrustedShader. These win over any evidence-based
        /// choice. They survive RefreshShaderCache and ClearRegisteredMaterials, and only
        /// RemoveTrustedShader or Clear drops them.
        /// </summary>
        private static readonly Dictionary<string, Shader> TrustedShaderOverrides =
            new Dictionary<string, Shader>(StringComparer.Ordinal);

        /// <summary>
        /// Latest scored candidate list for each resolved name, sorted highest score first, written
        /// by ResolveShaderByEvidence.
        /// </summary>
        private static readonly Dictionary<string, List<ShaderEvidence>> LastShaderEvidence =
            new Dictionary<string, List<ShaderEvidence>>(StringComparer.Ordinal);

        /// <summary>
        /// Identity set that keeps materialsInPrefabs free of duplicates when the same material is
        /// shared by several renderers or prefabs.
        /// </summary>
        private static readonly HashSet<Material> RegisteredMaterials =
            new HashSet<Material>(MaterialReferenceComparer.Instance);

        /// <summary>
        /// Materials whose most recent fix pass ended with a usable target shader. Failed passes
        /// remove them again.
        /// </summary>
        private static readonly HashSet<Material> SuccessfullyProcessedMaterials =
            new HashSet<Material>(MaterialReferenceComparer.Instance);

        /// <summary>
        /// Placeholder name and original snapshot for each managed material. This entry is what
        /// lets later runs still know a material's placeholder after its shader has been swapped
        /// away.
        /// </summary>
        private static readonly Dictionary<Material, MaterialRegistration> MaterialRegistrations =
            new Dictionary<Material, MaterialRegistration>(MaterialReferenceComparer.Instance);

        /// <summary>
        /// Median cutoff for each target shader, keyed by instance id. A stored 0 means no usable
        /// reference value was found, and it stays cached until a refresh clears it.
        /// </summary>
        private static readonly Dictionary<int, float> ReferenceCutoffCache = new Dictionary<int, float>();
        /// <summary>
        /// Keys of the form "placeholder -&gt; target", so each pair is analysed at most once until
        /// a reset.
        /// </summary>
        private static readonly HashSet<string> AnalysedShaderPairs =
            new HashSet<string>(StringComparer.Ordinal);

        /// <summary>
        /// Target shader names that are always treated as alpha-cutout, whether or not the naming
        /// rule in IsCutoutTarget would match them.
        /// </summary>
        private static readonly HashSet<string> KnownCutoutShaderNames = new HashSet<string>(StringComparer.Ordinal)
        {
            "Custom/Grass",
            "Custom/Vegetation",
            "Custom/Piece",
            "Custom/Player",
            "Custom/Rug",
            "Custom/Creature",
            "Custom/Yggdrasil",
            "Custom/Yggdrasil_root",
            "Custom/AlphaParticle"
        };

        /// <summary>
        /// Blend, surface and clip properties that are not copied from the snapshot when the target
        /// is a cutout shader. This keeps placeholder blend settings from overriding the target's
        /// own cutout setup.
        /// </summary>
        private static readonly HashSet<string> RenderStatePropertyNames = new HashSet<string>(StringComparer.Ordinal)
        {
            "_Mode",
            "_Surface",
            "_Blend",
            "_SrcBlend",
            "_DstBlend",
            "_ZWrite",
            "_AlphaClip",
            "_AlphaClipThreshold"
        };

        /// <summary>
        /// Threshold below which a float counts as zero. With it, a cutoff of 0.00005 is treated as
        /// missing, while 0.001 is treated as set.
        /// </summary>
        private const float MeaningfulFloatEpsilon = 0.0001f;

        /// <summary>
        /// Registers a prefab and its materials for later fixing. It does nothing on a dedicated
        /// server or for a null object, so no material is registered in either case.
        /// </summary>
        public static void Replace(GameObject gameObject)
        {
            if (IsDedicatedServer())
                return;

            if (gameObject == null)
                return;

            if (!prefabsToReplaceShader.Contains(gameObject))
                prefabsToReplaceShader.Add(gameObject);

            CollectMaterialsFromPrefab(gameObject);
        }

        /// <summary>
        /// Only collects and registers materials. Registering also enables instancing on each one.
        /// </summary>
        public static void GetMaterialsInPrefab(GameObject gameObject)
        {
            CollectMaterialsFromPrefab(gameObject);
        }

        /// <summary>
        /// Gets its instancing effect through registration, because RegisterMaterial sets
        /// enableInstancing on every non-null material it is given.
        /// </summary>
        public static void ForceEnableGpuInstancing(GameObject gameObject)
        {
            if (gameObject == null)
                return;

            CollectMaterialsFromPrefab(gameObject);
        }

        /// <summary>
        /// Only rebuilds the cache from objects that are already loaded. It does no loading itself.
        /// </summary>
        public static void LoadShadersFromBundles()
        {
            RefreshShaderCache();
        }

        public static void getMeShaders()
        {
            LoadShadersFromBundles();
        }

        /// <summary>
        /// Clears the derived caches and re-resolves every target name that any registered
        /// placeholder can map to. Trusted overrides are put back first. A later evidence result
        /// for the same name overwrites the entry, but for a trusted name that result is the
        /// trusted shader again.
        /// </summary>
        public static void RefreshShaderCache()
        {
            ShaderCache.Clear();
            shaders.Clear();
            LastShaderEvidence.Clear();
            ReferenceCutoffCache.Clear();

            foreach (KeyValuePair<string, Shader> trustedShader in TrustedShaderOverrides)
            {
                if (trustedShader.Value == null)
                    continue;

                ShaderCache[trustedShader.Key] = trustedShader.Value;
                AddPublicShaderReference(trustedShader.Value);
            }

            // Union of the candidate names for all registered placeholders, so only names some
            // material could need are resolved.
            HashSet<string> targetShaderNames = CollectRegisteredTargetShaderNames();

            foreach (string targetShaderName in targetShaderNames)
            {
                Shader selectedShader = ResolveShaderByEvidence(targetShaderName);
                // Unresolved names are skipped and stay out of the cache. GetShaderByName will try
                // them again lazily.
                if (selectedShader == null)
                    continue;

                ShaderCache[targetShaderName] = selectedShader;
                AddPublicShaderReference(selectedShader);
            }

            if (debug)
            {
                Debug.Log(
                    "[BrivovelShaderReplacement] Shader cache rebuilt. " +
                    $"targets={targetShaderNames.Count}, resolved={ShaderCache.Count}, " +
                    $"trustedOverrides={TrustedShaderOverrides.Count}");
            }
        }

        /// <summary>
        /// Uses the shader's own name as the key. Blank or null names are ignored.
        /// </summary>
        public static void RegisterTrustedShader(Shader shader)
        {
            if (shader == null || string.IsNullOrWhiteSpace(shader.name))
                return;

            RegisterTrustedShader(shader.name, shader);
        }

        /// <summary>
        /// Pins a shader to a trimmed name and updates the cache and the public list at once, so it
        /// takes effect without a refresh.
        /// </summary>
        public static void RegisterTrustedShader(string shaderName, Shader shader)
        {
            if (shader == null || string.IsNullOrWhiteSpace(shaderName))
                return;

            // Trimmed here so that " Custom/Grass " and "Custom/Grass" land on the same key used
            // by lookups.
            string normalizedName = shaderName.Trim();
            TrustedShaderOverrides[normalizedName] = shader;
            ShaderCache[normalizedName] = shader;
            AddPublicShaderReference(shader);

            if (debug)
            {
                Debug.Log(
                    "[BrivovelShaderReplacement] Explicit trusted shader: " +
                    $"'{normalizedName}', instanceID={SafeGetInstanceId(shader)}, " +
                    $"passes={SafeGetPassCount(shader)}, properties={SafeGetPropertyCount(shader)}");
            }
        }

        /// <summary>
        /// Unpins a name and drops its cache entry. The shader stays in the public shaders list
        /// until the next refresh.
        /// </summary>
        public static void RemoveTrustedShader(string shaderName)
        {
            if (string.IsNullOrWhiteSpace(shaderName))
                return;

            string normalizedName = shaderName.Trim();
            TrustedShaderOverrides.Remove(normalizedName);
            ShaderCache.Remove(normalizedName);
        }

        /// <summary>
        /// Lookup order is trusted override, then cache, then a full evidence scan of loaded
        /// objects. Only a non-null scan result is cached. Blank names return null.
        /// </summary>
        public static Shader GetShaderByName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return null;

            string normalizedName = name.Trim();

            if (TrustedShaderOverrides.TryGetValue(normalizedName, out Shader trustedShader) &&
                trustedShader != null)
            {
                return trustedShader;
            }

            if (ShaderCache.TryGetValue(normalizedName, out Shader cachedShader) &&
                cachedShader != null)
            {
                return cachedShader;
            }

            // This path scans all loaded materials, renderers and shaders, so uncached misses are
            // the expensive case.
            Shader resolved = ResolveShaderByEvidence(normalizedName);
            if (resolved != null)
            {
                ShaderCache[normalizedName] = resolved;
                AddPublicShaderReference(resolved);
            }

            return resolved;
        }

        public static Shader findShader(string name)
        {
            return GetShaderByName(name);
        }

        /// <summary>
        /// Main repair pass over every registered material. Each material is either swapped to its
        /// resolved target or, if it already uses that target, has its cutout state rechecked.
        /// Materials with no placeholder registration are counted as unmanaged and left alone. The
        /// counters only feed the debug summary.
        /// </summary>
        public static void RunMaterialFix()
        {
            if (IsDedicatedServer())
                return;

            // Rebuilding the cache first means most target lookups below hit cached entries
            // instead of rescanning.
            RefreshShaderCache();

            // The count is taken once, so materials registered while this loop runs would wait for
            // the next pass.
            int registeredCount = materialsInPrefabs.Count;
            int replaced = 0;
            int alreadyExact = 0;
            int waitingForShader = 0;
            int unmanaged = 0;
            int invalid = 0;
            int cutoutRepairs = 0;

            for (int index = 0; index < registeredCount; index++)
            {
                Material material = materialsInPrefabs[index];

                // A destroyed material compares equal to null under Unity's equality, so it lands
                // here as invalid.
                if (material == null)
                {
                    invalid++;
                    continue;
                }

                material.enableInstancing = true;

                // Fails for a material whose current shader is not a placeholder and which has
                // never been registered. A material that was already swapped still passes, because
                // its registration is kept.
                if (!TryGetOrCreateMaterialRegistration(material, out MaterialRegistration registration))
                {
                    unmanaged++;
                    continue;
                }

                // Uses the original placeholder name, not the current shader, so the same
                // candidate list is produced on every run.
                if (!TryResolveTargetShader(
                    registration.OriginalDummyShaderName,
                    out Shader targetShader,
                    out string selectedTargetName))
                {
                    SuccessfullyProcessedMaterials.Remove(material);
                    waitingForShader++;
                    continue;
                }

                // Compared by reference, because several shader objects can share one name and
                // only the chosen one counts as correct.
                bool shaderAlreadyCorrect = ReferenceEquals(material.shader, targetShader);

                if (!shaderAlreadyCorrect)
                {
                    if (!TryApplyTargetShader(
                        material,
                        registration,
                        targetShader,
                        selectedTargetName,
                        out bool cutoffRepaired))
                    {
                        SuccessfullyProcessedMaterials.Remove(material);
                        waitingForShader++;
                        continue;
                    }

                    if (cutoffRepaired)
                        cutoutRepairs++;

                    replaced++;
                }
                else
                {
                    // An already-swapped material can have lost its cutoff or queue since the last
                    // pass, so the cutout check runs again here.
                    if (RepairCutoutState(
                        material,
                        registration.OriginalSnapshot,
                        targetShader))
                    {
                        cutoutRepairs++;
                    }

                    material.enableInstancing = true;
                    alreadyExact++;
                }

                SuccessfullyProcessedMaterials.Add(material);
            }

            if (debug)
            {
                Debug.Log(
                    "[BrivovelShaderReplacement] Material fix finished. " +
                    $"registered={registeredCount}, " +
                    $"replaced/repairedShader={replaced}, " +
                    $"alreadyExact={alreadyExact}, " +
                    $"cutoutRepairs={cutoutRepairs}, " +
                    $"waitingForShader={waitingForShader}, unmanaged={unmanaged}, invalid={invalid}");
            }
        }

        public static void runMaterialFix()
        {
            RunMaterialFix();
        }

        /// <summary>
        /// Clears the processed set, analysed pairs, shader cache and cutoff medians before a
        /// normal run. This makes every material be re-evaluated and the differences analysis log
        /// again.
        /// </summary>
        public static void ForceRefreshAndRunMaterialFix()
        {
            if (IsDedicatedServer())
                return;

            SuccessfullyProcessedMaterials.Clear();
            AnalysedShaderPairs.Clear();
            ShaderCache.Clear();
            ReferenceCutoffCache.Clear();

            RunMaterialFix();
        }

        public static void RepairAllRegisteredMaterials()
        {
            ForceRefreshAndRunMaterialFix();
        }

        /// <summary>
        /// Forgets all prefabs, materials, registrations and derived caches, but keeps trusted
        /// overrides and the public shaders list.
        /// </summary>
        public static void ClearRegisteredMaterials()
        {
            prefabsToReplaceShader.Clear();
            materialsInPrefabs.Clear();
            RegisteredMaterials.Clear();
            MaterialRegistrations.Clear();
            SuccessfullyProcessedMaterials.Clear();
            ShaderCache.Clear();
            LastShaderEvidence.Clear();
            ReferenceCutoffCache.Clear();
            AnalysedShaderPairs.Clear();
        }

        /// <summary>
        /// Lets the next run re-log shader analyses without dropping any registrations.
        /// </summary>
        public static void ResetProcessedMaterials()
        {
            SuccessfullyProcessedMaterials.Clear();
            AnalysedShaderPairs.Clear();
        }

        /// <summary>
        /// Forces a candidate log for every registered target name. It updates the stored evidence
        /// but not the shader cache.
        /// </summary>
        public static void DiagnoseRegisteredShaderCollisions()
        {
            HashSet<string> targetShaderNames = CollectRegisteredTargetShaderNames();

            foreach (string targetShaderName in targetShaderNames)
            {
                ResolveShaderByEvidence(targetShaderName, forceDiagnosticLog: true);
            }
        }

        /// <summary>
        /// Walks renderers on inactive children too, because the true argument includes inactive
        /// objects, and registers every shared material slot. InstanceRenderer components add their
        /// m_material.
        /// </summary>
        private static void CollectMaterialsFromPrefab(GameObject gameObject)
        {
            if (gameObject == null)
                return;

            Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>(true);

            if (renderers != null)
            {
                foreach (Renderer renderer in renderers)
                {
                    if (renderer == null)
                    {
                        continue;
                    }

                    // Shared materials are the asset-level instances, so edits here affect every
                    // user of the prefab's material rather than a per-renderer copy.
                    Material[] materials = renderer.sharedMaterials;

                    if (materials == null)
                    {
                        continue;
                    }

                    foreach (Material material in materials)
                        RegisterMaterial(material);
                }
            }

            InstanceRenderer[] instanceRenderers = gameObject.GetComponentsInChildren<InstanceRenderer>(true);

            if (instanceRenderers != null)
            {
                foreach (InstanceRenderer instanceRenderer in instanceRenderers)
                {
                    if (instanceRenderer == null)
                    {
                        continue;
                    }

                    RegisterMaterial(instanceRenderer.m_material);
                }
            }
        }

        /// <summary>
        /// The identity set means a material shared by many renderers enters the list once. The
        /// registration attempt still runs each time, but it returns early once an entry exists.
        /// </summary>
        private static void RegisterMaterial(Material material)
        {
            if (material == null)
                return;

            material.enableInstancing = true;

            if (RegisteredMaterials.Add(material))
                materialsInPrefabs.Add(material);

            TryGetOrCreateMaterialRegistration(material, out _);
        }

        /// <summary>
        /// Returns a stored registration if one exists. Otherwise it creates one, but only when the
        /// material currently uses a placeholder shader. Creation snapshots the material
        /// immediately, because after the swap the placeholder's property values could no longer be
        /// read through the old shader's property list.
        /// </summary>
        private static bool TryGetOrCreateMaterialRegistration(
            Material material,
            out MaterialRegistration registration)
        {
            registration = null;

            if (material == null)
                return false;

            // A registration whose placeholder name is empty does not count as found here, so the
            // code below rebuilds it.
            if (MaterialRegistrations.TryGetValue(material, out registration) &&
                registration != null &&
                !string.IsNullOrEmpty(registration.OriginalDummyShaderName))
            {
                return true;
            }

            Shader currentShader = material.shader;
            if (currentShader == null)
                return false;

            string dummyShaderName = currentShader.name;
            if (!IsDummyShader(dummyShaderName))
                return false;

            registration = new MaterialRegistration
            {
                OriginalDummyShaderName = dummyShaderName,
                OriginalSnapshot = CaptureMaterial(material)
            };

            MaterialRegistrations[material] = registration;

            if (debug)
            {
                float cutoff = GetSnapshotFloat(
                    registration.OriginalSnapshot,
                    "_Cutoff",
                    float.NaN);

                Debug.Log(
                    $"[BrivovelShaderReplacement] Registered material '{material.name}', " +
                    $"dummy='{dummyShaderName}', " +
                    $"properties={registration.OriginalSnapshot.Properties.Count}, " +
                    $"cutoff={(float.IsNaN(cutoff) ? "<missing>" : cutoff.ToString("0.####"))}, " +
                    $"queue={registration.OriginalSnapshot.RenderQueue}");
            }

            return true;
        }

        /// <summary>
        /// A placeholder is recognised only by the case-sensitive "Brivovel/" prefix.
        /// </summary>
        private static bool IsDummyShader(string shaderName)
        {
            return !string.IsNullOrEmpty(shaderName) &&
                shaderName.StartsWith("Brivovel/", StringComparison.Ordinal);
        }

        /// <summary>
        /// Builds the ordered target names to try for one placeholder, most specific first. For
        /// example, "Brivovel/Particles/Standard Unlit" gives "Particles/Standard Unlit2", then
        /// "Particles/Standard Unlit", then "Custom/Particles/Standard Unlit". A plain
        /// "Brivovel/Grass" gives only "Custom/Grass". The order matters, because
        /// TryResolveTargetShader takes the first usable name.
        /// </summary>
        private static List<string> GetTargetShaderCandidates(string oldShaderName)
        {
            List<string> candidates = new List<string>();

            if (string.IsNullOrEmpty(oldShaderName))
                return candidates;

            string shaderNameWithoutPrefix = oldShaderName;
            if (shaderNameWithoutPrefix.StartsWith("Brivovel/", StringComparison.Ordinal))
                shaderNameWithoutPrefix = shaderNameWithoutPrefix.Substring("Brivovel/".Length);

            // The part after a leading "Particles/", which the specific rules below reuse under
            // their own prefixes.
            string tailAfterParticles = RemovePrefix(shaderNameWithoutPrefix, "Particles/");

            // A "Tess Bumped" name also contains "Bumped", so it gets both blocks. The duplicate
            // names from the second block are dropped by AddCandidate.
            if (ContainsOrdinalIgnoreCase(shaderNameWithoutPrefix, "Tess Bumped"))
            {
                AddCandidate(candidates, "Lux Lit Particles/ Tess Bumped");
                AddCandidate(candidates, "Lux Lit Particles/Tess Bumped");
                AddCandidate(candidates, "Lux Lit Particles/" + tailAfterParticles);
            }

            if (ContainsOrdinalIgnoreCase(shaderNameWithoutPrefix, "Bumped"))
            {
                AddCandidate(candidates, "Lux Lit Particles/ Bumped");
                AddCandidate(candidates, "Lux Lit Particles/Bumped");
                AddCandidate(candidates, "Lux Lit Particles/" + tailAfterParticles);
            }

            // For "Particles/Standard Surface2" the tail becomes "Standard Surface", so the last
            // add duplicates the first and is skipped. The list is then "Particles/Standard
            // Surface" followed by "Particles/Standard Surface2".
            if (ContainsOrdinalIgnoreCase(shaderNameWithoutPrefix, "Standard Surface"))
            {
                AddCandidate(candidates, "Particles/Standard Surface");
                AddCandidate(candidates, "Particles/Standard Surface2");

                string surfaceTail = tailAfterParticles;
                if (ContainsOrdinalIgnoreCase(surfaceTail, "Standard Surface2"))
                {
                    surfaceTail = ReplaceOrdinalIgnoreCase(
                        surfaceTail,
                        "Standard Surface2",
                        "Standard Surface");
                }

                AddCandidate(candidates, "Particles/" + surfaceTail);
            }

            // The unlit rule goes the other way from the surface rule and prefers the "2" variant.
            // A tail "Standard Unlit" becomes "Standard Unlit2", and a tail that already has "2"
            // is left as is.
            if (ContainsOrdinalIgnoreCase(shaderNameWithoutPrefix, "Standard Unlit"))
            {
                AddCandidate(candidates, "Particles/Standard Unlit2");
                AddCandidate(candidates, "Particles/Standard Unlit");

                string unlitTail = tailAfterParticles;
                if (!ContainsOrdinalIgnoreCase(unlitTail, "Standard Unlit2"))
                {
                    unlitTail = ReplaceOrdinalIgnoreCase(
                        unlitTail,
                        "Standard Unlit",
                        "Standard Unlit2");
                }

                AddCandidate(candidates, "Particles/" + unlitTail);
            }

            // The generic fallback mirrors the placeholder path under "Custom/" and is always the
            // last candidate.
            AddCandidate(candidates, "Custom/" + shaderNameWithoutPrefix);

            return candidates;
        }

        /// <summary>
        /// Trims and de-duplicates so that the first position of a name is the one that counts.
        /// Blank names are dropped.
        /// </summary>
        private static void AddCandidate(List<string> candidates, string shaderName)
        {
            if (string.IsNullOrWhiteSpace(shaderName))
                return;

            string normalizedName = shaderName.Trim();

            if (!candidates.Contains(normalizedName))
                candidates.Add(normalizedName);
        }

        /// <summary>
        /// Walks the candidates in order and returns the first one whose lookup passes
        /// IsUsableTargetShader. When none passes, both outputs stay null and the caller counts the
        /// material as waiting.
        /// </summary>
        private static bool TryResolveTargetShader(
            string oldShaderName,
            out Shader targetShader,
            out string selectedTargetName)
        {
            targetShader = null;
            selectedTargetName = null;

            List<string> candidates = GetTargetShaderCandidates(oldShaderName);

            foreach (string candidate in candidates)
            {
                Shader candidateShader = GetShaderByName(candidate);

                if (!IsUsableTargetShader(candidateShader, candidate))
                    continue;

                targetShader = candidateShader;
                selectedTargetName = candidate;
                return true;
            }

            if (debug)
            {
                Debug.LogWarning(
                    $"[BrivovelShaderReplacement] No trusted target shader for dummy '{oldShaderName}'. " +
                    $"Checked: {string.Join(", ", candidates)}");
            }

            return false;
        }

        /// <summary>
        /// The shader's own name must equal the candidate exactly. A trusted override registered
        /// under a different key than its shader's name is therefore rejected here. Unsupported
        /// shaders and shaders with no passes are rejected too, since assigning them would not
        /// render.
        /// </summary>
        private static bool IsUsableTargetShader(Shader shader, string expectedName)
        {
            if (shader == null)
                return false;

            if (!string.Equals(shader.name, expectedName, StringComparison.Ordinal))
            {
                return false;
            }

            if (!SafeGetIsSupported(shader))
            {
                if (debug)
                {
                    Debug.LogWarning(
                        $"[BrivovelShaderReplacement] Rejected unsupported shader " +
                        $"'{expectedName}', instanceID={SafeGetInstanceId(shader)}");
                }

                return false;
            }

            if (SafeGetPassCount(shader) <= 0)
            {
                if (debug)
                {
                    Debug.LogWarning(
                        $"[BrivovelShaderReplacement] Rejected zero-pass shader " +
                        $"'{expectedName}', instanceID={SafeGetInstanceId(shader)}");
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Collects every candidate name of every registered placeholder into one ordinal set.
        /// </summary>
        private static HashSet<string> CollectRegisteredTargetShaderNames()
        {
            HashSet<string> targetShaderNames = new HashSet<string>(StringComparer.Ordinal);

            foreach (KeyValuePair<Material, MaterialRegistration> pair in MaterialRegistrations)
            {
                MaterialRegistration registration = pair.Value;

                if (registration == null || string.IsNullOrEmpty(registration.OriginalDummyShaderName))
                    continue;

                List<string> candidates = GetTargetShaderCandidates(registration.OriginalDummyShaderName);

                foreach (string candidate in candidates)
                    targetShaderNames.Add(candidate);
            }

            return targetShaderNames;
        }

        /// <summary>
        /// Chooses among all loaded shader objects named exactly shaderName. A trusted override
        /// short-circuits the search. Otherwise each same-named shader gathers evidence from
        /// material use, live renderer use and Shader.Find, and the highest-scoring supported
        /// shader with passes wins.
        /// </summary>
        private static Shader ResolveShaderByEvidence(
            string shaderName,
            bool forceDiagnosticLog = false)
        {
            if (string.IsNullOrWhiteSpace(shaderName))
                return null;

            string normalizedName = shaderName.Trim();

            if (TrustedShaderOverrides.TryGetValue(normalizedName, out Shader trustedShader) &&
                trustedShader != null)
            {
                return trustedShader;
            }

            Dictionary<Shader, ShaderEvidence> evidenceByShader =
                new Dictionary<Shader, ShaderEvidence>(ShaderReferenceComparer.Instance);

            // This includes materials that are not in any scene, such as prefab assets, so this
            // count reflects asset-level use.
            Material[] allMaterials = Resources.FindObjectsOfTypeAll<Material>();
            if (allMaterials != null)
            {
                foreach (Material material in allMaterials)
                {
                    if (material == null || material.shader == null)
                        continue;

                    Shader materialShader = material.shader;

                    if (!string.Equals(materialShader.name, normalizedName, StringComparison.Ordinal))
                        continue;

                    ShaderEvidence evidence = GetOrCreateEvidence(evidenceByShader, materialShader);
                    evidence.MaterialReferenceCount++;
                }
            }

            Renderer[] allRenderers = Resources.FindObjectsOfTypeAll<Renderer>();
            if (allRenderers != null)
            {
                foreach (Renderer renderer in allRenderers)
                {
                    // Renderers on prefab assets have no valid loaded scene and are skipped, so
                    // this count only reflects objects in loaded scenes. A material already
                    // counted above is counted again here for each live slot that uses it.
                    if (renderer == null ||
                        renderer.gameObject == null ||
                        !renderer.gameObject.scene.IsValid() ||
                        !renderer.gameObject.scene.isLoaded)
                    {
                        continue;
                    }

                    Material[] materials = renderer.sharedMaterials;
                    if (materials == null)
                        continue;

                    foreach (Material material in materials)
                    {
                        if (material == null || material.shader == null)
                            continue;

                        Shader materialShader = material.shader;

                        if (!string.Equals(materialShader.name, normalizedName, StringComparison.Ordinal))
                            continue;

                        ShaderEvidence evidence = GetOrCreateEvidence(evidenceByShader, materialShader);
                        evidence.LiveRendererReferenceCount++;
                    }
                }
            }

            // Adds same-named shaders that nothing uses yet, with zero reference counts. This lets
            // an otherwise unused shader still win on properties and passes.
            Shader[] loadedShaders = Resources.FindObjectsOfTypeAll<Shader>();
            if (loadedShaders != null)
            {
                foreach (Shader loadedShader in loadedShaders)
                {
                    if (loadedShader == null)
                        continue;

                    if (!string.Equals(loadedShader.name, normalizedName, StringComparison.Ordinal))
                        continue;

                    GetOrCreateEvidence(evidenceByShader, loadedShader);
                }
            }

            // Accepted only when the returned name matches exactly. A match earns just a one-point
            // tie-breaker in the score.
            Shader shaderFindResult = Shader.Find(normalizedName);
            if (shaderFindResult != null &&
                string.Equals(shaderFindResult.name, normalizedName, StringComparison.Ordinal))
            {
                ShaderEvidence evidence = GetOrCreateEvidence(evidenceByShader, shaderFindResult);
                evidence.ReturnedByShaderFind = true;
            }

            ShaderEvidence best = null;

            foreach (ShaderEvidence evidence in evidenceByShader.Values)
            {
                Shader candidate = evidence.Shader;

                if (candidate == null)
                    continue;

                if (!evidence.IsSupported || evidence.PassCount <= 0)
                    continue;

                // The comparison is strictly greater, so on a tied score the shader enumerated
                // first is kept.
                if (best == null || evidence.Score > best.Score)
                    best = evidence;
            }

            List<ShaderEvidence> ordered = new List<ShaderEvidence>(evidenceByShader.Values);
            ordered.Sort((a, b) => b.Score.CompareTo(a.Score));
            LastShaderEvidence[normalizedName] = ordered;

            // More than one entry means several shader objects share the name, whether or not they
            // are supported.
            bool hasAmbiguity = ordered.Count > 1;

            if (forceDiagnosticLog || (debugShaderCollisions && hasAmbiguity))
            {
                Debug.LogWarning(
                    $"[BrivovelShaderReplacement] Shader candidates for " +
                    $"'{normalizedName}': count={ordered.Count}, " +
                    $"selected={(best != null ? SafeGetInstanceId(best.Shader).ToString() : "<none>")}");

                foreach (ShaderEvidence evidence in ordered)
                {
                    bool selected = best != null && ReferenceEquals(evidence.Shader, best.Shader);

                    Debug.LogWarning(
                        "[BrivovelShaderReplacement]   " +
                        $"{(selected ? "[SELECTED] " : string.Empty)}" +
                        $"instanceID={SafeGetInstanceId(evidence.Shader)}, " +
                        $"supported={evidence.IsSupported}, " +
                        $"passes={evidence.PassCount}, " +
                        $"properties={evidence.PropertyCount}, " +
                        $"materialRefs={evidence.MaterialReferenceCount}, " +
                        $"liveRendererRefs={evidence.LiveRendererReferenceCount}, " +
                        $"Shader.Find={evidence.ReturnedByShaderFind}, " +
                        $"score={evidence.Score}");
                }
            }

            if (best != null)
                return best.Shader;

            if (shaderFindResult != null &&
                SafeGetIsSupported(shaderFindResult) &&
                SafeGetPassCount(shaderFindResult) > 0)
            {
                return shaderFindResult;
            }

            return null;
        }

        /// <summary>
        /// Support, pass count and property count are read once, when a shader is first seen. Later
        /// hits on the same shader only bump its counters.
        /// </summary>
        private static ShaderEvidence GetOrCreateEvidence(
            Dictionary<Shader, ShaderEvidence> dictionary,
            Shader shader)
        {
            if (!dictionary.TryGetValue(shader, out ShaderEvidence evidence))
            {
                evidence = new ShaderEvidence
                {
                    Shader = shader,
                    IsSupported = SafeGetIsSupported(shader),
                    PassCount = SafeGetPassCount(shader),
                    PropertyCount = SafeGetPropertyCount(shader)
                };

                dictionary.Add(shader, evidence);
            }

            return evidence;
        }

        /// <summary>
        /// Swaps a material to its target and restores what the placeholder carried. The order of
        /// steps is shader, properties, keywords, queue, GI flags, then cutout repair. Properties
        /// must come after the shader assignment, because the target's property list and
        /// HasProperty decide what can be set. The cutout repair runs last so that it overrides any
        /// restored cutoff and queue.
        /// </summary>
        private static bool TryApplyTargetShader(
            Material material,
            MaterialRegistration registration,
            Shader targetShader,
            string selectedTargetName,
            out bool cutoffRepaired)
        {
            cutoffRepaired = false;

            if (material == null || registration == null || targetShader == null)
                return false;

            Shader currentShader = material.shader;

            string currentShaderName = currentShader != null ? currentShader.name : "<null>";

            // Without a stored snapshot, the current state is captured instead, so the restore
            // reapplies the material's own values.
            MaterialSnapshot sourceSnapshot = registration.OriginalSnapshot ?? CaptureMaterial(material);

            if (debugShaderDifferences)
            {
                AnalyseShaderDifferences(
                    material,
                    sourceSnapshot,
                    targetShader,
                    registration.OriginalDummyShaderName,
                    selectedTargetName);
            }

            try
            {
                material.shader = targetShader;
                bool isCutoutTarget = IsCutoutTarget(targetShader);

                // Cutout targets are protected from restoring the placeholder's blend and clip
                // settings, as described for RenderStatePropertyNames.
                int restoredPropertyCount = RestoreCompatibleProperties(
                    material, sourceSnapshot, isCutoutTarget);

                if (sourceSnapshot.ShaderKeywords != null)
                {
                    // The whole keyword set is replaced with the placeholder's keywords, after the
                    // properties have been set.
                    material.shaderKeywords = (string[])sourceSnapshot.ShaderKeywords.Clone();
                }

                if (isCutoutTarget)
                {
                    // A queue of -1 makes Unity use the shader's own render queue. For a cutout
                    // target this drops any custom queue the placeholder had.
                    material.renderQueue = -1;
                }
                else if (sourceSnapshot.HadCustomRenderQueue)
                {
                    material.renderQueue = sourceSnapshot.RenderQueue;
                }

                material.globalIlluminationFlags = sourceSnapshot.GlobalIlluminationFlags;
                material.doubleSidedGI = sourceSnapshot.DoubleSidedGI;
                material.enableInstancing = true;

                cutoffRepaired = RepairCutoutState(
                    material,
                    sourceSnapshot,
                    targetShader);

                if (debug)
                {
                    float finalCutoff = material.HasProperty("_Cutoff")
                        ? material.GetFloat("_Cutoff")
                        : float.NaN;

                    Debug.Log(
                        $"[BrivovelShaderReplacement] Repaired material '{material.name}': " +
                        $"'{currentShaderName}' [{SafeGetInstanceId(currentShader)}] -> " +
                        $"'{targetShader.name}' [{SafeGetInstanceId(targetShader)}], " +
                        $"restoredProperties={restoredPropertyCount}, " +
                        $"queue={material.renderQueue}, " +
                        $"cutoff={(float.IsNaN(finalCutoff) ? "<none>" : finalCutoff.ToString("0.####"))}, " +
                        $"cutoffSafety={cutoffRepaired}");
                }

                return true;
            }
            catch (Exception exception)
            {
                Debug.LogError(
                    $"[BrivovelShaderReplacement] Failed replacing shader on material '{material.name}'. " +
                    $"dummy='{registration.OriginalDummyShaderName}', current='{currentShaderName}', " +
                    $"target='{targetShader.name}'. {exception}");
                return false;
            }
        }

        /// <summary>
        /// A target counts as cutout when its name is in the known list, or when it is a "Custom/"
        /// shader that declares _Cutoff.
        /// </summary>
        private static bool IsCutoutTarget(Shader targetShader)
        {
            if (targetShader == null)
                return false;

            if (KnownCutoutShaderNames.Contains(targetShader.name))
                return true;

            return targetShader.name.StartsWith("Custom/", StringComparison.Ordinal) &&
                ShaderHasProperty(targetShader, "_Cutoff");
        }

        /// <summary>
        /// Ensures that a cutout material has a usable alpha cutoff and the shader's default queue.
        /// A snapshot cutoff above epsilon wins. Otherwise a current cutoff of about zero is
        /// replaced by the median cutoff of other materials on the same shader. If there is none,
        /// the clamped fallback is used, but only for known cutout names. Returns true if either
        /// value changed.
        /// </summary>
        private static bool RepairCutoutState(
            Material material,
            MaterialSnapshot originalSnapshot,
            Shader targetShader)
        {
            if (material == null || targetShader == null)
                return false;

            if (!IsCutoutTarget(targetShader))
                return false;

            if (!material.HasProperty("_Cutoff"))
                return false;

            float currentCutoff = material.GetFloat("_Cutoff");

            float snapshotCutoff = GetSnapshotFloat(
                originalSnapshot,
                "_Cutoff",
                float.NaN);

            float finalCutoff = currentCutoff;

            // Example: snapshot 0.3 and current 0 gives a final value of 0.3. With no snapshot
            // value, a current value of 0, no reference materials and target "Custom/Grass", the
            // result is 0.5 with the default fallback.
            if (!float.IsNaN(snapshotCutoff) && snapshotCutoff > MeaningfulFloatEpsilon)
            {
                finalCutoff = snapshotCutoff;
            }
            else if (currentCutoff <= MeaningfulFloatEpsilon)
            {
                float referenceCutoff = GetReferenceCutoff(targetShader);

                if (referenceCutoff > MeaningfulFloatEpsilon)
                {
                    finalCutoff = referenceCutoff;
                }
                else if (KnownCutoutShaderNames.Contains(targetShader.name))
                {
                    finalCutoff = Mathf.Clamp01(fallbackCutoff);
                }
            }

            bool changed = false;

            // Writes only when the new value is meaningful and differs by more than epsilon, so
            // repeated runs do not count a repair for the same value.
            if (finalCutoff > MeaningfulFloatEpsilon &&
                Mathf.Abs(currentCutoff - finalCutoff) > MeaningfulFloatEpsilon)
            {
                material.SetFloat("_Cutoff", finalCutoff);
                changed = true;
            }

            // This runs whether or not the cutoff changed, so every cutout material ends on the
            // shader's own queue.
            if (material.renderQueue != -1)
            {
                material.renderQueue = -1;
                changed = true;
            }

            return changed;
        }

        /// <summary>
        /// Median _Cutoff across loaded materials that use this exact shader object, ignoring
        /// values at or below epsilon and values above 1. For an even count, the upper middle value
        /// is taken. For example, 0.3, 0.5, 0.6 and 0.7 give index 2, which is 0.6. Results,
        /// including 0 for no data, are cached per instance id.
        /// </summary>
        private static float GetReferenceCutoff(Shader targetShader)
        {
            if (targetShader == null)
                return 0f;

            int shaderId = SafeGetInstanceId(targetShader);

            if (ReferenceCutoffCache.TryGetValue(shaderId, out float cached))
                return cached;

            List<float> values = new List<float>();
            Material[] allMaterials = Resources.FindObjectsOfTypeAll<Material>();

            if (allMaterials != null)
            {
                foreach (Material material in allMaterials)
                {
                    if (material == null ||
                        !ReferenceEquals(material.shader, targetShader) ||
                        !material.HasProperty("_Cutoff"))
                    {
                        continue;
                    }

                    float value = material.GetFloat("_Cutoff");

                    if (value > MeaningfulFloatEpsilon && value <= 1f)
                        values.Add(value);
                }
            }

            float result = 0f;

            if (values.Count > 0)
            {
                values.Sort();
                result = values[values.Count / 2];
            }

            ReferenceCutoffCache[shaderId] = result;

            if (debug && IsCutoutTarget(targetShader))
            {
                Debug.Log(
                    $"[BrivovelShaderReplacement] Reference cutoff for " +
                    $"'{targetShader.name}' [{shaderId}] = " +
                    $"{(result > 0f ? result.ToString("0.####") : "<none>")} " +
                    $"from {values.Count} loaded materials.");
            }

            return result;
        }

        /// <summary>
        /// Records the material's settings and every readable property that its current shader
        /// declares. A null material gives an empty snapshot. A material with no shader keeps only
        /// the top-level fields.
        /// </summary>
        private static MaterialSnapshot CaptureMaterial(Material material)
        {
            MaterialSnapshot snapshot = new MaterialSnapshot();

            if (material == null)
                return snapshot;

            Shader shader = material.shader;

            snapshot.MaterialName = material.name;
            snapshot.ShaderName = shader != null ? shader.name : string.Empty;
            snapshot.RenderQueue = material.renderQueue;

            // Example: a shader queue of 2000 and a material queue of 2450 means the material has
            // a custom queue, which is later reapplied on non-cutout targets.
            snapshot.HadCustomRenderQueue =
                shader != null && material.renderQueue != shader.renderQueue;

            snapshot.EnableInstancing = material.enableInstancing;
            snapshot.GlobalIlluminationFlags = material.globalIlluminationFlags;
            snapshot.DoubleSidedGI = material.doubleSidedGI;

            try
            {
                // Cloned so that the snapshot owns its own array rather than sharing one with the
                // material.
                snapshot.ShaderKeywords = material.shaderKeywords != null
                    ? (string[])material.shaderKeywords.Clone()
                    : Array.Empty<string>();
            }
            catch
            {
                snapshot.ShaderKeywords = Array.Empty<string>();
            }

            if (shader == null)
                return snapshot;

            int propertyCount = SafeGetPropertyCount(shader);

            for (int index = 0; index < propertyCount; index++)
            {
                string propertyName;
                ShaderPropertyType propertyType;

                try
                {
                    propertyName = shader.GetPropertyName(index);
                    propertyType = shader.GetPropertyType(index);
                }
                catch
                {
                    continue;
                }

                // Skips indices whose name cannot be read, or that the material itself does not
                // report as a property.
                if (string.IsNullOrEmpty(propertyName) || !material.HasProperty(propertyName))
                    continue;

                PropertySnapshot property = new PropertySnapshot
                {
                    Name = propertyName,
                    Type = propertyType
                };

                try
                {
                    switch (propertyType)
                    {
                        case ShaderPropertyType.Texture:
                            property.TextureValue = material.GetTexture(propertyName);
                            property.TextureScale = material.GetTextureScale(propertyName);
                            property.TextureOffset = material.GetTextureOffset(propertyName);
                            break;

                        case ShaderPropertyType.Color:
                            property.ColorValue = material.GetColor(propertyName);
                            break;

                        case ShaderPropertyType.Vector:
                            property.VectorValue = material.GetVector(propertyName);
                            break;

                        case ShaderPropertyType.Float:
                        case ShaderPropertyType.Range:
                            property.FloatValue = material.GetFloat(propertyName);
                            break;

                        // For any other property type, continue moves to the next index, so that
                        // property is never stored.
                        default:
                            continue;
                    }

                    // A property that throws while being read is logged in debug mode and left
                    // out, so one bad property does not abort the whole capture.
                    snapshot.Properties[propertyName] = property;
                }
                catch (Exception exception)
                {
                    if (debug)
                    {
                        Debug.LogWarning(
                            $"[BrivovelShaderReplacement] Could not capture '{propertyName}' " +
                            $"from '{material.name}': {exception.Message}");
                    }
                }
            }

            return snapshot;
        }

        /// <summary>
        /// Copies snapshot values onto the material's current shader. A value is copied only when
        /// the target declares the same name with a compatible type. The switch follows the
        /// target's type, which for scalars maps a Range source onto a Float target and the
        /// reverse. Returns how many properties were written.
        /// </summary>
        private static int RestoreCompatibleProperties(
            Material material,
            MaterialSnapshot snapshot,
            bool protectRenderState)
        {
            if (material == null || material.shader == null || snapshot == null)
            {
                return 0;
            }

            Dictionary<string, ShaderPropertyType> targetPropertyTypes =
                GetShaderPropertyTypes(material.shader);

            int restoredCount = 0;

            foreach (KeyValuePair<string, PropertySnapshot> pair in snapshot.Properties)
            {
                string propertyName = pair.Key;
                PropertySnapshot sourceProperty = pair.Value;

                if (protectRenderState && RenderStatePropertyNames.Contains(propertyName))
                    continue;

                if (!targetPropertyTypes.TryGetValue(propertyName, out ShaderPropertyType targetPropertyType))
                    continue;

                if (!ArePropertyTypesCompatible(sourceProperty.Type, targetPropertyType))
                    continue;

                if (!material.HasProperty(propertyName))
                    continue;

                try
                {
                    // For textures, scale and offset are written along with the texture, so tiling
                    // carries over.
                    switch (targetPropertyType)
                    {
                        case ShaderPropertyType.Texture:
                            material.SetTexture(propertyName, sourceProperty.TextureValue);
                            material.SetTextureScale(propertyName, sourceProperty.TextureScale);
                            material.SetTextureOffset(propertyName, sourceProperty.TextureOffset);
                            break;

                        case ShaderPropertyType.Color:
                            material.SetColor(propertyName, sourceProperty.ColorValue);
                            break;

                        case ShaderPropertyType.Vector:
                            material.SetVector(propertyName, sourceProperty.VectorValue);
                            break;

                        case ShaderPropertyType.Float:
                        case ShaderPropertyType.Range:
                            material.SetFloat(propertyName, sourceProperty.FloatValue);
                            break;

                        default:
                            continue;
                    }

                    restoredCount++;
                }
                catch (Exception exception)
                {
                    if (debug)
                    {
                        Debug.LogWarning(
                            $"[BrivovelShaderReplacement] Could not restore '{propertyName}' " +
                            $"on '{material.name}': {exception.Message}");
                    }
                }
            }

            return restoredCount;
        }

        /// <summary>
        /// Name-to-type map of the shader's declared properties. Indices that throw are skipped,
        /// and a repeated name keeps its last type.
        /// </summary>
        private static Dictionary<string, ShaderPropertyType> GetShaderPropertyTypes(Shader shader)
        {
            Dictionary<string, ShaderPropertyType> result =
                new Dictionary<string, ShaderPropertyType>(StringComparer.Ordinal);

            if (shader == null)
                return result;

            int propertyCount = SafeGetPropertyCount(shader);

            for (int index = 0; index < propertyCount; index++)
            {
                try
                {
                    string propertyName = shader.GetPropertyName(index);
                    ShaderPropertyType propertyType = shader.GetPropertyType(index);

                    if (!string.IsNullOrEmpty(propertyName))
                        result[propertyName] = propertyType;
                }
                catch
                {
                }
            }

            return result;
        }

        /// <summary>
        /// Linear scan of declared property names. It does not ask a material, so it works on a
        /// shader that no material uses.
        /// </summary>
        private static bool ShaderHasProperty(Shader shader, string propertyName)
        {
            if (shader == null || string.IsNullOrEmpty(propertyName))
                return false;

            int propertyCount = SafeGetPropertyCount(shader);

            for (int index = 0; index < propertyCount; index++)
            {
                try
                {
                    if (string.Equals(
                        shader.GetPropertyName(index),
                        propertyName,
                        StringComparison.Ordinal))
                    {
                        return true;
                    }
                }
                catch
                {
                }
            }

            return false;
        }

        /// <summary>
        /// Identical types match. Float and Range are also treated as interchangeable, because both
        /// hold one float. Any other pair, such as Color and Vector, does not match.
        /// </summary>
        private static bool ArePropertyTypesCompatible(
            ShaderPropertyType sourceType,
            ShaderPropertyType targetType)
        {
            if (sourceType == targetType)
                return true;

            bool sourceIsScalar =
                sourceType == ShaderPropertyType.Float ||
                sourceType == ShaderPropertyType.Range;

            bool targetIsScalar =
                targetType == ShaderPropertyType.Float ||
                targetType == ShaderPropertyType.Range;

            return sourceIsScalar && targetIsScalar;
        }

        /// <summary>
        /// Returns the stored float for a scalar property. A missing snapshot, a missing name or a
        /// non-scalar type all return the given fallback, and callers pass NaN to detect absence.
        /// </summary>
        private static float GetSnapshotFloat(
            MaterialSnapshot snapshot,
            string propertyName,
            float fallback)
        {
            if (snapshot == null ||
                string.IsNullOrEmpty(propertyName) ||
                !snapshot.Properties.TryGetValue(propertyName, out PropertySnapshot property))
            {
                return fallback;
            }

            if (property.Type != ShaderPropertyType.Float &&
                property.Type != ShaderPropertyType.Range)
            {
                return fallback;
            }

            return property.FloatValue;
        }

        /// <summary>
        /// Debug report comparing the placeholder snapshot with the target's declared properties.
        /// It counts compatible properties, meaningful values the target lacks, type mismatches and
        /// target-only names. All three warning kinds share the same log budget, and the summary
        /// line is always written. It runs once per pair key.
        /// </summary>
        private static void AnalyseShaderDifferences(
            Material material,
            MaterialSnapshot sourceSnapshot,
            Shader targetShader,
            string oldShaderName,
            string targetShaderName)
        {
            if (sourceSnapshot == null || targetShader == null)
            {
                return;
            }

            string pairKey = oldShaderName + " -> " + targetShaderName;

            if (!AnalysedShaderPairs.Add(pairKey))
                return;

            Dictionary<string, ShaderPropertyType> targetPropertyTypes =
                GetShaderPropertyTypes(targetShader);

            int compatibleCount = 0;
            int missingMeaningfulCount = 0;
            int typeMismatchCount = 0;
            int targetOnlyCount = 0;
            int loggedCount = 0;

            foreach (KeyValuePair<string, PropertySnapshot> pair in sourceSnapshot.Properties)
            {
                string propertyName = pair.Key;
                PropertySnapshot sourceProperty = pair.Value;

                // A missing target property is only reported when the placeholder held a
                // non-default value. Dropping a zero or an empty texture loses nothing.
                if (!targetPropertyTypes.TryGetValue(propertyName, out ShaderPropertyType targetType))
                {
                    if (!IsMeaningfulValue(sourceProperty))
                        continue;

                    missingMeaningfulCount++;

                    if (CanLogAnotherDifference(ref loggedCount))
                    {
                        Debug.LogWarning(
                            $"[BrivovelShaderReplacement] Missing target property for '{pairKey}': " +
                            $"'{propertyName}' ({sourceProperty.Type}), material='{material.name}', " +
                            $"value={FormatPropertyValue(sourceProperty)}");
                    }

                    continue;
                }

                if (!ArePropertyTypesCompatible(sourceProperty.Type, targetType))
                {
                    typeMismatchCount++;

                    if (CanLogAnotherDifference(ref loggedCount))
                    {
                        Debug.LogWarning(
                            $"[BrivovelShaderReplacement] Type mismatch for '{pairKey}', " +
                            $"'{propertyName}': dummy={sourceProperty.Type}, target={targetType}");
                    }

                    continue;
                }

                compatibleCount++;
            }

            foreach (string targetPropertyName in targetPropertyTypes.Keys)
            {
                if (sourceSnapshot.Properties.ContainsKey(targetPropertyName))
                    continue;

                targetOnlyCount++;

                if (debugTargetOnlyProperties && CanLogAnotherDifference(ref loggedCount))
                {
                    Debug.Log(
                        $"[BrivovelShaderReplacement] Target-only property for '{pairKey}': " +
                        $"'{targetPropertyName}'");
                }
            }

            Debug.Log(
                $"[BrivovelShaderReplacement] Shader analysis '{pairKey}': " +
                $"dummyProperties={sourceSnapshot.Properties.Count}, " +
                $"targetProperties={targetPropertyTypes.Count}, " +
                $"compatible={compatibleCount}, " +
                $"meaningfulMissing={missingMeaningfulCount}, " +
                $"typeMismatch={typeMismatchCount}, " +
                $"targetOnly={targetOnlyCount}");
        }

        /// <summary>
        /// A value is meaningful when a texture is set, a float exceeds epsilon, any color channel
        /// exceeds epsilon, or a vector's length exceeds epsilon, which is checked through the
        /// squared length against epsilon squared. Black with zero alpha counts as not meaningful.
        /// </summary>
        private static bool IsMeaningfulValue(PropertySnapshot property)
        {
            if (property == null)
                return false;

            switch (property.Type)
            {
                case ShaderPropertyType.Texture:
                    return property.TextureValue != null;

                case ShaderPropertyType.Float:
                case ShaderPropertyType.Range:
                    return Mathf.Abs(property.FloatValue) > MeaningfulFloatEpsilon;

                case ShaderPropertyType.Color:
                    return Mathf.Abs(property.ColorValue.r) > MeaningfulFloatEpsilon ||
                        Mathf.Abs(property.ColorValue.g) > MeaningfulFloatEpsilon ||
                        Mathf.Abs(property.ColorValue.b) > MeaningfulFloatEpsilon ||
                        Mathf.Abs(property.ColorValue.a) > MeaningfulFloatEpsilon;

                case ShaderPropertyType.Vector:
                    return property.VectorValue.sqrMagnitude > MeaningfulFloatEpsilon * MeaningfulFloatEpsilon;
            }

            return false;
        }

        private static string FormatPropertyValue(PropertySnapshot property)
        {
            if (property == null)
                return "null";

            switch (property.Type)
            {
                case ShaderPropertyType.Texture:
                    return property.TextureValue != null
                        ? property.TextureValue.name
                        : "null";

                case ShaderPropertyType.Float:
                case ShaderPropertyType.Range:
                    return property.FloatValue.ToString("0.####");

                case ShaderPropertyType.Color:
                    return property.ColorValue.ToString();

                case ShaderPropertyType.Vector:
                    return property.VectorValue.ToString();
            }

            return "unsupported";
        }

        /// <summary>
        /// Consumes one slot of the shared budget. With a cap of 20, the 21st call returns false,
        /// and the counter stops at 20.
        /// </summary>
        private static bool CanLogAnotherDifference(ref int currentCount)
        {
            if (maxDifferenceLogsPerShaderPair <= 0 ||
                currentCount >= maxDifferenceLogsPerShaderPair)
            {
                return false;
            }

            currentCount++;
            return true;
        }

        /// <summary>
        /// Linear reference check, so two different shader objects with the same name can both
        /// appear in the list.
        /// </summary>
        private static void AddPublicShaderReference(Shader shader)
        {
            if (shader == null)
                return;

            foreach (Shader existing in shaders)
            {
                if (ReferenceEquals(existing, shader))
                    return;
            }

            shaders.Add(shader);
        }

        /// <summary>
        /// The Safe helpers turn null or any exception into a neutral value of 0 or false, so
        /// diagnostics and scoring never throw on a shader or object that cannot be read.
        /// </summary>
        private static int SafeGetPropertyCount(Shader shader)
        {
            if (shader == null)
                return 0;

            try
            {
                return shader.GetPropertyCount();
            }
            catch
            {
                return 0;
            }
        }

        private static int SafeGetPassCount(Shader shader)
        {
            if (shader == null)
                return 0;

            try
            {
                return shader.passCount;
            }
            catch
            {
                return 0;
            }
        }

        private static bool SafeGetIsSupported(Shader shader)
        {
            if (shader == null)
                return false;

            try
            {
                return shader.isSupported;
            }
            catch
            {
                return false;
            }
        }

        private static int SafeGetInstanceId(UnityEngine.Object unityObject)
        {
            if (unityObject == null)
                return 0;

            try
            {
                return unityObject.GetInstanceID();
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns true only when ZNet.instance exists and reports IsDedicated. Any exception
        /// counts as not dedicated, so client-side work then goes ahead.
        /// </summary>
        private static bool IsDedicatedServer()
        {
            try
            {
                return ZNet.instance != null && ZNet.instance.IsDedicated();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Case-sensitive. When the prefix does not match, the value comes back unchanged.
        /// </summary>
        private static string RemovePrefix(string value, string prefix)
        {
            if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(prefix))
                return value;

            return value.StartsWith(prefix, StringComparison.Ordinal)
                ? value.Substring(prefix.Length)
                : value;
        }

        private static bool ContainsOrdinalIgnoreCase(string value, string fragment)
        {
            return !string.IsNullOrEmpty(value) &&
                !string.IsNullOrEmpty(fragment) &&
                value.IndexOf(fragment, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Replaces only the first match, found without regard to case. For example, replacing
        /// "standard unlit" with "Standard Unlit2" in "Soft Standard Unlit" gives "Soft Standard
        /// Unlit2".
        /// </summary>
        private static string ReplaceOrdinalIgnoreCase(
            string source,
            string oldValue,
            string newValue)
        {
            if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(oldValue))
                return source;

            int index = source.IndexOf(oldValue, StringComparison.OrdinalIgnoreCase);

            if (index < 0)
                return source;

            return source.Substring(0, index) + newValue + source.Substring(index + oldValue.Length);
        }

        /// <summary>
        /// Full reset, including trusted overrides and the public lists. Unlike
        /// ClearRegisteredMaterials, any pinned shader must be registered again afterwards.
        /// </summary>
        public static void Clear()
        {
            prefabsToReplaceShader.Clear();
            materialsInPrefabs.Clear();
            shaders.Clear();
            ShaderCache.Clear();
            TrustedShaderOverrides.Clear();
            LastShaderEvidence.Clear();
            RegisteredMaterials.Clear();
            SuccessfullyProcessedMaterials.Clear();
            MaterialRegistrations.Clear();
            ReferenceCutoffCache.Clear();
            AnalysedShaderPairs.Clear();
        }

        /// <summary>
        /// The placeholder name and snapshot captured when the material was first seen with its
        /// placeholder shader. It is never updated afterwards.
        /// </summary>
        private sealed class MaterialRegistration
        {
            public string OriginalDummyShaderName;
            public MaterialSnapshot OriginalSnapshot;
        }

        /// <summary>
        /// Material state from before the swap. Properties holds only the properties the
        /// placeholder declared and that could be read.
        /// </summary>
        private sealed class MaterialSnapshot
        {
            public string MaterialName;
            public string ShaderName;
            public int RenderQueue;
            public bool HadCustomRenderQueue;
            public bool EnableInstancing;
            public MaterialGlobalIlluminationFlags GlobalIlluminationFlags;
            public bool DoubleSidedGI;
            public string[] ShaderKeywords;

            public readonly Dictionary<string, PropertySnapshot> Properties =
                new Dictionary<string, PropertySnapshot>(StringComparer.Ordinal);
        }

        /// <summary>
        /// Only the fields that match Type are filled. The others keep their defaults.
        /// </summary>
        private sealed class PropertySnapshot
        {
            public string Name;
            public ShaderPropertyType Type;
            public Texture TextureValue;
            public Vector2 TextureScale;
            public Vector2 TextureOffset;
            public float FloatValue;
            public Color ColorValue;
            public Vector4 VectorValue;
        }

        private sealed class ShaderEvidence
        {
            public Shader Shader;
            public int MaterialReferenceCount;
            public int LiveRendererReferenceCount;
            public bool ReturnedByShaderFind;
            public bool IsSupported;
            public int PassCount;
            public int PropertyCount;

            /// <summary>
            /// Weighted so that usage dominates. Each live renderer slot counts as much as 100
            /// material references. Each material reference counts as much as 1000 declared
            /// properties. Passes and the Shader.Find flag only break near-ties. Example: 2 live
            /// slots, 5 materials, 30 properties, 3 passes and a Shader.Find match give 2,000,000 +
            /// 50,000 + 300 + 3 + 1 = 2,050,304.
            /// </summary>
            public long Score
            {
                get
                {
                    long result = 0;
                    result += LiveRendererReferenceCount * 1000000L;
                    result += MaterialReferenceCount * 10000L;
                    result += PropertyCount * 10L;
                    result += PassCount;

                    if (ReturnedByShaderFind)
                        result += 1L;

                    return result;
                }
            }
        }

        /// <summary>
        /// Compares and hashes by managed object identity instead of through UnityEngine.Object's
        /// own equality.
        /// </summary>
        private sealed class MaterialReferenceComparer : IEqualityComparer<Material>
        {
            public static readonly MaterialReferenceComparer Instance = new MaterialReferenceComparer();

            public bool Equals(Material x, Material y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(Material obj)
            {
                return obj == null ? 0 : System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
            }
        }

        /// <summary>
        /// Identity comparer, so each distinct shader object gets its own evidence entry even when
        /// names collide.
        /// </summary>
        private sealed class ShaderReferenceComparer : IEqualityComparer<Shader>
        {
            public static readonly ShaderReferenceComparer Instance = new ShaderReferenceComparer();

            public bool Equals(Shader x, Shader y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(Shader obj)
            {
                return obj == null ? 0 : System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
