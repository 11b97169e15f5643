/*
 * Loads translation dictionaries into BrivovelTranslator.translations and resolves the translation
 * folder under the BepInEx config path. loadJson clears the table and fills it from the embedded
 * language resources. It then overlays each *.json file in the folder, keyed by its file name
 * without extension, and only then stores the folder path in defaultPath. justDefaultPath sets the
 * path without touching the disk; createDefaultPath also creates the folder when it is absent.
 */
using System.IO;
using BepInEx;

namespace SolriTia
{
  public class JsonLoader
  {
    public string defaultPath = string.Empty;
    public void loadJson()
    {
      // Translations load before defaultPath is set; loading makes the folder itself through
      // GetTranslationFiles.
      LoadTranslations();
      justDefaultPath();
    }

    public void justDefaultPath()
    {
      var configPath = Paths.ConfigPath;
      var defaultPath = Path.Combine(configPath, $"SolriTia-translation/");
      this.defaultPath = defaultPath;
    }

    public void createDefaultPath()
    {
      var configPath = Paths.ConfigPath;
      var defaultPath = Path.Combine(configPath, $"SolriTia-translation/");
      if (!Directory.Exists(defaultPath))
      {
        CreateFolder(defaultPath);
      }
      else
      {
        Launch.LogDiagnostic($"SolriTia: Folder already exists: {defaultPath}");
      }
      this.defaultPath = defaultPath;
    }

    /// <summary>
    /// folderName only labels the log line; the folder searched is always the fixed translation
    /// folder, which is created first when missing so that GetFiles has a directory to read.
    /// </summary>
    string[] GetTranslationFiles(string folderName, string extension)
    {
      var configPath = Paths.ConfigPath;
      var defaultPath = Path.Combine(configPath, $"SolriTia-translation/");
      if (!Directory.Exists(defaultPath))
      {
        CreateFolder(defaultPath);
      }
      else
      {
        Launch.LogDiagnostic($"SolriTia: Folder already exists: {defaultPath}");
      }
      var files = System.IO.Directory.GetFiles(defaultPath, extension);
      Launch.LogDiagnostic($"SolriTia:{folderName} Json Files Found: {files.Length}");
      return files;
    }

    /// <summary>
    /// Creation errors are logged and swallowed, not rethrown.
    /// </summary>
    static void CreateFolder(string path)
    {
      try
      {
        System.IO.Directory.CreateDirectory(path);
        Launch.LogDiagnostic($"SolriTia: Folder created successfully.");
      }
      catch (System.Exception e)
      {
        Launch.LogError($"Error creating translation folder: {e}");
      }
    }

    private static void LoadEmbeddedDefaults()
    {
      var assembly = System.Reflection.Assembly.GetExecutingAssembly();
      // A language whose resource is absent from the assembly is skipped, leaving no entry for it.
      string[] languages = { "English", "Polish", "Czech", "German", "Russian", "Spanish" };
      for (int i = 0; i < languages.Length; i++)
      {
        string resourceName = $"SolriTia.Translations.{languages[i]}.json";
        using (var stream = assembly.GetManifestResourceStream(resourceName))
        {
          if (stream == null) continue;
          using (var reader = new System.IO.StreamReader(stream))
          {
            LitJson.JsonData data = LitJson.JsonMapper.ToObject(reader.ReadToEnd());
            var dict = new System.Collections.Generic.Dictionary<string, string>();
            foreach (string key in data.Keys)
              dict[key] = data[key] != null ? data[key].ToString() : string.Empty;
            BrivovelTranslator.translations[languages[i]] = dict;
          }
        }
      }
    }

    void LoadTranslations()
    {
      int loadedFileCount = 0;
      // Clearing first means a reload drops languages and keys whose sources no longer exist.
      BrivovelTranslator.translations.Clear();
      LoadEmbeddedDefaults();
      var files = GetTranslationFiles("Translation", "*.json");
      foreach (var file in files)
      {
        // A file that fails to read or parse is logged and skipped, and the remaining files still
        // load.
        try
        {
          string key = Path.GetFileNameWithoutExtension(file);
          string json = System.IO.File.ReadAllText(file);
          LitJson.JsonData data = LitJson.JsonMapper.ToObject(json);
          if (data == null)
          {
            UnityEngine.Debug.LogError($"SolriTia: Loading FAILED file: {file}");
            continue;
          }

          var dict = new System.Collections.Generic.Dictionary<string, string>();
          foreach (string jsonKey in data.Keys)
            dict[jsonKey] = data[jsonKey] != null ? data[jsonKey].ToString() : string.Empty;

          // A file named after a language already loaded, such as English.json, merges into that
          // dictionary: its non-empty values override the embedded ones, and empty values leave
          // them in place. Any other file name adds a new language. Example: an embedded key with
          // "Sword" and a file value of "" keeps "Sword".
          if (!BrivovelTranslator.translations.TryGetValue(key, out var existing))
          {
            BrivovelTranslator.translations[key] = dict;
          }
          else
          {
            foreach (var kv in dict)
            {
              if (!string.IsNullOrEmpty(kv.Value))
                existing[kv.Key] = kv.Value;
            }
          }
          Launch.LogDiagnostic($"SolriTia: Json Files Language: {key}");
          loadedFileCount++;
        }
        catch (System.Exception ex)
        {
          UnityEngine.Debug.LogError($"SolriTia: Translation load failed for '{file}': {ex.Message}");
        }
      }
      Launch.LogDiagnostic($"SolriTia: Translation JsonFiles Loaded: {loadedFileCount}");
    }
  }
}
