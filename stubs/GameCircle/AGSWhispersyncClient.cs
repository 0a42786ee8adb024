// Stand-in for the Amazon GameCircle SDK (not the vendor's code): Whispersync. The game data map
// is kept under the data folder; Synchronize (also once at start) merges it with the host's cloud
// folder, the highest number winning both ways, and answers on a later frame.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class AGSWhispersyncClient
{
	public static string failReason;

	public static event Action OnNewCloudDataEvent;
	public static event Action OnDataUploadedToCloudEvent;
	public static event Action OnSyncFailedEvent;
// Never raised: the stand-in does no throttling and no background disk writes, and tells no first
// sync from a later one.
#pragma warning disable 67
	public static event Action OnThrottledEvent, OnDiskWriteCompleteEvent, OnFirstSynchronizeEvent, OnAlreadySynchronizedEvent;
#pragma warning restore 67

	static AGSGameDataMap map;

	static AGSWhispersyncClient()
	{
		Host.Resetting += () =>
		{
			map = null;
			failReason = null;
			OnNewCloudDataEvent = null;
			OnDataUploadedToCloudEvent = null;
			OnSyncFailedEvent = null;
		};
	}

	// The map is synchronized with the cloud once it is first given out, as the service does at start.
	public static AGSGameDataMap GetGameData()
	{
		if (map == null)
		{
			map = new AGSGameDataMap(GameCircleFiles.UserFile("whispersync.json"));
			Synchronize();
		}
		return map;
	}

	public static void Synchronize()
	{
		Host.Post(() =>
		{
			if (string.IsNullOrEmpty(GameCircleHost.cloudFolder))
			{
				failReason = "no cloud is reachable";
				if (OnSyncFailedEvent != null) OnSyncFailedEvent();
				return;
			}
			string cloudFile = Path.Combine(GameCircleHost.cloudFolder, "whispersync.json");
			Dictionary<string, int> cloud = GameCircleFiles.Load<int>(cloudFile);
			bool newCloudData = GetGameData().Merge(cloud);
			GameCircleFiles.Save(cloudFile, cloud);
			if (newCloudData && OnNewCloudDataEvent != null) OnNewCloudDataEvent();
			if (OnDataUploadedToCloudEvent != null) OnDataUploadedToCloudEvent();
		});
	}
}
