// The startup scene, played as the engine plays it: its objects are made inactive with their inspector
// values, then activated; frames run until StartupManager has loaded MenuScreen, then the application quits.
// Usage: dotnet run --project examples/Startup [eventsURL]  (an events URL sends the analytics by HTTP POST).
using System;
using AWSSDK.Examples;
using JellyTools.Appsflyer;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public static class StartupScene
{
    public const int MaxFrames = 600;

    public static GameObject[] Build(string eventsUrl)
    {
        var logger = new GameObject("SRDebugger");
        var gameConfiguration = Make<GameConfiguration>("GameConfiguration");
        Engine.SetInspectorValue(gameConfiguration, "_SRLogger", logger);

        var localization = Make<LocalizationManager>("LocalizationManager");
        localization.EN = Resources.Load<TextAsset>("EN");
        localization.CN = Resources.Load<TextAsset>("CN");

        var ads = Make<IronSourceManager>("IronSourceManager");
        var attribution = Make<AppsflyerExecuter>("AppsflyerExecuter");

        var sqs = Make<SQSExample>("Analytics");
        var sender = sqs.gameObject.AddComponent<AnalyticsEventSender>();
        sender.gameID = "BallsGame";
        sender.SQS = sqs;
        if (eventsUrl != null)
        {
            sender.eventsURL = eventsUrl;
            sender.UseAmazonSQS = false;
        }

        var purchases = Make<PurchaseManager>("PurchaseManager");
        var startup = Make<StartupManager>("StartupManager");

        var scene = new[] { gameConfiguration.gameObject, localization.gameObject, ads.gameObject, attribution.gameObject, sqs.gameObject, purchases.gameObject, startup.gameObject };
        foreach (var sceneObject in scene)
        {
            sceneObject.SetActive(true);
        }
        return scene;
    }

    private static T Make<T>(string name) where T : MonoBehaviour
    {
        var sceneObject = new GameObject(name);
        sceneObject.SetActive(false);
        return sceneObject.AddComponent<T>();
    }

    public static int Main(string[] args)
    {
        string loaded = null;
        SceneManager.activeSceneChanged += (previous, next) => loaded = next.name;
        Build(args.Length > 0 ? args[0] : null);
        if (!Engine.RunUntil(() => loaded == "MenuScreen" && CodelessIAPStoreListener.initializationComplete, MaxFrames))
        {
            Console.Error.WriteLine("MenuScreen and the store were not ready within " + MaxFrames + " frames");
            return 1;
        }
        Debug.Log("Texts: " + LocalizationManager.instance.CurrentLanguage + ", Notification1 = " + LocalizationManager.instance.GetLocalizedValue("Notification1"));
        Application.Quit();
        // Frames go on until what the quit started (an event posted over HTTP) has finished.
        Engine.RunUntil(() => Engine.Idle, MaxFrames);
        return 0;
    }
}
