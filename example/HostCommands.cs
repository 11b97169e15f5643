// The host's own console commands: the game console commands and player actions the plugin's
// jobs need to be reached, registered beside the plugin's mm_* commands.
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Host
{
    internal static class HostCommands
    {
        public static void Register(HostSession session)
        {
            Add("inspect", "inspect <prefab>: a live creature of that prefab (nearest to the player), else the prefab itself.", args => Inspect(args));
        }

        private static void Add(string name, string description, Terminal.ConsoleEvent action) =>
            new Terminal.ConsoleCommand(name, description, action, false, false, false, false, false, false, null, false, false, false);

        private static string F(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);

        private static string Localized(string text) => Localization.instance.Localize(text);

        private static void Inspect(Terminal.ConsoleEventArgs args)
        {
            if (args.Length < 2)
            {
                args.Context.AddString("Usage: inspect <prefab>");
                return;
            }

            string name = args.Args[1];
            GameObject prefab = ZNetScene.instance != null ? ZNetScene.instance.GetPrefab(name) : null;
            if (prefab == null)
            {
                args.Context.AddString("No prefab named " + name);
                return;
            }

            var sb = new StringBuilder(name + ":");
            Character character = prefab.GetComponent<Character>();
            if (character != null)
                sb.Append(" name=\"" + Localized(character.m_name) + "\" health=" + F(character.m_health) + " faction=" + character.m_faction + " boss=" + character.m_boss);
            sb.Append(" components=[" + string.Join(",", prefab.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => c.GetType().Name)) + "]");
            args.Context.AddString(sb.ToString());
        }
    }
}
