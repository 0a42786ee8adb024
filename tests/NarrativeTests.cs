using System;
using UnityEngine;
using Xunit;

public class NarrativeTests
{
	class CountedEvent : NarrativeEvent
	{
		internal int executed;

		public override void executeEvent() { executed++; }
	}

	static ClarkCameraControl camera;

	// a level camera in front of the level's plane; the events are built before they wake, as a level scene holds them
	static void BuildLevel(Action build)
	{
		Host.Reset();
		Common.cameraControl = null;
		Host.BuildScene(() =>
		{
			camera = new GameObject("LevelCamera").AddComponent<ClarkCameraControl>();
			camera.transform.position = new Vector3(0f, 0f, -10f);
			build();
		});
	}

	static CountedEvent NewEvent(string name, float x, bool focus)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, 0f, 0f);
		CountedEvent e = go.AddComponent<CountedEvent>();
		e.focusCameraOnEvent = focus;
		e.threadBlockedEvents = new NarrativeEvent[0];
		if (focus) go.AddComponent<NarrativeCamera>();
		return e;
	}

	[Fact]
	public void FocusedEventRunsWhenTheCameraArrivesAndLooksBack()
	{
		CountedEvent e = null, jump = null;
		BuildLevel(() =>
		{
			e = NewEvent("Event", 4f, true);
			jump = NewEvent("Jump", 4f, true);
		});
		bool timeline = false, jumped = false;

		// a jump event goes straight to its end: the camera is not looking away, so it calls back at once
		jump.jumpEvent = true;
		jump.setCallbackAndStart(() => jumped = true);
		Assert.True(jumped);
		Assert.Equal(0, jump.executed);

		// camera speed 2: two seconds to the event
		e.setCallbackAndStart(() => timeline = true);
		Host.Run(1f);
		Assert.Equal(0, e.executed);
		Host.Run(1.5f);
		Assert.Equal(1, e.executed);
		Assert.Equal(new Vector3(4f, 0f, -10f), camera.transform.position);

		e.finalizeEvent();
		Host.Run(1f);
		Assert.False(timeline);
		Host.Run(1.5f);
		Assert.True(timeline);
		Assert.Equal(0f, camera.transform.position.x);
		Assert.Same(camera, Common.cameraControl);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BlockedEventWaitsAndInterruptStopsTheCamera()
	{
		CountedEvent first = null, blocked = null, focused = null;
		BuildLevel(() =>
		{
			first = NewEvent("First", 4f, true);
			blocked = NewEvent("Blocked", -4f, true);
			blocked.threadBlocked = true;
			first.threadBlockedEvents = new NarrativeEvent[] { blocked };
			focused = NewEvent("Focused", 4f, true);
		});
		bool firstDone = false, blockedDone = false, focusedDone = false;

		// the blocked one waits for the first's finalize
		first.setCallbackAndStart(() => firstDone = true);
		blocked.setCallbackAndStart(() => blockedDone = true);
		Host.Run(2.5f);
		Assert.Equal(1, first.executed);
		Assert.Equal(0, blocked.executed);

		// its LookAt cuts the first's move back short, and the first's timeline still goes on
		first.finalizeEvent();
		Host.Run(0.1f);
		Assert.True(firstDone);
		Host.Run(4.5f);
		Assert.Equal(1, blocked.executed);
		blocked.finalizeEvent();
		Host.Run(2.5f);
		Assert.True(blockedDone);
		Assert.Equal(new Vector3(0f, 0f, -10f), camera.transform.position);

		// interrupt: the camera is back at once, the event never runs, the callback is dropped
		focused.setCallbackAndStart(() => focusedDone = true);
		Host.Run(1f);
		focused.interruptResetEvent();
		Assert.Equal(0f, camera.transform.position.x);
		Host.Run(3f);
		Assert.Equal(0, focused.executed);
		focused.finalizeEvent();
		Host.Run(3f);
		Assert.False(focusedDone);
		focused.GetComponent<NarrativeCamera>().lookBack = false;
		focused.finalizeEvent();
		Assert.Empty(Host.Errors);
	}
}
