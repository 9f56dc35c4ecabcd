/*
 * Decides which game configuration GetLoadedBaseConfig and GetLoadedConfig return. It loads the
 * engine asset from Resources and makes its built-in configuration current. When a remote address
 * is set, a copy cached in player preferences takes over at once and a download starts. The
 * download result, or on failure the cached or built-in copy, becomes the final value. All of
 * these steps write the one shared static field, so callers can see different configurations at
 * different times.
 */
using Assets.Core.JellyTools.External_Utils.PlayerPrefs;
using JellyTools.Utils;
using UnityEngine;
using System.Reflection;

namespace Assets.Core.HyperEngine.Scripts.Engine.Config
{
    public static class ConfigManager
    {
        /// <summary>
        /// Stays null when the engine asset or its configuration is missing.
        /// </summary>
        private static BaseGameConfiguration _loadedConfig;

        static ConfigManager()
        {
            LoadConfig();
        }

        [RuntimeInitializeOnLoadMethod]
        private static void LoadConfig()
        {
            // LoadConfig runs from both the static constructor and Unity's load hook. This check
            // makes the later call return once a configuration is set.
            if (_loadedConfig != null)
            {
                return;
            }

            HyperEngineConfig engineConfig = Resources.Load<HyperEngineConfig>(HyperEngineConfig.Filename);

            if (engineConfig == null)
            {
                Debug.LogError("[HyperEngine] Failed to find engine config file!");
                return;
            }

            if (engineConfig.Configuration == null)
            {
                Debug.LogError("[HyperEngine] No game configuration set up!");
                return;
            }

            _loadedConfig = engineConfig.Configuration;

            // The generic method is built for the asset's runtime type, so T in LoadConfigInternal
            // is the concrete subclass. The created instance and the cache entry then use that
            // subclass rather than the base type.
            MethodInfo loadConfigInternalInfo = typeof(ConfigManager).GetMethod("LoadConfigInternal", BindingFlags.Static | BindingFlags.NonPublic);

            MethodInfo methodInfo = loadConfigInternalInfo.MakeGenericMethod(engineConfig.Configuration.GetType());

            methodInfo.Invoke(null, new object[] { engineConfig.RemoteConfigUrl, engineConfig.Configuration });
        }

        private static void LoadConfigInternal<T>(string url, T builtInConfig) where T : BaseGameConfiguration, new()
        {
            if (StringUtil.IsNullOrEmpty(url))
            {

                _loadedConfig = builtInConfig;
                return;
            }

            T tempConfig = ScriptableObject.CreateInstance<T>();
            // The cache is keyed by the type's full name and defaults to null, so Value is null
            // until a downloaded configuration has been stored here.
            var storedConfig = new ScriptableObjectPlayerPrefField<T>(typeof(T).ToString(), null);

            // A cached remote copy takes effect immediately, before the new download completes.
            if (storedConfig.Value != null)
            {
                _loadedConfig = storedConfig.Value;
            }

            WWWUtil.LoadData(url, 10f, tempConfig).Done((loadedConfig) =>
            {
                // A null download result falls back to the cached copy and then to the built-in
                // one. Only a non-null result overwrites the cache.
                if (loadedConfig == null)
                {
                    loadedConfig = storedConfig.Value ?? builtInConfig;
                }
                else
                {
                    storedConfig.Value = loadedConfig;
                }

                _loadedConfig = loadedConfig;
            });
        }

        public static BaseGameConfiguration GetLoadedBaseConfig()
        {
            return _loadedConfig;
        }

        public static T GetLoadedConfig<T>() where T : BaseGameConfiguration
        {
            // Returns null when the current configuration is not a T.
            return _loadedConfig as T;
        }
    }
}
