/*
 * Checks what the shared startup scene leaves behind and how single components behave when added
 * to new objects. Objects are built inactive, given fields and then activated, with Engine.Frame
 * stepping one frame so their startup code runs. Tests that change the language, the system
 * language or static flags set them back in finally blocks or at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Core.HyperEngine.Scripts.Engine.Localization;
using Assets.Scripts.UI;
using UnityEngine;
using Xunit;

public class StartupTests
{
    public StartupTests() => Scene.FreshPrefs();

    [Fact]
    public void Start_loads_the_texts_then_the_menu()
    {
        // Scene.Loaded is set by the active-scene listener during Scene's setup, so the menu was
        // loaded at startup.
        Assert.Equal("MenuScreen", Scene.Loaded);
        Assert.True(LocalizationManager.instance.GetIsReady());
        Assert.Equal("EN", LocalizationManager.instance.CurrentLanguage);
    }

    [Fact]
    public void Localized_components_follow_the_current_language()
    {
        var label = new GameObject("Label");
        // Kept inactive so the key, targets and language are set before the components start on
        // SetActive(true).
        label.SetActive(false);
        label.AddComponent<LocalizedText>().key = "Notification2";
        var chineseOnly = new GameObject("ChineseOnly");
        var localizedObject = label.AddComponent<LocalizedGameObject>();
        localizedObject.targets = new[] { chineseOnly };
        localizedObject.Language = "CN";
        label.SetActive(true);
        Engine.Frame();

        Assert.Equal("A free bonus is waiting for you", label.GetComponent<TextAdapter>().text);
        // The object meant only for Chinese stays off while English is loaded.
        Assert.False(chineseOnly.activeSelf);
        try
        {
            LocalizationManager.instance.LoadLocalizedText("CN");
            Assert.Equal("免费奖励正在等着你", LocalizationManager.instance.GetLocalizedValue("Notification2"));
        }
        finally
        {
            // Switches back to English and removes the label so later tests see the startup state.
            LocalizationManager.instance.LoadLocalizedText("EN");
            UnityEngine.Object.Destroy(label);
        }
    }

    [Fact]
    public void Chinese_system_language_loads_CN_and_an_unknown_key_gives_the_missing_text()
    {
        // A Chinese Traditional system language is expected to select CN for a manager created
        // afterwards.
        Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", "ChineseTraditional");
        try
        {
            var other = new GameObject("Localization");
            other.SetActive(false);
            var manager = other.AddComponent<LocalizationManager>();
            manager.CN = Resources.Load<TextAsset>("CN");
            other.SetActive(true);

            Assert.Equal("CN", manager.CurrentLanguage);
            Assert.Equal("你的球想你了！快回来玩吧", manager.GetLocalizedValue("Notification1"));
            // An unknown key yields this fixed text, not null or an exception.
            Assert.Equal("Localized text not found", manager.GetLocalizedValue("NoSuchKey"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", "English");
        }
    }

    [Fact]
    public void Game_configuration_copies_the_debug_flag_and_sets_the_frame_rate()
    {
        var logger = new GameObject("Logger");
        logger.SetActive(false);
        var configurationObject = new GameObject("GameConfiguration");
        configurationObject.SetActive(false);
        var configuration = configurationObject.AddComponent<GameConfiguration>();
        // Sets private inspector fields, as the scene file would.
        Engine.SetInspectorValue(configuration, "_debugMode", true);
        Engine.SetInspectorValue(configuration, "_SRLogger", logger);
        configurationObject.SetActive(true);
        Engine.Frame();

        Assert.True(GameConfiguration.DebugMode);
        Assert.True(logger.activeSelf);
        Assert.Equal(60, Application.targetFrameRate);
        UnityEngine.Object.Destroy(configurationObject);
        // DebugMode is static, so it is reset for later tests.
        GameConfiguration.DebugMode = false;
    }

    [Fact]
    public void Balls_are_a_read_only_view_over_the_asset_list()
    {
        var balls = JsonUtility.FromJson<BallsData>("{\"_ballsData\":[{\"ID\":\"red\",\"Requirement\":3},{\"ID\":\"blue\"}]}");

        Assert.Equal(new[] { "red", "blue" }, balls.Balls.Select(b => b.ID));
        Assert.Equal(3, balls.Balls.First().Requirement);
        // Balls is a read-only view, so adding through IList throws.
        Assert.Throws<NotSupportedException>(() => ((IList<CollectibleBallData>)balls.Balls).Add(new CollectibleBallData()));
    }
}
