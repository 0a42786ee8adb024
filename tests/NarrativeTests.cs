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

	// a level camera at the origin; the events are built before they wake, as a level scene holds them
	static void BuildLevel(Action build)
	{
		Host.Reset();
		Common.cameraControl = null;
		Host.BuildScene(() =>
		{
			camera = new GameObject("LevelCamera").AddComponent<ClarkCameraControl>();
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
		CountedEvent e = null;
		BuildLevel(() => e = NewEvent("Event", 4f, true));
		bool timeline = false;

		// camera speed 2: two seconds to the event
		e.setCallbackAndStart(() => timeline = true);
		Host.Run(1f);
		Assert.Equal(0, e.executed);
		Host.Run(1.5f);
		Assert.Equal(1, e.executed);
		Assert.Equal(4f, camera.transform.position.x);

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
			first = NewEvent("First", 0f, false);
			blocked = NewEvent("Blocked", 0f, false);
			blocked.threadBlocked = true;
			first.threadBlockedEvents = new NarrativeEvent[] { blocked };
			focused = NewEvent("Focused", 4f, true);
		});
		bool firstDone = false, focusedDone = false;

		// without a camera the event runs at once; the blocked one waits for its finalize
		first.setCallbackAndStart(() => firstDone = true);
		blocked.setCallbackAndStart(() => { });
		Assert.Equal(1, first.executed);
		Host.Run(1f);
		Assert.Equal(0, blocked.executed);
		first.finalizeEvent();
		Assert.True(firstDone);
		Host.Run(0.1f);
		Assert.Equal(1, blocked.executed);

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
		Assert.Empty(Host.Errors);
	}
}
