/*
 * Starts the Amazon GameCircle client only when the app runs on Android with the main manager set
 * to the Amazon environment, and otherwise switches itself off. Awake calls InitializeAGC, which
 * records a request in the shared static status, subscribes to the client's ready and not-ready
 * events and calls AGSClient.Init. On ready it applies the popup settings and hands itself to the
 * whisper-sync and achievements singletons. On not-ready it schedules another attempt five seconds
 * later while attempts remain. Debug lines from this class and from those services collect in a
 * list that OnGUI draws.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AGCMainInitializer : MonoBehaviour
{
    public enum AGCInitializationStatus : int
    {
        Uninitialized,
        InitializationRequested,
        Ready,
        Unavailable
    }

    /// <summary>
    /// Static, so other code can read the result through InitializationStatus without a reference
    /// to this component.
    /// </summary>
    static AGCInitializationStatus _initializationStatus = AGCInitializationStatus.Uninitialized;
    public static AGCInitializationStatus InitializationStatus { get { return _initializationStatus; } }

    #region Editor variables

    public bool debugMainInit;
    public bool debugWisperSync;
    public bool debugAchievments;

    #endregion

    #region Inspector Variables

    private bool _usesLeaderboards;
    private bool _usesAchievements = true;
    private bool _usesWhisperSync = true;
    private bool _enablePopups = true;
    private GameCirclePopupLocation _toastLocation = GameCirclePopupLocation.BOTTOM_CENTER;
    /// <summary>
    /// Each failure that sees a value above zero starts a retry that lowers it by one. Starting at
    /// 10, retries run at 10 down to 1, so Init is called at most 11 times.
    /// </summary>
    private int _initAttempts = 10; // retry this many times

    #endregion

    #region Private Member Variables

    private AGCWhisperSync _agcWhisperSync;
    private AGCAchievements _agcAchievements;

    /// <summary>
    /// Lets the unsubscribe run only once, whether a handler or OnDestroy reaches it first.
    /// </summary>
    private bool _listeningToEvents;

    private List<string> _debugList = new List<string>();

    #endregion

    #region MonoBehaviour Life-cycle

    public void Awake()
    {
        // Disabling here also stops OnGUI, and it makes OnDestroy skip cleanup, because both of
        // those check or depend on enabled.
        if (UnityEngine.Application.platform == RuntimePlatform.Android && (Common.mainManager.androidEnvironment == AndroidEnvironment.Amazon))
        {
            enabled = true;
        }
        else
        {
            enabled = false;
        }

        if (enabled)
        {
            if (debugMainInit)
            SetDebugMessage("AmazonGameCircle MODULE >> initializing");

            InitializeAGC();
        }
    }

    public void OnDestroy()
    {
        if (enabled)
        {
            UnsubscribeFromGameCircleInitializationEvents();
            CleanUpAGCServices();
        }
    }

    IEnumerator RetryInitializeAfterDelay()
    {
        yield return new WaitForSeconds(5);
        _initAttempts--;
        InitializeAGC();
    }
    #endregion

    #region Private Methods

    void InitializeAGC()
    {
        // Set again on every retry, so Unavailable is visible only between a failure and the next
        // attempt.
        _initializationStatus = AGCInitializationStatus.InitializationRequested;
        SubscribeToGameCircleInitializationEvents();
        AGSClient.Init(_usesLeaderboards, _usesAchievements, _usesWhisperSync);
    }

    void SubscribeToGameCircleInitializationEvents()
    {
        // Safe to repeat on each retry, because both handlers unsubscribe before a retry is
        // scheduled, so the handlers never stack up.
        _listeningToEvents = true;
        AGSClient.ServiceReadyEvent += ServiceReadyHandler;
        AGSClient.ServiceNotReadyEvent += ServiceNotReadyHandler;
    }

    void UnsubscribeFromGameCircleInitializationEvents()
    {
        if (_listeningToEvents)
        {
            _listeningToEvents = false;
            AGSClient.ServiceReadyEvent -= ServiceReadyHandler;
            AGSClient.ServiceNotReadyEvent -= ServiceNotReadyHandler;
        }
    }

    void ServiceNotReadyHandler(string error)
    {
        if (debugMainInit)
        SetDebugMessage("AGC READY CALLBACK >> is not ready");

        _initializationStatus = AGCInitializationStatus.Unavailable;
        UnsubscribeFromGameCircleInitializationEvents();

        if (_initAttempts > 0)
            StartCoroutine(RetryInitializeAfterDelay());
    }

    void ServiceReadyHandler()
    {
        if (debugMainInit)
        SetDebugMessage("AGC READY CALLBACK >> is ready");

        _initializationStatus = AGCInitializationStatus.Ready;
        UnsubscribeFromGameCircleInitializationEvents();

        // Popup options are applied only after the client reports ready.
        AGSClient.SetPopUpEnabled(_enablePopups);
        AGSClient.SetPopUpLocation(_toastLocation);

        SetUpAGCServices();
    }

    /// <summary>
    /// Each service gets this component so that its debug messages land in the same on-screen list.
    /// </summary>
    void SetUpAGCServices()
    {
        if (_usesWhisperSync)
        {
            _agcWhisperSync = AGCWhisperSync.Instance;
            _agcWhisperSync.InitializeWhisperSync(this, debugWisperSync);
        }

        if (_usesAchievements)
        {
            _agcAchievements = AGCAchievements.Instance;
            _agcAchievements.InitializeAchievements(this, debugAchievments);
        }
    }

    void CleanUpAGCServices()
    {
        if (_agcWhisperSync != null)
        {
            _agcWhisperSync.DeinitializeWhispersync();
        }
        if (_agcAchievements != null)
        {
            _agcAchievements.DeinitializeAchievments();
        }
    }

    public void OnGUI()
    {
        if (debugMainInit)
        {
            GUILayout.BeginHorizontal();
            GUILayout.Space(100);
            GUILayout.BeginVertical();
            foreach (string entry in _debugList)
            {
                GUILayout.Label(entry);
            }
            GUILayout.EndVertical();
            GUILayout.EndHorizontal();
        }
    }
    #endregion

    public void SetDebugMessage(string meassage)
    {
        // The list is cleared once it passes 30 entries. With 31 entries, the next message empties
        // the list and becomes its only entry.
        if (_debugList.Count > 30)
        {
            _debugList.Clear();
        }
        // Each message is stamped with Time.time, the seconds since startup.
        _debugList.Add(meassage+" " +Time.time);
    }

    public bool GetDebuggable()
    {
        return debugMainInit;
    }
}
