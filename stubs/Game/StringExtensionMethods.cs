// Stand-in for the game's string helpers: a process-independent string hash and rich-text tag stripping.
using System.Text.RegularExpressions;

public static class StringExtensionMethods
{
    private static readonly Regex RichTextTag = new Regex("<[^<>]*>", RegexOptions.Compiled);

    /// <summary>32-bit FNV-1a over the string's UTF-16 code units: deterministic across
    /// processes, unlike string.GetHashCode.</summary>
    public static int GetStableHashCode(this string str)
    {
        if (str == null)
        {
            return 0;
        }

        unchecked
        {
            uint hash = 2166136261u;
            foreach (char c in str)
            {
                hash ^= (byte)c;
                hash *= 16777619u;
                hash ^= (byte)(c >> 8);
                hash *= 16777619u;
            }

            return (int)hash;
        }
    }

    public static string RemoveRichTextTags(this string input)
    {
        return input == null ? null : RichTextTag.Replace(input, "");
    }
}
