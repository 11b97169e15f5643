/*
 * Builds paths for diagnostic report files in one fixed folder under the BepInEx config directory,
 * and creates that folder on demand.
 */
using System.IO;
using BepInEx;

namespace SolriTia.Diagnostics;

/// <summary>Single authoritative location for every optional diagnostic artifact.</summary>
internal static class DiagnosticReportPaths
{
    internal const string DirectoryName = "SolriTia-diagnostics";

    internal static string DirectoryPath => Path.Combine(Paths.ConfigPath, DirectoryName);

    internal static string EnsureDirectory()
    {
        Directory.CreateDirectory(DirectoryPath);
        return DirectoryPath;
    }

    internal static string GetPath(string fileName)
    {
        // Only joins strings and does not create the folder, so a caller that writes a file should
        // call EnsureDirectory first.
        return Path.Combine(DirectoryPath, fileName);
    }
}
