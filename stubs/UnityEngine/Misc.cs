// Stand-in for the rest of the Unity engine surface the plugin touches: Debug logging to
// standard output, keyboard state the host sets, Resources lookups over live objects, and
// AssetBundle loading (the blank placeholder bundle: it loads and holds nothing).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Where Unity's log goes: standard output unless the host says otherwise.</summary>
        public static Action<string> Sink = line => Console.WriteLine(line);

        public static void Log(object message) => Sink("[Info   : Unity Log] " + message);
        public static void LogWarning(object message) => Sink("[Warning: Unity Log] " + message);
        public static void LogError(object message) => Sink("[Error  : Unity Log] " + message);
    }

    public enum KeyCode
    {
        None = 0,
        Tab = 9,
        E = 101,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
    }

    public static class Input
    {
        /// <summary>Keys the host says are held.</summary>
        public static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => Held.Contains(key);
    }

    public static class Resources
    {
        public static Object[] FindObjectsOfTypeAll(Type type) => Object.Live.Where(type.IsInstanceOfType).ToArray();

        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Object.Live.OfType<T>().ToArray();

    }

    /// <summary>An asset bundle. The art can't be had, so every bundle is the blank
    /// placeholder: it loads, and holds no asset.</summary>
    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromStream(Stream stream) => stream == null ? null : new AssetBundle();

        public T LoadAsset<T>(string name) where T : Object => null;

        public void Unload(bool unloadAllLoadedObjects) => MarkDestroyed();
    }
}
