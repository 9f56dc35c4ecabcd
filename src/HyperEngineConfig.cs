/*
 * An asset loaded from Resources under the same name as Filename. It pairs an optional remote
 * configuration address with the built-in game configuration, both set in the inspector and
 * exposed read-only.
 */
using Assets.Core.HyperEngine.Scripts.Engine.Config;
using UnityEngine;

[CreateAssetMenu(fileName = "New hyper engine configuration", menuName = "Hyper Engine/Hyper Engine configuration file", order = 0)]
public class HyperEngineConfig : ScriptableObject
{
    public const string Filename = "Hyper Engine Config";
    public const string FullPath = "Resources/" + Filename;

    [SerializeField]
    private string _remoteConfigUrl;
    public string RemoteConfigUrl => _remoteConfigUrl;

    [SerializeField]
    private BaseGameConfiguration _configuration;
    public BaseGameConfiguration Configuration => _configuration;
}
