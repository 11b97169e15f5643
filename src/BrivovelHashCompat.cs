/*
 * Computes a stable string hash. It calls the game's GetStableHashCode through reflection, trying
 * the overload that takes a bool (passed false) before the single-string one. If neither overload
 * is found or the call throws, it falls back to a local two-lane hash.
 */
using System;
using System.Reflection;

public static class BrivovelHashCompat {
  private static readonly MethodInfo _getStableHashCodeStringBool;
  private static readonly MethodInfo _getStableHashCodeString;

  static BrivovelHashCompat() {
    try {
      Type type = typeof(StringExtensionMethods);
      _getStableHashCodeStringBool = type.GetMethod(
          "GetStableHashCode",
          BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static,
          null,
          new Type[] { typeof(string), typeof(bool) },
          null);
      _getStableHashCodeString = type.GetMethod(
          "GetStableHashCode",
          BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static,
          null,
          new Type[] { typeof(string) },
          null);
    } catch {
    }
  }

  /// <summary>
  /// Null yields 0. Reflection errors are swallowed, so a non-null string still gets a number from
  /// the fallback.
  /// </summary>
  public static int StableHash(string value) {
    if (value == null) return 0;

    try {
      if (_getStableHashCodeStringBool != null)
        return (int)_getStableHashCodeStringBool.Invoke(null, new object[] { value, false });
      if (_getStableHashCodeString != null)
        return (int)_getStableHashCodeString.Invoke(null, new object[] { value });
    } catch {
    }

    return FallbackStableHash(value);
  }

  /// <summary>
  /// Folds even-indexed characters into hash1 and odd-indexed ones into hash2. For "a", hash1
  /// becomes 177573 ^ 97 = 177604, the loop breaks on the last index, and hash2 stays 5381.
  /// </summary>
  private static int FallbackStableHash(string value) {
    int hash1 = 5381;
    int hash2 = hash1;

    for (int index = 0; index < value.Length; index += 2) {
      hash1 = ((hash1 << 5) + hash1) ^ value[index];
      if (index == value.Length - 1) {
        break;
      }

      hash2 = ((hash2 << 5) + hash2) ^ value[index + 1];
    }

    return hash1 + (hash2 * 1566083941);
  }
}
