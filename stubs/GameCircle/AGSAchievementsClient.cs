// Stand-in for the Amazon GameCircle SDK (not the vendor's code): the achievements registered
// with the service (GameCircle/achievements.json beside the program) and the user's progress in
// them (kept under the data folder). Answers arrive on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AGSAchievementsClient
{
	// Never raised: the registered list is always at hand.
#pragma warning disable 67
	public static event Action<string> RequestAchievementsFailedEvent;
#pragma warning restore 67
	public static event Action<List<AGSAchievement>> RequestAchievementsSucceededEvent;
	public static event Action<string, string> UpdateAchievementFailedEvent;
	public static event Action<string> UpdateAchievementSucceededEvent;

	// Progress of each registered id, 100 when unlocked; read once a run.
	static Dictionary<string, float> progress;
	static AGSAchievementsOverlay overlay;

	static AGSAchievementsClient()
	{
		Host.Resetting += () =>
		{
			progress = null;
			overlay = null;
			RequestAchievementsSucceededEvent = null;
			UpdateAchievementFailedEvent = null;
			UpdateAchievementSucceededEvent = null;
		};
	}

	public static void RequestAchievements()
	{
		Host.Post(() =>
		{
			if (RequestAchievementsSucceededEvent != null) RequestAchievementsSucceededEvent(List());
		});
	}

	// Progress only grows; at 100 the achievement is unlocked.
	public static void UpdateAchievementProgress(string id, float value)
	{
		Host.Post(() =>
		{
			Dictionary<string, float> kept = Progress();
			if (!kept.ContainsKey(id))
			{
				if (UpdateAchievementFailedEvent != null) UpdateAchievementFailedEvent(id, "no achievement of this id is registered");
				return;
			}
			kept[id] = Math.Max(kept[id], value);
			GameCircleFiles.Save(GameCircleFiles.UserFile("achievements.json"), kept);
			if (UpdateAchievementSucceededEvent != null) UpdateAchievementSucceededEvent(id);
		});
	}

	public static void ShowAchievementsOverlay()
	{
		Host.Post(() =>
		{
			if (overlay == null) overlay = new GameObject("AchievementsOverlay").AddComponent<AGSAchievementsOverlay>();
			overlay.enabled = true;
		});
	}

	// New objects each time: the caller's copies are its own.
	internal static List<AGSAchievement> List()
	{
		List<AGSAchievement> list = new List<AGSAchievement>();
		foreach (KeyValuePair<string, float> entry in Progress())
		{
			list.Add(new AGSAchievement { id = entry.Key, isUnlocked = entry.Value >= 100f });
		}
		return list;
	}

	static Dictionary<string, float> Progress()
	{
		if (progress == null)
		{
			Dictionary<string, float> kept = GameCircleFiles.Load<float>(GameCircleFiles.UserFile("achievements.json"));
			progress = new Dictionary<string, float>();
			foreach (string id in StandInData.Load<string[]>("GameCircle", "achievements.json"))
			{
				float value;
				kept.TryGetValue(id, out value);
				progress[id] = value;
			}
		}
		return progress;
	}
}
