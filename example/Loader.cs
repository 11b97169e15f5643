// The mod loader's part of the host: it finds the [BepInPlugin] classes in a plugin assembly,
// creates each on its own GameObject (which runs Awake) and lists it in the loaded plugins.
// The plugin's hard dependencies are other plugins that can't be had; they are not enforced.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BepInEx;
using BepInEx.Bootstrap;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
    public static class Loader
    {
        public static List<BaseUnityPlugin> LoadPlugins(Assembly assembly)
        {
            var loaded = new List<BaseUnityPlugin>();
            foreach (Type type in assembly.GetTypes().Where(t => typeof(BaseUnityPlugin).IsAssignableFrom(t) && !t.IsAbstract))
            {
                var meta = type.GetCustomAttribute<BepInPlugin>();
                if (meta == null || Chainloader.PluginInfos.ContainsKey(meta.GUID)) continue;
                var holder = new GameObject(meta.Name);
                Object.DontDestroyOnLoad(holder);
                var plugin = (BaseUnityPlugin)holder.AddComponent(type);
                Chainloader.PluginInfos[meta.GUID] = plugin.Info;
                loaded.Add(plugin);
            }

            return loaded;
        }

        /// <summary>Unloads a plugin: its GameObject is destroyed (OnDestroy runs) and it leaves
        /// the loaded list.</summary>
        public static void Unload(BaseUnityPlugin plugin)
        {
            if (plugin == null) return;
            Chainloader.PluginInfos.Remove(plugin.Info.Metadata.GUID);
            Object.DestroyImmediate(plugin.gameObject);
        }
    }
}
