/*
 * Wraps the Whispersync game data map in a singleton that is created on demand and keeps all of
 * its state in static fields. Once the client is ready, AGCMainInitializer calls
 * InitializeWhisperSync, which fetches the map and subscribes the instance's handlers to the sync
 * events. DeinitializeWhispersync undoes both steps. The static store and restore methods use a
 * single "UnlockedLevels" number, and only while initialized and while the client reports the
 * service ready. When new cloud data arrives, it goes straight through the restore method to the
 * main manager.
 */
using UnityEngine;

public class AGCWhisperSync
{
    private static bool _initialized = false;
    public static bool Initialized { get { return _initialized; } }

    /// <summary>
    /// Set together with _debug in InitializeWhisperSync, so every debug path that uses it runs
    /// only after it has been assigned.
    /// </summary>
    private static AGCMainInitializer _agsMainInitializer;

    #region Local Variables

    private static AGSGameDataMap _dataMap;

    #endregion

    #region Editor Variables
    private static bool _debug;
    #endregion

    /// <summary>
    /// The debug flag and initializer are replaced on every call, but the data map is fetched only
    /// once until DeinitializeWhispersync. If GetGameData returns null, nothing is subscribed,
    /// Initialized stays false, and a later call tries again.
    /// </summary>
    public void InitializeWhisperSync(AGCMainInitializer mainInitializer,bool debug)
    {
         _debug = debug;
        _agsMainInitializer = mainInitializer;
        if (_dataMap != null)
        {
            return;
        }

        _dataMap = AGSWhispersyncClient.GetGameData();

        if (_dataMap != null)
        {
            SubscribeToDataEvents();
            _initialized = true;
        }
    }

    private static AGCWhisperSync _selfInstance;
    /// <summary>
    /// The first read creates the instance, and every later read returns that same object.
    /// </summary>
    public static AGCWhisperSync Instance
    {
        get
        {
            if (_selfInstance == null)
            {
                _selfInstance = new AGCWhisperSync();
            }
            return _selfInstance;
        }
    }

    
    /// <summary>
    /// Clearing the map lets the next InitializeWhisperSync fetch it again and subscribe again.
    /// </summary>
    public void DeinitializeWhispersync()
    {
        UnsubscribeFromDataEvents();
        _dataMap = null;
        _initialized = false;
    }

    /// <summary>
    /// Returns true only when the class is initialized, the service is ready and the map exists.
    /// Only levelsUnlocked is written, into a highest-number slot.
    /// </summary>
    public static bool StoreGameStateToCloud(int levelsUnlocked, int currentLevel, int licenseCode)
    {
        if (_initialized)
        {
                if (_debug)
                    _agsMainInitializer.SetDebugMessage("WS STORE TO CLOUD");

            if (AGSClient.IsServiceReady() && _dataMap != null)
            {
                // The using block disposes the syncable number handle as soon as the value is set.
                using (AGSSyncableNumber unlockedLevels = _dataMap.GetHighestNumber("UnlockedLevels"))
                {
                     unlockedLevels.Set(levelsUnlocked);
                    if (_debug)
                        _agsMainInitializer.SetDebugMessage("WS STORE TO CLOUD >> success LV " + levelsUnlocked);
                }

                // Asks the client to push the local change to the cloud once the value is set.
                AGSWhispersyncClient.Synchronize();
                return true;
            }
            else if (_debug)
            {
                _agsMainInitializer.SetDebugMessage("WS STORE TO CLOUD >> failed");
                    
            }
        }

        return false;
    }

