// Stand-in for the Amazon GameCircle SDK (not the vendor's code): the client that starts the
// service. Init answers on a later frame: ready, or not ready while the host marks the service down.
using System;
using UnityEngine;

public enum GameCirclePopupLocation { BOTTOM_CENTER }

public static class AGSClient
{
	public static event Action ServiceReadyEvent;
	public static event Action<string> ServiceNotReadyEvent;

	static bool ready;
	internal static bool popUpEnabled;
	internal static GameCirclePopupLocation popUpLocation;

	// A new run of the player starts with no service and no listeners.
	static AGSClient()
	{
		Host.Resetting += () =>
		{
			ready = false;
			popUpEnabled = false;
			popUpLocation = GameCirclePopupLocation.BOTTOM_CENTER;
			ServiceReadyEvent = null;
			ServiceNotReadyEvent = null;
		};
	}

	// The three features are all served once the service is ready.
	public static void Init(bool leaderboards, bool achievements, bool whispersync)
	{
		Host.Post(() =>
		{
			ready = !GameCircleHost.serviceDown;
			if (ready)
			{
				if (ServiceReadyEvent != null) ServiceReadyEvent();
			}
			else if (ServiceNotReadyEvent != null)
			{
				ServiceNotReadyEvent("service unavailable");
			}
		});
	}

	public static bool IsServiceReady()
	{
		return ready;
	}

	public static void SetPopUpEnabled(bool enabled)
	{
		popUpEnabled = enabled;
	}

	public static void SetPopUpLocation(GameCirclePopupLocation location)
	{
		popUpLocation = location;
	}
}
