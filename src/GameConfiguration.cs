/*
 * A persistent startup object that publishes itself as the static instance. It copies its
 * inspector debug flag to the static DebugMode and shows the logger object only in debug mode. It
 * optionally initializes notifications and sets a 60 frames per second target.
 */
using UnityEngine;
public class GameConfiguration : MonoBehaviour
{

    public static GameConfiguration instance;

    #region Debuging Parameters
    public static bool DebugMode;
    [SerializeField]
    bool _debugMode;
    [SerializeField]
    GameObject _SRLogger;
    #endregion

    #region Notification Parameters
    [SerializeField]
    bool _useNotifications = true;
    #endregion
	
    // Use this for initialization
    void Awake ()
    {
        instance = this;

        DontDestroyOnLoad(gameObject);

        DebugMode = _debugMode;
        // _SRLogger must be assigned in the inspector, or Awake throws here before notifications
        // are set up.
        _SRLogger.SetActive(DebugMode);

        if (_useNotifications)
        {
            NotificationManager.Initialize();
        }
    }

    private void Start()
    {
        Application.targetFrameRate = 60;
    }

}
