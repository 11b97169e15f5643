// Stand-in for the game's console: a registry of console commands by name, and the console's output lines.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Terminal : MonoBehaviour
{
    /// <summary>Every console command, by lower-case name; a command registers itself when it is
    /// constructed.</summary>
    public static readonly Dictionary<string, ConsoleCommand> commands = new Dictionary<string, ConsoleCommand>(StringComparer.Ordinal);

    private static bool m_terminalInitialized;

    public readonly List<string> m_outputLines = new List<string>();

    /// <summary>Where console output goes: standard output unless the host says otherwise.</summary>
    public static Action<string> Sink = line => Console.Out.WriteLine(line);

    public void Awake()
    {
        InitTerminal();
    }

    /// <summary>Sets up the console once per process; the built-in commands of the game are not
    /// modelled, so there is nothing to register here.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void InitTerminal()
    {
        if (m_terminalInitialized)
        {
            return;
        }

        m_terminalInitialized = true;
    }

    /// <summary>Appends a line to this console's output (and to standard output, so a host sees
    /// it).</summary>
    public void AddString(string text)
    {
        m_outputLines.Add(text);
        Sink(text);
    }

    /// <summary>Runs a typed line: the first word names the command, the rest are its
    /// arguments. An unknown command is reported as the console reports it.</summary>
    public void TryRunCommand(string line)
    {
        var args = new ConsoleEventArgs(line, this);
        if (args.Length == 0)
        {
            return;
        }

        if (!commands.TryGetValue(args.Args[0].ToLowerInvariant(), out ConsoleCommand command))
        {
            AddString("Unknown command: " + args.Args[0]);
            return;
        }

        try
        {
            command.action?.Invoke(args);
        }
        catch (Exception ex)
        {
            // A failing command is reported on the console, and the console goes on.
            AddString("Command " + args.Args[0] + " failed: " + ex.Message);
        }
    }

    public delegate void ConsoleEvent(ConsoleEventArgs args);

    public delegate List<string> ConsoleOptionsFetcher();

    public class ConsoleEventArgs
    {
        public string[] Args;

        public Terminal Context;

        /// <summary>A typed command line, split on spaces; Args[0] is the command name.</summary>
        public ConsoleEventArgs(string line, Terminal context)
        {
            Context = context;
            Args = (line ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public int Length => Args.Length;
    }

    public class ConsoleCommand
    {
        public string Command;

        public string Description;

        public ConsoleEvent action;

        public bool IsCheat;

        public bool IsNetwork;

        public bool OnlyServer;

        public bool IsSecret;

        public bool AllowInDevBuild;

        public bool RemoteCommand;

        public ConsoleOptionsFetcher TabOptionsFetcher;

        public bool AlwaysRefreshTabOptions;

        public bool OnlyAdmin;

        public bool OnlyInWorld;

        public ConsoleCommand(string command, string description, ConsoleEvent action, bool isCheat, bool isNetwork, bool onlyServer, bool isSecret, bool allowInDevBuild, bool remoteCommand, ConsoleOptionsFetcher optionsFetcher, bool alwaysRefreshTabOptions, bool onlyAdmin, bool onlyInWorld)
        {
            Command = command;
            Description = description;
            this.action = action;
            IsCheat = isCheat;
            IsNetwork = isNetwork;
            OnlyServer = onlyServer;
            IsSecret = isSecret;
            AllowInDevBuild = allowInDevBuild;
            RemoteCommand = remoteCommand;
            TabOptionsFetcher = optionsFetcher;
            AlwaysRefreshTabOptions = alwaysRefreshTabOptions;
            OnlyAdmin = onlyAdmin;
            OnlyInWorld = onlyInWorld;
            commands[command.ToLowerInvariant()] = this;
        }
    }
}
