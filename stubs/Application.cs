// Stand-in for Unity's Application, RuntimePlatform, SystemInfo and Screen: this machine's values,
// or plain desktop ones. The stand-in plays the host, so the platform and the data folder can be set.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    /// <summary>
    /// The platforms the SDK names, numbered as the comment in Runtime.mb.cs says.
    /// </summary>
    public enum RuntimePlatform
    {
        OSXPlayer = 0,
        OSXEditor = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    /// <summary>
    /// The running application.
    /// </summary>
    public static class Application
    {
        private static string dataPath;

        /// <summary>
        /// The platform the game runs on; the editor on macOS unless the host sets another.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.OSXEditor;

        /// <summary>
        /// A folder kept between runs, made on first use: unity3d/(program name) under the user's
        /// local data folder, unless the host sets another.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    string program = Assembly.GetEntryAssembly()?.GetName().Name ?? "Player";
                    dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity3d", program);
                    Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
            set { dataPath = value; }
        }
    }

    /// <summary>
    /// This machine's hardware and system; no graphics device, as in a headless player.
    /// </summary>
    public static class SystemInfo
    {
        public static string deviceName { get { return Environment.MachineName; } }
        public static string deviceModel { get { return "PC " + RuntimeInformation.OSArchitecture; } }
        public static string deviceType { get { return "Desktop"; } }
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
        public static string deviceUniqueIdentifier { get { return Environment.MachineName + "-" + Environment.UserName; } }
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static string graphicsDeviceVendor { get { return string.Empty; } }
        public static int graphicsDeviceVendorID { get { return 0; } }
        public static string graphicsDeviceVersion { get { return "NULL 1.0"; } }
    }

    /// <summary>
    /// A plain desktop screen.
    /// </summary>
    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        public static float dpi { get { return 96f; } }
        public static string orientation { get { return "Landscape"; } }
    }
}
