// Stand-in for the Unity engine: Application (the data folder, a setting; opening a link prints it; Quit writes PlayerPrefs and ends the host's loop) and Screen.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        // The folder of saved data: UNITY_PERSISTENT_DATA_PATH, else a folder beside the program.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(AppContext.BaseDirectory, "PersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("[Application] OpenURL " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("[Application] Quit");
            Host.Quit();
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 720; }
        }

        public static int height
        {
            get { return 1280; }
        }
    }
}

namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate()
        {
            System.Console.WriteLine("[Device] Vibrate");
        }
    }
}
