// SKELETON
using System;
using System.Collections.Generic;
public enum GameCirclePopupLocation { BOTTOM_CENTER }
public static class AGSClient {
	public static event Action ServiceReadyEvent;
	public static event Action<string> ServiceNotReadyEvent;
	public static void Init (bool leaderboards, bool achievements, bool whispersync) {}
	public static void SetPopUpEnabled (bool enabled) {}
	public static void SetPopUpLocation (GameCirclePopupLocation location) {}
	public static bool IsServiceReady () { return false; }
}
public class AGSAchievement { public string id; public bool isUnlocked; }
public static class AGSAchievementsClient {
	public static event Action<string> RequestAchievementsFailedEvent;
	public static event Action<List<AGSAchievement>> RequestAchievementsSucceededEvent;
	public static event Action<string, string> UpdateAchievementFailedEvent;
	public static event Action<string> UpdateAchievementSucceededEvent;
	public static void RequestAchievements () {}
	public static void UpdateAchievementProgress (string id, float progress) {}
	public static void ShowAchievementsOverlay () {}
}
public static class AGSWhispersyncClient {
	public static string failReason;
	public static event Action OnNewCloudDataEvent, OnDataUploadedToCloudEvent, OnThrottledEvent, OnDiskWriteCompleteEvent, OnFirstSynchronizeEvent, OnAlreadySynchronizedEvent, OnSyncFailedEvent;
	public static AGSGameDataMap GetGameData () { return null; }
	public static void Synchronize () {}
}
public class AGSGameDataMap { public AGSSyncableNumber GetHighestNumber (string name) { return null; } }
public class AGSSyncableNumber : IDisposable { public void Set (int v) {} public int AsInt () { return 0; } public void Dispose () {} }
public static class GameCircleHost { public static string cloudFolder; public static bool serviceDown; }
