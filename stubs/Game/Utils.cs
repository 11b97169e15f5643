// Stand-in for the game's general helpers: recovering the prefab name an object was instantiated from.
using UnityEngine;

public static class Utils
{
    public static string GetPrefabName(GameObject gameObject)
    {
        return gameObject != null ? GetPrefabName(gameObject.name) : "";
    }

    /// <summary>Drops a "(Clone)" suffix and anything after it, then a trailing " (n)" copy
    /// number, e.g. "Boar(Clone)" and "Boar (2)" both give "Boar".</summary>
    public static string GetPrefabName(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return name ?? "";
        }

        int clone = name.IndexOf("(Clone)", System.StringComparison.Ordinal);
        if (clone >= 0)
        {
            name = name.Substring(0, clone);
        }

        if (name.EndsWith(")", System.StringComparison.Ordinal))
        {
            int open = name.LastIndexOf(" (", System.StringComparison.Ordinal);
            if (open >= 0 && open + 2 < name.Length - 1)
            {
                string number = name.Substring(open + 2, name.Length - open - 3);
                if (int.TryParse(number, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out _))
                {
                    name = name.Substring(0, open);
                }
            }
        }

        return name;
    }
}
