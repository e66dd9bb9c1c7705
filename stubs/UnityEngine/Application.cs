// Stand-in for UnityEngine's Application: the save folder (EngineHost.PersistentDataPath), the
// old scene-loading calls, OpenURL (logged, nothing is opened), the device language (from the
// process culture), the frame-rate request (stored) and Quit (sends OnApplicationQuit).
using System;
using System.Globalization;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch,
        English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic,
        Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese,
        Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Hindi, Unknown
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get { return EngineHost.PersistentDataPath; }
        }

        public static string loadedLevelName
        {
            get { return Engine.activeSceneName; }
        }

        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }

        // The language of the process culture ("English (United States)" gives English).
        public static SystemLanguage systemLanguage
        {
            get
            {
                string english = CultureInfo.CurrentUICulture.EnglishName;
                int cut = english.IndexOfAny(new[] { ' ', '(' });
                string language = cut > 0 ? english.Substring(0, cut) : english;
                return Enum.TryParse(language, out SystemLanguage result) ? result : SystemLanguage.Unknown;
            }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.Quit();
        }
    }
}
