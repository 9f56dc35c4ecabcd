// Stand-in for the Unity engine: Application, Debug, Mathf, Time, SystemInfo, Network, Vector3Int and the
// script attributes. Settings (environment variables): UNITY_PLATFORM (a RuntimePlatform name; default this
// machine's) and UNITY_SYSTEM_LANGUAGE (a SystemLanguage name; default this machine's locale).
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        IPhonePlayer,
        Android,
        LinuxPlayer
    }

    public enum SystemLanguage
    {
        Chinese,
        English,
        ChineseSimplified,
        ChineseTraditional,
        Unknown
    }

    public static class Application
    {
        public static RuntimePlatform platform => Setting("UNITY_PLATFORM", OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer);

        /// <summary>
        /// This stub parses the locale's English name against its own five languages, so any locale
        /// outside them gives Unknown where Unity would name it; UNITY_SYSTEM_LANGUAGE, matched
        /// case-insensitively, overrides the locale.
        /// </summary>
        public static SystemLanguage systemLanguage => Setting("UNITY_SYSTEM_LANGUAGE",
            Enum.TryParse(CultureInfo.GetCultureInfo(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName).EnglishName, out SystemLanguage language) ? language : SystemLanguage.Unknown);

        public static string productName => (Assembly.GetEntryAssembly() ?? typeof(Application).Assembly).GetName().Name;

        /// <summary>
        /// Unity gives the version from the player settings, while this stub gives the entry
        /// assembly's version.
        /// </summary>
        public static string version => (Assembly.GetEntryAssembly() ?? typeof(Application).Assembly).GetName().Version.ToString();

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// In Unity, Quit ends the player; this stub only sends OnApplicationQuit to the live
        /// behaviours through Engine, and the process keeps running.
        /// </summary>
        public static void Quit() => Engine.Broadcast("OnApplicationQuit");

        private static T Setting<T>(string variable, T fallback) where T : struct =>
            Enum.TryParse(Environment.GetEnvironmentVariable(variable), true, out T value) ? value : fallback;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Mathf
    {
        public static int Max(int a, int b) => Math.Max(a, b);
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Time
    {
        private static readonly Stopwatch Clock = Stopwatch.StartNew();
        public static float realtimeSinceStartup => (float)Clock.Elapsed.TotalSeconds;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
        public static string operatingSystem => RuntimeInformation.OSDescription;
    }

    public struct NetworkPlayer
    {
        public string ipAddress => NetworkInterface.GetAllNetworkInterfaces()
            .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
            .SelectMany(n => n.GetIPProperties().UnicastAddresses).Select(a => a.Address)
            .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)?.ToString() ?? "127.0.0.1";
    }

    public static class Network
    {
        public static NetworkPlayer player => new NetworkPlayer();
    }

    public struct Vector3Int
    {
        public int x, y, z;

        public Vector3Int(int x, int y, int z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }
}
