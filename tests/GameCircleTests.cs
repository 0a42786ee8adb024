using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Amazon GameCircle through the game's own calls: the start with its retries, achievements from
/// a trigger, and the Whispersync cloud save of the unlocked levels.
/// </summary>
public class GameCircleTests : IDisposable
{
	public GameCircleTests()
	{
		GameCircleHost.cloudFolder = null;
		GameCircleHost.serviceDown = false;
	}

	public void Dispose()
	{
		GameCircleHost.cloudFolder = null;
		GameCircleHost.serviceDown = false;
	}

	static AGCMainInitializer.AGCInitializationStatus Status { get { return AGCMainInitializer.InitializationStatus; } }

	static int NotReadyReplies()
	{
		return Host.Labels.Count(label => label.StartsWith("AGC READY CALLBACK >> is not ready"));
	}

	[Fact]
	public void StartSetsUpWhispersyncAndAchievementsOnceTheServiceIsReady()
	{
		CUIManagerMain manager = Game.Start("amazon", debug: true);
		Assert.False(manager.usesAGC);
		Host.Run(0.1f);
		Assert.Equal(AGCMainInitializer.AGCInitializationStatus.Ready, Status);
		Assert.True(manager.usesAGC);
		Assert.True(AGCWhisperSync.Initialized);
		Assert.True(AGCAchievements.AchievementsReady);
		Assert.Contains(Host.Labels, label => label.StartsWith("AGC READY CALLBACK >> is ready"));
		Assert.Empty(Host.Errors);

		// The scene goes and comes back while the game's static state stays: Whispersync is set up again.
		Host.Reset();
		Host.SetDataPath(Game.NewDataPath());
		Scene.Build("amazon", debug: true);
		Host.Run(0.1f);
		Assert.True(AGCWhisperSync.Initialized);
		Assert.Contains(Host.Labels, label => label.StartsWith("WS DATA CALLBACK >> sync failed"));
	}

	[Fact]
	public void ServiceNotReadyIsAskedAgainEveryFiveSecondsAtMostTenTimes()
	{
		// Down at first: asked at the start, then every 5 seconds; back before the next retry.
		GameCircleHost.serviceDown = true;
		CUIManagerMain manager = Game.Start("amazon", debug: true);
		Host.Run(12f);
		Assert.Equal(3, NotReadyReplies());
		Assert.Equal(AGCMainInitializer.AGCInitializationStatus.Unavailable, Status);
		Assert.False(manager.usesAGC);
		GameCircleHost.serviceDown = false;
		Host.Run(5f);
		Assert.Equal(AGCMainInitializer.AGCInitializationStatus.Ready, Status);
		Assert.True(manager.usesAGC);
		Assert.Empty(Host.Errors);

		// Down for good: the first call and 10 retries, then no more.
		GameCircleHost.serviceDown = true;
		manager = Game.Start("amazon", debug: true);
		Host.Run(120f);
		Assert.Equal(11, NotReadyReplies());
		Assert.Equal(AGCMainInitializer.AGCInitializationStatus.Unavailable, Status);
		Assert.False(manager.usesAGC);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TriggerUnlocksItsAchievementOnce()
	{
		Game.Start("amazon");
		Host.Run(0.1f);
		AchievementTrigger trigger = new GameObject("Trigger").AddComponent<AchievementTrigger>();
		trigger.achievemnet = Achievement.Survivor;
		GameObject clark = new GameObject("Clark");
		clark.layer = 11;
		trigger.OnTriggerEnter(clark.AddComponent<Collider>());
		Assert.False(trigger.enabled);
		Host.Frame();
		Assert.True(AGCAchievements.AchiementList.Single(a => a.id == ManagerAchievements.ID_Survivor).isUnlocked);

		// Already unlocked: not sent again. The overlay lists it unlocked.
		Assert.False(AGCAchievements.SubmitAchievement(ManagerAchievements.ID_Survivor, 100f));
		AGCAchievements.CallAchievmentOverlay();
		Host.Frame();
		Assert.Contains("clarc_achievement_Surviver (unlocked)", Host.Labels);
		Assert.Contains("clarc_achievement_Twins (locked)", Host.Labels);

		// Partial progress leaves the achievement locked, so its completion is still sent.
		Assert.True(AGCAchievements.SubmitAchievement(ManagerAchievements.ID_Twins, 50f));
		Host.Frame();
		Assert.True(AGCAchievements.SubmitAchievement(ManagerAchievements.ID_Twins, 100f));
		Host.Frame();
		Assert.True(AGCAchievements.AchiementList.Single(a => a.id == ManagerAchievements.ID_Twins).isUnlocked);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CloudSaveBringsTheLevelsBackToAnotherDataFolder()
	{
		GameCircleHost.cloudFolder = Game.NewDataPath();

		// First device: five levels unlocked and saved.
		CUIManagerMain manager = Game.Start("amazon");
		Host.Run(0.1f);
		manager.levelsUnlocked = 4;
		manager.resetAllLevels();
		Host.Frame();

		// Second device: two levels; the start's sync brings the cloud's five back as new cloud data.
		manager = Game.Start("amazon");
		manager.levelsUnlocked = 1;
		manager.resetAllLevels();
		Assert.Equal(2, manager.unlockedLevels.Count(unlocked => unlocked));
		Host.Run(0.1f);
		Assert.Equal(5, manager.unlockedLevels.Count(unlocked => unlocked));
		Assert.Empty(Host.Errors);
	}
}
