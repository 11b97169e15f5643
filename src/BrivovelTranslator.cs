/*
 * Holds a shared, publicly writable table of per-language string maps; getLanguage returns a
 * language's map, or null for a null or unknown language.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolriTia {
  public class BrivovelTranslator {
    public static Dictionary<string, Dictionary<string, string>> translations = new Dictionary<string, Dictionary<string, string>>();

    public static Dictionary<string, string> getLanguage(string language) {
      return language != null && translations.TryGetValue(language, out var result) ? result : null;
    }
  }
}
