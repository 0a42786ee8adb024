using UnityEngine;
using System;
using System.Collections.Generic;

#if UNITY_ANDROID && AMAZON
using CommonJava;
#endif

/// <summary>
/// @brief Contains methods for interacting with Achievements.
///
/// The AGCAchievements class provides methods for retrieving game
/// achievements, updating achievement progress, and showing the Amazon
/// Game Circle Achievements overlay from within the game.
///
/// There are three public methods available:
///
/// - Requests all achievements associated with the current game.
/// - Submits new progress for a given achievement id.
/// - Shows the AGC Achievements overlay from within the game.
/// </summary>
public class AGCAchievements
{
    /// <summary>
    /// Accessor to determine if Achievements have been initialized and are
    ///  ready to be used.
    ///  
    /// @return Boolean value that indicates that achievements are ready
    /// </summary>   
    public static bool Initialized
    {
        get
        {
            return _initialized;
        }
    }

    /// <summary>
    /// Accessor to determine if the achievement list has been retrieved.
    ///  
    /// @return Boolean value that indicates that achievements are ready
    /// </summary>   
    public static bool AchievementsReady
    {
        get
        {
            return _achievementsReady;
        }
    }

    /// <summary>
    /// Accessor to the retrieved achievements list
    /// 
    /// @return The current list of achievements retrieved from the client 
    /// </summary>
    public static List<AGSAchievement> AchiementList
    {
        get
        {
            return _achievementList;
        }
    }

    /// <summary>
    /// Singleton instance of AGC Achievements.
    /// </summary>
    public static AGCAchievements Instance
    {
        get
        {
            if (_selfInstance == null)
            {
                _selfInstance = new AGCAchievements();
            }
            return _selfInstance;
        }
    }

    /// <summary>
    /// Initializes achievements: requests the achievement list and
    /// subscribes to the request and submit events.
    /// </summary>
    public void InitializeAchievements(AGCMainInitializer mainInitializer, bool debug)
    {
        _debug = debug;
        _agsMainInitializer = mainInitializer;

        RequestAchievements();
        SubscribeToAchievementRequestEvents();
        SubscribeToSubmitAchievementEvents();
        _initialized = true;
    }

    /// <summary>
    /// Destroy Achievements. Proper destruction is required to receive
    /// proper callbacks.
    /// </summary>
    public void DeinitializeAchievments()
    {
        UnsubscribeFromAchievementRequestEvents();
        UnsubscribeFromSubmitAchievementEvents();
    }

    /// <summary>
    /// Sends new progress for an achievement to the client, but only if
    /// the achievement is known and not yet unlocked.
    /// </summary>
    /// <param name="id">The unique ID for this achievement</param>
    /// <param name="progress">The new progress value of this achievement</param>
    /// <returns>True if the progress was sent to the client</returns>
    public static bool SubmitAchievement(string id, float progress)
    {
        if (_debug)
        {
            _agsMainInitializer.SetDebugMessage("ACHIEVEMENTS SUBMIT >> " + id);
        }

        bool _needSending = false;

        // first we check that we have initialized and are ready
        if (_initialized && _achievementsReady && _achievementList != null)
        {
            // then we iterate through and find a matching achievement
            // ID and confirm it's NOT unlocked
            foreach (AGSAchievement ach in _achievementList)
            {
                if (ach.id == id)
                {
                    if (_debug)
                    {
                        _agsMainInitializer.SetDebugMessage(
                            "ACHIEVEMENTS SUBMIT >> matching ID");
                    }

                    if (ach.isUnlocked == false)
                    {
                        _needSending = true;
                    }
                    break;
                }
            }
        }

        if (_needSending == true)
        {
            if (_debug)
            {
                _agsMainInitializer.SetDebugMessage(
                            "ACHIEVEMENTS SUBMIT >> sent to client");
            }
            if (progress >= 100f) _completingIds.Add(id);
            AGSAchievementsClient.UpdateAchievementProgress(id, progress);
        }
        return _needSending;
    }

    /// <summary>
    ///  Calls the game circle achievements overlay
    /// </summary>
    public static void CallAchievmentOverlay()
    {
        AGSAchievementsClient.ShowAchievementsOverlay();
    }

    private void RequestAchievements()
    {
        if (_debug)
        {
            _agsMainInitializer.SetDebugMessage("ACHIEVEMENTS REQUEST");
        }
        AGSAchievementsClient.RequestAchievements();
    }

