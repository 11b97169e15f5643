// The host: plays the loader's and the game's part for the plugin. It loads the plugin, boots
// the world from its data file (world.json beside the program, or a path given on the command
// line) and hands each line of standard input to the game's console.
using System;
using System.IO;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string world = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "world.json");
            string config = Path.Combine(Directory.GetCurrentDirectory(), "BepInEx", "config");
            using HostSession session = HostSession.Start(world, config, Console.WriteLine);
            string line;
            while ((line = Console.ReadLine()) != null) session.Run(line);
            return 0;
        }
    }
}
