// The startup scene, built and run once for all tests as the start does, on the Android platform, with
// PlayerPrefs in temporary files; and the helpers that read what the scene sends.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using AWSSDK.Examples;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Scene
{
    private static readonly string PrefsFolder = Directory.CreateTempSubdirectory("prefs").FullName;
    public static string Loaded { get; private set; }
    public static readonly SQSExample Sqs;
    public static readonly IronSourceManager Ads;

    static Scene()
    {
        AppDomain.CurrentDomain.ProcessExit += (s, e) => Directory.Delete(PrefsFolder, true);
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", "Android");
        Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", "English");
        FreshPrefs();
        SceneManager.activeSceneChanged += (previous, next) => Loaded = next.name;
        var objects = StartupScene.Build(null);
        Sqs = objects.Select(o => o.GetComponent<SQSExample>()).First(c => c != null);
        Ads = IronSourceManager.instance;
        Engine.RunUntil(() => Loaded != null, StartupScene.MaxFrames);
    }

    /// <summary>Points PlayerPrefs at a new, empty file.</summary>
    public static void FreshPrefs() => Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(PrefsFolder, Guid.NewGuid() + ".json"));

    /// <summary>The analytics events queued since the last call, decoded from Base64 JSON.</summary>
    public static JObject[] TakeEvents()
    {
        var events = Sqs.Messages.Select(Decode).ToArray();
        Sqs.Messages.Clear();
        return events;
    }

    public static JObject Decode(string message) => JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(message)));

    /// <summary>What the action logs.</summary>
    public static string Log(Action action)
    {
        var console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    public static void WithPlatform(RuntimePlatform platform, Action action)
    {
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", platform.ToString());
        try
        {
            action();
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_PLATFORM", "Android");
        }
    }
}

/// <summary>An HTTP server on this machine that answers every request with one body and keeps what it is sent.</summary>
public sealed class LocalServer : IDisposable
{
    private readonly HttpListener _listener = new HttpListener();
    public readonly ConcurrentQueue<string> Received = new ConcurrentQueue<string>();
    public readonly string Url;

    public LocalServer(string answer)
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        _listener.Prefixes.Add(Url);
        _listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                var context = await _listener.GetContextAsync();
                Received.Enqueue(new StreamReader(context.Request.InputStream).ReadToEnd());
                context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(answer));
                context.Response.Close();
            }
        });
    }

    public void Dispose() => _listener.Close();
}
