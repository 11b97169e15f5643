/*
 * Merges the mod's translation tables into the game's localization. GetTranslations builds one
 * dictionary for a language, with the English table as the base and non-empty localized entries
 * laid over it, and AddTranslations pushes each entry into a Localization instance as a word.
 * Three Harmony hooks call this pair: a postfix on the start screen's GUI setup, and
 * first-priority prefixes on SetupLanguage and LoadCSV. Every hook catches and logs its own
 * exceptions, so an error is reported instead of propagating into the game method.
 */
using HarmonyLib;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolriTia.Patches
{
	public static class LocalizationPatchHelpers
	{
		public static Dictionary<string, string> GetTranslations(string language)
		{
			try
			{
				// English is loaded first so it serves as the base. Localized entries override it,
				// and keys that are missing or empty keep the English text.
				Dictionary<string, string> english = BrivovelTranslator.getLanguage("English");
				// The match ignores case, so "english" also returns the English table as it is,
				// with no copy, and that table may be null.
				if (string.Equals(language, "English", StringComparison.OrdinalIgnoreCase))
				{
					return english;
				}

				Dictionary<string, string> localized = BrivovelTranslator.getLanguage(language);
				// When only the localized table is missing, the English table is returned, even if
				// it is null.
				if (localized == null)
				{
					Launch.LogDiagnostic("Did not find translation file for '" + language + "'; using English fallback.");
					return english;
				}

				// A copy is made so the cached English dictionary is not mutated by the merge.
				Dictionary<string, string> resolved = (english != null)
					? new Dictionary<string, string>(english)
					: new Dictionary<string, string>();
				foreach (KeyValuePair<string, string> pair in localized)
				{
					if (!string.IsNullOrEmpty(pair.Value))
					{
						resolved[pair.Key] = pair.Value;
					}
				}
				return resolved;
			}
			catch (Exception e)
			{
				Debug.LogError("[SolriTia] GetTranslations failed: " + e);
			}
			// Null signals failure. AddTranslations then only logs a warning.
			return null;
		}

		public static void AddTranslations(Dictionary<string, string> translations, Localization localizationInstance = null)
		{
			if (translations != null)
			{
				// With no instance passed, the global instance is used. If neither exists, nothing
				// is added and no warning is logged.
				Localization localization = localizationInstance ?? Localization.instance;
				if (localization == null)
				{
					return;
				}
				foreach (KeyValuePair<string, string> item in translations)
				{
					// Each word is added in its own try block, so one bad entry does not stop the
					// rest.
					try
					{
						localization.AddWord(item.Key, item.Value);
					}
					catch (Exception e)
					{
						Debug.LogError("[SolriTia] AddTranslations failed for " + item.Key + ": " + e);
					}
				}
				return;
			}
			Debug.LogWarning("[SolriTia] No translation file found!");
		}
	}

	[HarmonyPatch(typeof(FejdStartup), "SetupGui")]
	public static class FejdStartup_SetupGUI
	{
		private static void Postfix()
		{
			try
			{
				if (Localization.instance != null)
				{
					// The language comes from the game's current selection, so the words added
					// here follow whichever language the player has chosen.
					string selectedLanguage = Localization.instance.GetSelectedLanguage();
					Dictionary<string, string> translations = LocalizationPatchHelpers.GetTranslations(selectedLanguage);
					LocalizationPatchHelpers.AddTranslations(translations);
				}
			}
			catch (Exception e)
			{
				Debug.LogError("[SolriTia] FejdStartup_SetupGUI.Postfix failed: " + e);
			}
		}
	}

	[HarmonyPatch(typeof(Localization), "SetupLanguage")]
	[HarmonyPriority(Priority.First)]
	public static class Translation_SetupLanguage
	{
		/// <summary>
		/// The language argument is used directly, so the words are added for the language being
		/// set up, before the original method runs.
		/// </summary>
		private static void Prefix(Localization __instance, string language)
		{
			try
			{
				Dictionary<string, string> translations = LocalizationPatchHelpers.GetTranslations(language);
				LocalizationPatchHelpers.AddTranslations(translations, __instance);
			}
			catch (Exception e)
			{
				Debug.LogError("[SolriTia] Translation_SetupLanguage.Prefix failed: " + e);
			}
		}
	}

	[HarmonyPatch(typeof(Localization), "LoadCSV")]
	[HarmonyPriority(Priority.First)]
	public static class Translation_LoadCSV
	{
		/// <summary>
		/// This does the same as the SetupLanguage prefix, so the words are added again whenever a
		/// language's CSV is loaded.
		/// </summary>
		private static void Prefix(Localization __instance, string language)
		{
			try
			{
				Dictionary<string, string> translations = LocalizationPatchHelpers.GetTranslations(language);
				LocalizationPatchHelpers.AddTranslations(translations, __instance);
			}
			catch (Exception e)
			{
				Debug.LogError("[SolriTia] Translation_LoadCSV.Prefix failed: " + e);
			}
		}
	}
}
