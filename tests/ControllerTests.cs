using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ControllerTests
{
	const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

	static object Field(Type type, object target, string name)
	{
		return type.GetField(name, Hidden).GetValue(target);
	}

	static Map_CommonController Driver()
	{
		return ((Map_CommonController[])Field(typeof(ControlFreak), null, "drivers"))[0];
	}

	[Fact]
	public void PluggingAPadSwapsToTheControllerAndUnpluggingSwapsBack()
	{
		Game.Start("osx");
		Host.Run(1f);
		Assert.Equal(InputDevice.MouseKey, Common.inputDevice);
		Host.Plug("Sony PLAYSTATION(R)3 Controller");
		Host.Run(1f);
		Assert.Equal(InputDevice.Controller, Common.inputDevice);
		Host.Unplug();
		Host.Run(1f);
		Assert.Equal(InputDevice.MouseKey, Common.inputDevice);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void DevelopPadTriggersAndBumpersSetLicenceAndLevels()
	{
		CUIManagerMain manager = Game.Start("ouya", develop: true);
		Host.Plug("OUYA Game Controller");
		Host.Run(1f);

		// RT (axis 6): full licence
		Host.SetAxis("Joy1 Axis 6", 1f);
		Host.Frame();
		Assert.Equal(License.Full, manager.license);

		// LT (axis 5): licence key deleted, trial, levels reset; the held RT does not fire again
		PlayerPrefs.SetInt("license", 1000);
		manager.levelCurrentIndex = 7;
		Host.SetAxis("Joy1 Axis 5", 1f);
		Host.Frame();
		Host.Frame();
		Assert.False(PlayerPrefs.HasKey("license"));
		Assert.Equal(License.Trial, manager.license);
		Assert.Equal(2, manager.levelCurrentIndex);

		// LB (button 4): levels reset; RB (button 5): all levels unlocked
		manager.levelsUnlocked = 3;
		Host.Press((KeyCode)354);
		Host.Frame();
		Assert.False(manager.unlockedLevels[4]);
		Host.Press((KeyCode)355);
		Host.Frame();
		Assert.True(manager.unlockedLevels[4]);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void DriversMapButtonsAxesDPadAndTriggersByTheirTypes()
	{
		Map_CommonController moga = new Map_OSX_MogaProB(ControllerMapType.OSX_MogaProB, 0, 0.5f);
		Map_CommonController ps3 = new Map_OSX_PS3_DS(ControllerMapType.OSX_PS3_DS, 1, 0.5f);
		Map_CommonController tattie = new Map_OSX_TattieBogle(ControllerMapType.OSX_TattieBogle, 0, 0.5f);
		Map_CommonController ouya = new Map_OUYA_OuyaController(ControllerMapType.OUYA_OuyaController, 0, 0.5f);
		Map_CommonController ouyaPs3 = new Map_OUYA_PS3_DS(ControllerMapType.OUYA_PS3_DS, 1, 0.5f);
		var expected = new (Map_CommonController driver, string field, object value)[]
		{
			// d-pad Axis: axis names; trigger None: no axis names; index -1: unmapped
			(moga, "m_axis_DX", "Joy1 Axis 5"), (moga, "m_axis_LT", null), (moga, "m_button_LT", KeyCode.None),
			(moga, "m_button_A", (KeyCode)350),
			// d-pad and triggers Button: no axis names; second pad 330 + 8 + 40; SYS 16 is shifted
			(ps3, "m_axis_DX", null), (ps3, "m_axis_LT", null), (ps3, "m_button_LT", (KeyCode)378),
			(ps3, "m_button_SYS", (KeyCode)386),
			// trigger Axis with its range
			(tattie, "m_axis_RT", "Joy1 Axis 6"), (tattie, "m_rangeRT", true), (tattie, "m_button_DU", (KeyCode)355),
			// unset trigger type reads axes; SYS 319 is a raw code; START -1 unmapped
			(ouya, "m_axis_LT", "Joy1 Axis 5"), (ouya, "m_button_SYS", KeyCode.Menu), (ouya, "m_button_START", KeyCode.None),
			// raw SEL 27 is the same for every pad; START 3 is shifted
			(ouyaPs3, "m_button_SEL", KeyCode.Escape), (ouyaPs3, "m_button_START", (KeyCode)373),
			(ouyaPs3, "m_axis_RT", "Joy2 Axis 6"),
		};
		foreach (var e in expected)
		{
			Assert.Equal(e.value, Field(typeof(Map_CommonController), e.driver, e.field));
		}
	}

	[Fact]
	public void PadsGetTheirPlatformsDriverAndReadButtonsAndTriggerAxes()
	{
		var choices = new (string platform, string pad, Type driver)[]
		{
			("osx", "Sony PLAYSTATION(R)3 Controller", typeof(Map_OSX_PS3_DS)),
			("osx", "Moga Pro HID", typeof(Map_OSX_MogaProB)),
			("osx", "Generic USB Joystick", typeof(Map_OSX_TattieBogle)),
			("ouya", "Sony PLAYSTATION(R)3 Controller", typeof(Map_OUYA_PS3_DS)),
			("ouya", "OUYA Game Controller", typeof(Map_OUYA_OuyaController)),
			("gamestick", "OUYA Game Controller", typeof(Map_OSX_MogaProB)),
			("windows", "Generic USB Joystick", null),
		};
		foreach (var c in choices)
		{
			Game.Start(c.platform);
			Host.Plug(c.pad);
			Host.Frame();
			Assert.Equal(c.driver, Driver()?.GetType());
			Assert.Equal(c.driver != null, ControlFreak.GetControllerConnection());
		}

		// a button-type trigger is its key
		Game.Start("osx");
		Host.Plug("Sony PLAYSTATION(R)3 Controller");
		Host.Press((KeyCode)358);
		Host.Frame();
		Assert.True(ControlFreak.GetButtonDown(ControllerButton.LT, Player.P01));

		// a ranged axis trigger (-1..1 read as 0..1) is pressed in the frame it first passes
		// the threshold only
		Host.Plug("Generic USB Joystick");
		Host.SetAxis("Joy1 Axis 5", -1f);
		Host.Frame();
		Assert.False(ControlFreak.GetButtonDown(ControllerButton.LT, Player.P01));
		Host.SetAxis("Joy1 Axis 5", 0.2f);
		Host.Frame();
		Assert.True(ControlFreak.GetButtonDown(ControllerButton.LT, Player.P01));
		Host.Frame();
		Assert.False(ControlFreak.GetButtonDown(ControllerButton.LT, Player.P01));

		// without continuous scanning the pads are looked at again only after a reset
		ControlFreak.SetContinuousScanning(false);
		Host.Unplug();
		ControlFreak.UpdateControllers();
		Assert.True(ControlFreak.GetControllerConnection());
		ControlFreak.ResetInput();
		ControlFreak.UpdateControllers();
		Assert.False(ControlFreak.GetControllerConnection());
		Assert.Empty(Host.Errors);
	}
}