    public static CloudGameState RestoreGameStateFromCloud()
    {
        // A -1 in each field marks a value that was not restored. Only unlockedLevels can be
        // overwritten, so if the class is not initialized or the service is not ready, the caller
        // gets (-1, -1, -1).
        CloudGameState restoredState = new CloudGameState(-1, -1, -1);
        
        if (_initialized)
        {
            if (_debug)
                _agsMainInitializer.SetDebugMessage("WS RESTORE FROM CLOUD");
            if (AGSClient.IsServiceReady() && _dataMap != null)
            {
                using (AGSSyncableNumber unlockedLevels = _dataMap.GetHighestNumber("UnlockedLevels"))
                {
                  restoredState.unlockedLevels = unlockedLevels.AsInt();

                    if (_debug)
                        _agsMainInitializer.SetDebugMessage("WS RESTORE FROM CLOUD >> success LV: "+ restoredState.unlockedLevels);
                }
            }
            else if (_debug)
                _agsMainInitializer.SetDebugMessage("WS RESTORE FROM CLOUD >> failed ERR: " + restoredState.unlockedLevels); 
        }

        return restoredState;
    }

    # region DataEvents

    /// <summary>
    /// Hooks the instance methods of the singleton, so exactly one set of handlers is attached for
    /// each successful initialization.
    /// </summary>
    private void SubscribeToDataEvents()
    {
        AGSWhispersyncClient.OnNewCloudDataEvent += OnNewCloudData;
        AGSWhispersyncClient.OnDataUploadedToCloudEvent += OnDataUploadedToCloud;
        AGSWhispersyncClient.OnThrottledEvent += OnThrottled;
        AGSWhispersyncClient.OnDiskWriteCompleteEvent += OnDiskWriteComplete;
        AGSWhispersyncClient.OnFirstSynchronizeEvent += OnFirstSynchronize;
        AGSWhispersyncClient.OnAlreadySynchronizedEvent += OnAlreadySynchronized;
        AGSWhispersyncClient.OnSyncFailedEvent += OnSyncFailed;
    }

    private void UnsubscribeFromDataEvents()
    {
        AGSWhispersyncClient.OnNewCloudDataEvent -= OnNewCloudData;
        AGSWhispersyncClient.OnDataUploadedToCloudEvent -= OnDataUploadedToCloud;
        AGSWhispersyncClient.OnThrottledEvent -= OnThrottled;
        AGSWhispersyncClient.OnDiskWriteCompleteEvent -= OnDiskWriteComplete;
        AGSWhispersyncClient.OnFirstSynchronizeEvent -= OnFirstSynchronize;
        AGSWhispersyncClient.OnAlreadySynchronizedEvent -= OnAlreadySynchronized;
        AGSWhispersyncClient.OnSyncFailedEvent -= OnSyncFailed;
    }


    void OnNewCloudData()
    {
        if (_debug)
            _agsMainInitializer.SetDebugMessage("WS DATA CALLBACK >> received new");

        // If the service is not ready at this moment, the main manager receives the all -1 state.
        Common.mainManager.SyncGameFromCloud(RestoreGameStateFromCloud());
    }

    void OnDataUploadedToCloud()
    {
        if (_debug)
            _agsMainInitializer.SetDebugMessage("WS DATA CALLBACK >> uploaded to cloud");
    }

    void OnThrottled()
    {
    }

    void OnDiskWriteComplete()
    {
        if (_debug)
            _agsMainInitializer.SetDebugMessage("WS DATA CALLBACK >> written to disk");
    }

    void OnFirstSynchronize()
    {
        if (_debug)
            _agsMainInitializer.SetDebugMessage("WS DATA CALLBACK >> first sync");
    }

    void OnAlreadySynchronized()
    {
        if (_debug)
            _agsMainInitializer.SetDebugMessage("WS DATA CALLBACK >> already synced");
    }

    void OnSyncFailed()
    {
        if (_debug)
        {
            _agsMainInitializer.SetDebugMessage("WS DATA CALLBACK >> sync failed");
            // The failure reason comes from the client's static failReason field and is logged on
            // its own line.
            _agsMainInitializer.SetDebugMessage("REASON: " + AGSWhispersyncClient.failReason);
        }
    }
    #endregion
}