    private void StoreAchievmentTemporarily(string id)
    {
        if (_debug)
        {
            _agsMainInitializer.SetDebugMessage("ACHIEVEMENTS STORE-TEMP " + id);
        }

        // A matching achievment sent with full progress will actually be unlocked
        // in the achievement list table, so we want to update this locally
        if (_achievementsReady && _achievementList != null && _completingIds.Contains(id))
        {
            // then we iterate through and mark the matching achievement
            // as unlocked
            foreach (AGSAchievement ach in _achievementList)
            {
                if (ach.id == id)
                {
                    if (_debug)
                    {
                        _agsMainInitializer.SetDebugMessage(
                            "ACHIEVEMENTS STORE-TEMP >> unlocked");
                    }

                    ach.isUnlocked = true;
                    break;
                }
            }
        }
    }

    // Subscribes and unsubscribes to achievements request events.
    private void SubscribeToAchievementRequestEvents()
    {
        AGSAchievementsClient.RequestAchievementsFailedEvent +=
            RequestAchievementsFailed;
        AGSAchievementsClient.RequestAchievementsSucceededEvent +=
            RequestAchievementsSucceeded;
    }

    private void UnsubscribeFromAchievementRequestEvents()
    {
        AGSAchievementsClient.RequestAchievementsFailedEvent -=
            RequestAchievementsFailed;
        AGSAchievementsClient.RequestAchievementsSucceededEvent -=
            RequestAchievementsSucceeded;
    }

    // Subscribes and unsubscribes to submit achievement progress events
    private void SubscribeToSubmitAchievementEvents()
    {
            AGSAchievementsClient.UpdateAchievementFailedEvent +=
            UpdateAchievementsFailed;
        AGSAchievementsClient.UpdateAchievementSucceededEvent +=
            UpdateAchievementsSucceeded;
    }

    private void UnsubscribeFromSubmitAchievementEvents()
    {
        AGSAchievementsClient.UpdateAchievementFailedEvent -=
            UpdateAchievementsFailed;
        AGSAchievementsClient.UpdateAchievementSucceededEvent -=
            UpdateAchievementsSucceeded;
    }

    // Called when the RequestAchievment attempts fails
    private void RequestAchievementsFailed(string error)
    {
        if (_debug)
        {
            _agsMainInitializer.SetDebugMessage(
                            "ACHIEVE CALLBACK >> request failed ERR: " + error);
        }
        UnsubscribeFromAchievementRequestEvents();
    }

    // Called when the RequestAchievement attempt succeeds
    private void RequestAchievementsSucceeded(List<AGSAchievement> achievements)
    {
        if (_debug)
        {
            if (achievements == null)
            {
                _agsMainInitializer.SetDebugMessage(
                            "ACHIEVE CALLBACK >> request succeeded: EMPTY");
            }
            else
            {
                _agsMainInitializer.SetDebugMessage(
                            "ACHIEVE CALLBACK >> request succeeded:");
                foreach (var ach in achievements)
                {
                    _agsMainInitializer.SetDebugMessage(ach.ToString());
                }
            }
        }
        _achievementList = achievements;
        _achievementsReady = true;
        UnsubscribeFromAchievementRequestEvents();
    }

    // Called when the UpdateAchievementProgress attempt fails
    private void UpdateAchievementsFailed(string achievementId,
                                                        string error)
    {
        if (_debug)
        {
            if (string.IsNullOrEmpty(achievementId))
            {
                _agsMainInitializer.SetDebugMessage(
                        "ACHIEVE CALLBACK >> update fail: invalid achievement ID");
            }
            else
            {
                _agsMainInitializer.SetDebugMessage(
                    "ACHIEVE CALLBACK >> update fail ID: " + achievementId);

                if (string.IsNullOrEmpty(error))
                {
                    _agsMainInitializer.SetDebugMessage(
                        "ACHIEVE CALLBACK >> update fail: no error message");
                }
                else
                {
                    _agsMainInitializer.SetDebugMessage(
                        "ACHIEVE CALLBACK >> update fail: " + error);
                }
            }
        }
    }

    // Called when the UpdateAchievementProgress attempt succeeds
    private void UpdateAchievementsSucceeded(string achievementId)
    {
        if (_debug)
        {
            _agsMainInitializer.SetDebugMessage(
                                "ACHIEVE CALLBACK >> update sucess: " + achievementId);
        }
        StoreAchievmentTemporarily(achievementId);
    }

    // local variables
    private static bool _initialized = false;
    private static bool _achievementsReady = false;

    private static List<AGSAchievement> _achievementList;
    // ids sent with progress 100: only their update unlocks them
    private static readonly HashSet<string> _completingIds = new HashSet<string>();
    private static AGCMainInitializer _agsMainInitializer;
    private static bool _debug = false;

    private static AGCAchievements _selfInstance;
}
