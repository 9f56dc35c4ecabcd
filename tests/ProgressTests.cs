/*
 * Covers the built-in and remote game configuration, the timed currency bonus, saved player
 * progress and the sound setting. Each test starts from an empty PlayerPrefs file, so stored
 * progress, caches and settings begin at their defaults. The remote test calls the private loader
 * by reflection and steps frames until the loaded configuration changes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Assets.Core.HyperEngine.Scripts.Engine;
using Assets.Core.HyperEngine.Scripts.Engine.Config;
using Assets.Core.HyperEngine.Scripts.Meta;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    public ProgressTests() => Scene.FreshPrefs();

    [Fact]
    public void Built_in_configuration_comes_from_the_engine_asset()
    {
        var config = ConfigManager.GetLoadedConfig<BaseGameConfiguration>();

        Assert.Equal(1000, config.BonusCurrencyAmount);
        Assert.Equal(60, config.BonusDurationMinutes);
        Assert.Equal(1000, config.CollectiblePrice);
    }

    [Fact]
    public void Remote_configuration_is_cached_and_falls_back_to_the_cached_then_built_in_copy()
    {
        // The asset's configuration is passed as the fallback, and the final check compares
        // against this same object.
        var builtIn = Resources.Load<HyperEngineConfig>(HyperEngineConfig.Filename).Configuration;
        var load = typeof(ConfigManager).GetMethod("LoadConfigInternal", BindingFlags.Static | BindingFlags.NonPublic).MakeGenericMethod(typeof(BaseGameConfiguration));
        try
        {
            string url;
            // Serves a configuration with distinct values, so the loaded copy is known to come
            // from the server.
            using (var server = new LocalServer("{\"BonusCurrencyAmount\":5,\"BonusDurationMinutes\":7,\"CollectiblePrice\":9}"))
            {
                url = server.Url;
                load.Invoke(null, new object[] { url, builtIn });
                Assert.True(Engine.RunUntil(() => ConfigManager.GetLoadedBaseConfig().BonusCurrencyAmount == 5, 300));
                Assert.Equal(9, ConfigManager.GetLoadedBaseConfig().CollectiblePrice);
            }

            // The server is gone, so the cached copy with 7 minutes is expected at once, then a
            // new object after the failed request, still with the cached values.
            load.Invoke(null, new object[] { url, builtIn });
            var cached = ConfigManager.GetLoadedBaseConfig();
            Assert.Equal(7, cached.BonusDurationMinutes);
            Assert.True(Engine.RunUntil(() => ConfigManager.GetLoadedBaseConfig() != cached, 300));
            Assert.Equal(7, ConfigManager.GetLoadedBaseConfig().BonusDurationMinutes);

            // An empty PlayerPrefs file drops the cache, so a failed request has to leave the
            // built-in object itself loaded.
            Scene.FreshPrefs();
            load.Invoke(null, new object[] { url, builtIn });
            Assert.True(Engine.RunUntil(() => ConfigManager.GetLoadedBaseConfig() == builtIn, 300));
        }
        finally
        {
            // Runs the loader once more with an empty url and the built-in copy, even when an
            // assertion failed.
            load.Invoke(null, new object[] { "", builtIn });
        }
    }

    [Fact]
    public void Bonus_is_granted_and_saved_once_per_interval()
    {
        int before = PlayerProgression.GetPlayerProgress().Currency;

        Assert.True(BonusManager.TryClaimBonus());
        int after = PlayerProgression.GetPlayerProgress().Currency;
        Assert.Equal(before + ConfigManager.GetLoadedBaseConfig().BonusCurrencyAmount, after);
        // Passing false must give the same currency, so the grant is saved, not only held.
        Assert.Equal(after, PlayerProgression.GetPlayerProgress(false).Currency);
        Assert.False(BonusManager.TryClaimBonus());
        // With the built-in 60-minute interval, the next bonus is due between 59 and 60 minutes
        // from now.
        Assert.InRange(BonusManager.GetNextBonusTime() - DateTime.Now, TimeSpan.FromMinutes(59), TimeSpan.FromMinutes(60));
    }

    [Fact]
    public void Player_progress_is_saved_and_read_back_with_defaults_when_none()
    {
        var progress = PlayerProgression.GetPlayerProgress(false);
        // With no saved progress the defaults are 300 currency and a first launch.
        Assert.Equal(300, progress.Currency);
        Assert.True(progress.FirstLaunch);

        // The first default collectible becomes the selection; the second is only added.
        progress.EnsureHasDefaultCollectible("red");
        progress.EnsureHasDefaultCollectible("blue");
        progress.LevelsProgression["1"] = new LevelState { IsCompleted = true, levelSavedData = new List<Vector3Int> { new Vector3Int(1, 2, 3) } };
        PlayerProgression.SavePlayerProgress(progress);

        var loaded = PlayerProgression.GetPlayerProgress(false);
        Assert.Equal("red", loaded.SelectedCollectible);
        Assert.True(loaded.HasCollectible("blue"));
        Assert.False(loaded.HasCollectible("green"));
        Assert.True(loaded.LevelsProgression["1"].IsCompleted);
        // The saved level data must survive the round trip, here z of 3.
        Assert.Equal(3, loaded.LevelsProgression["1"].levelSavedData[0].z);
    }

    [Fact]
    public void Sound_setting_is_kept()
    {
        // Sounds default to on; switching off must write the "Sounds" key.
        Assert.True(SettingsManager.Sounds.Value);
        SettingsManager.Sounds.Value = false;

        Assert.False(SettingsManager.Sounds.Value);
        Assert.True(PlayerPrefs.HasKey("Sounds"));
    }
}
