// The host: plays the loader's and the game's part for the plugin. It loads the plugin, and
// hands each line of standard input to the game's console.
using System;
using System.IO;
using BepInEx;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Paths.ConfigPath = Path.Combine(Directory.GetCurrentDirectory(), "BepInEx", "config");
            Loader.LoadPlugins(typeof(SolriTia.Launch).Assembly);
            return 0;
        }
    }
}
