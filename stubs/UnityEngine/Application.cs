// Stand-in for UnityEngine.Application: the save folder (persistentDataPath, which the host and tests may
// set), the loaded scene's name, the log event, and Quit (which writes PlayerPrefs, as Unity does at quit).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string dataFolder;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        public static string persistentDataPath
        {
            get
            {
                if (dataFolder == null)
                    dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", productName);
                Directory.CreateDirectory(dataFolder);
                return dataFolder;
            }
            set { dataFolder = value; }
        }
        /// <summary>
        /// Always "Game" in this stub; Unity returns the product name set in the player settings.
        /// </summary>
        public static string productName { get { return "Game"; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool isQuitting { get; private set; }
        public static string lastOpenedURL { get; private set; }
        public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }

        /// <summary>
        /// This stub only records the address; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { lastOpenedURL = url; }

        public static void Quit()
        {
            isQuitting = true;
            PlayerPrefs.Save();
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            if (logMessageReceived != null) logMessageReceived(condition, stackTrace, type);
        }

        internal static void Reset() { isQuitting = false; }
    }
}
