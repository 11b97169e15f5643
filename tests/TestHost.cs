using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;

namespace Tests
{
    /// <summary>A host session on a world file, with its own config folder (pre-filled with the
    /// given .cfg entries) and every printed line kept.</summary>
    internal sealed class TestHost : IDisposable
    {
        public static readonly string DefaultWorld = Path.Combine(AppContext.BaseDirectory, "world.json");

        public readonly List<string> Lines = new List<string>();
        public readonly string ConfigDir = Path.Combine(Path.GetTempPath(), "solritia-test-" + Guid.NewGuid().ToString("N"));
        public HostSession Session { get; private set; }

        public TestHost(params (string section, string key, string value)[] config) : this(DefaultWorld, config)
        {
        }

        public TestHost(string world, params (string section, string key, string value)[] config)
        {
            Directory.CreateDirectory(ConfigDir);
            if (config.Length > 0) File.WriteAllLines(CfgPath, config.SelectMany(c => new[] { "[" + c.section + "]", c.key + " = " + c.value }));
            Session = HostSession.Start(world, ConfigDir, Lines.Add);
        }

        public string CfgPath => Path.Combine(ConfigDir, "brivovel.beldevio.SolriTia.cfg");

        public string Log => string.Join("\n", Lines);

        /// <summary>Runs a console line and answers what it printed.</summary>
        public string Run(string line)
        {
            int before = Lines.Count;
            Session.Run(line);
            return string.Join("\n", Lines.Skip(before));
        }

        /// <summary>Stops this session and starts the next one on the same config folder.</summary>
        public void Restart(string world = null)
        {
            Session.Dispose();
            Lines.Clear();
            Session = HostSession.Start(world ?? DefaultWorld, ConfigDir, Lines.Add);
        }

        public void Dispose()
        {
            Session.Dispose();
            try
            {
                Directory.Delete(ConfigDir, true);
            }
            catch (IOException)
            {
            }
        }

        public static readonly (string, string, string)[] Diagnostics =
        {
            ("90 - Diagnostics", "Debug Mode", "true"),
            ("90 - Diagnostics", "Verbose Diagnostic Logging", "true"),
        };
    }
}
