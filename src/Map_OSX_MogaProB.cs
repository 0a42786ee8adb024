/*
 * Turns this layout's fixed axis and button numbers into one player's input bindings. The
 * constructor stores the map type and trigger threshold in inherited fields, then MapController
 * fills the inherited m_ fields. Sticks, D-pad axes and trigger axes become axis name strings that
 * carry the player's one-based joystick number. Buttons become Unity KeyCode values in that
 * joystick's block. The invert, range, D-pad type and trigger type flags are copied across as they
 * are.
 */
using UnityEngine;
public class Map_OSX_MogaProB : Map_CommonController
{
	private bool invertLX;
	private bool invertRX;
	private bool invertDX;
	private bool rangeLT;
	private bool rangeRT;
	/// <summary>
	/// No initializer, so A is button 0 and maps to JoystickButton0 + 0 + playerIndex * 20.
	/// </summary>
	private int button_A;
	private int axis_LX = 1;
	private int axis_LY = 2;
	private int axis_RX = 3;
	private int axis_RY = 4;
	private int axis_DX = 5;
	private int axis_DY = 6;
	private bool invertLY = true;
	private bool invertRY = true;
	private bool invertDY = true;
	/// <summary>
	/// Trigger axes and trigger buttons are all -1; with triggerType None, the trigger axis block
	/// in MapController runs only if None is the enum's zero value.
	/// </summary>
	private int axis_LT = -1;
	private int axis_RT = -1;
	private int button_LT = -1;
	private int button_RT = -1;
	private int button_DU = -1;
	private int button_DD = -1;
	private int button_DL = -1;
	private int button_DR = -1;
	private int button_LB = 4;
	private int button_RB = 5;
	private int button_L3 = 8;
	private int button_R3 = 9;
	private int button_X = 2;
	private int button_Y = 3;
	private int button_B = 1;
	private int button_START = 7;
	private int button_SEL = 6;
	private int button_SYS = -1;
	/// <summary>
	/// Axis D-pad: MapController builds the D-pad names from axes 5 and 6, and the D-pad button
	/// fields stay at -1, so they are skipped.
	/// </summary>
	private DPadType dPadType = DPadType.Axis;
	private TriggerType triggerType = TriggerType.None;
	public Map_OSX_MogaProB(ControllerMapType controllerType, int playerIndex, float triggerThreshold)
	{
		this.controllerType = controllerType;
		this.triggerThreshold = triggerThreshold;
		this.MapController(playerIndex);
	}
	protected override void MapController(int playerIndex)
	{
		// The zero-based player index becomes the one-based joystick number, so player 0 gets
		// "Joy1 Axis 1" for the left stick X.
		playerIndex++;
		this.m_axis_LX = string.Format("Joy{0} Axis {1}", playerIndex, this.axis_LX);
		this.m_axis_LY = string.Format("Joy{0} Axis {1}", playerIndex, this.axis_LY);
		this.m_axis_RX = string.Format("Joy{0} Axis {1}", playerIndex, this.axis_RX);
		this.m_axis_RY = string.Format("Joy{0} Axis {1}", playerIndex, this.axis_RY);
		// D-pad axis names are built only for an axis D-pad or the enum's zero value; otherwise
		// m_axis_DX/DY are not touched.
		if (this.dPadType == DPadType.Axis || this.dPadType == default(DPadType))
		{
			this.m_axis_DX = string.Format("Joy{0} Axis {1}", playerIndex, this.axis_DX);
			this.m_axis_DY = string.Format("Joy{0} Axis {1}", playerIndex, this.axis_DY);
		}
		if (this.triggerType == TriggerType.Axis || this.triggerType == default(TriggerType))
		{
			this.m_axis_LT = string.Format("Joy{0} Axis {1}", playerIndex, this.axis_LT);
			this.m_axis_RT = string.Format("Joy{0} Axis {1}", playerIndex, this.axis_RT);
		}
		this.m_invertLX = this.invertLX;
		this.m_invertLY = this.invertLY;
		this.m_invertRX = this.invertRX;
		this.m_invertRY = this.invertRY;
		this.m_invertDX = this.invertDX;
		this.m_invertDY = this.invertDY;
		this.m_rangeLT = this.rangeLT;
		this.m_rangeRT = this.rangeRT;
		this.m_dPadType = this.dPadType;
		this.m_triggerType = this.triggerType;
		// Unity's KeyCode lists JoystickButton0-19 for any joystick, then 20 codes per joystick,
		// so adding playerIndex * 20 picks this player's block. Player 0 (now 1) with button_LB 4
		// gets Joystick1Button4. A -1 index skips the assignment.
		if (this.button_LT >= 0)
		{
			this.m_button_LT = KeyCode.JoystickButton0 + this.button_LT + playerIndex * 20;
		}
		if (this.button_RT >= 0)
		{
			this.m_button_RT = KeyCode.JoystickButton0 + this.button_RT + playerIndex * 20;
		}
		if (this.button_LB >= 0)
		{
			this.m_button_LB = KeyCode.JoystickButton0 + this.button_LB + playerIndex * 20;
		}
		if (this.button_RB >= 0)
		{
			this.m_button_RB = KeyCode.JoystickButton0 + this.button_RB + playerIndex * 20;
		}
		if (this.button_L3 >= 0)
		{
			this.m_button_L3 = KeyCode.JoystickButton0 + this.button_L3 + playerIndex * 20;
		}
		if (this.button_R3 >= 0)
		{
			this.m_button_R3 = KeyCode.JoystickButton0 + this.button_R3 + playerIndex * 20;
		}
		if (this.button_A >= 0)
		{
			this.m_button_A = KeyCode.JoystickButton0 + this.button_A + playerIndex * 20;
		}
		if (this.button_B >= 0)
		{
			this.m_button_B = KeyCode.JoystickButton0 + this.button_B + playerIndex * 20;
		}
		if (this.button_X >= 0)
		{
			this.m_button_X = KeyCode.JoystickButton0 + this.button_X + playerIndex * 20;
		}
		if (this.button_Y >= 0)
		{
			this.m_button_Y = KeyCode.JoystickButton0 + this.button_Y + playerIndex * 20;
		}
		if (this.button_DU >= 0)
		{
			this.m_button_DU = KeyCode.JoystickButton0 + this.button_DU + playerIndex * 20;
		}
		if (this.button_DD >= 0)
		{
			this.m_button_DD = KeyCode.JoystickButton0 + this.button_DD + playerIndex * 20;
		}
		if (this.button_DR >= 0)
		{
			this.m_button_DR = KeyCode.JoystickButton0 + this.button_DR + playerIndex * 20;
		}
		if (this.button_DL >= 0)
		{
			this.m_button_DL = KeyCode.JoystickButton0 + this.button_DL + playerIndex * 20;
		}
		// Start, Select and System take 0-19 as a button number, offset like the others, while 20
		// or more is cast straight to a KeyCode shared by every player.
		if (this.button_START < 20 && this.button_START >= 0)
		{
			this.m_button_START = KeyCode.JoystickButton0 + this.button_START + playerIndex * 20;
		}
		else if (this.button_START >= 0)
		{
			this.m_button_START = (KeyCode)this.button_START;
		}
		if (this.button_SEL < 20 && this.button_SEL >= 0)
		{
			this.m_button_SEL = KeyCode.JoystickButton0 + this.button_SEL + playerIndex * 20;
		}
		else if (this.button_SEL >= 0)
		{
			this.m_button_SEL = (KeyCode)this.button_SEL;
		}
		// button_SYS is -1 here, so neither branch runs.
		if (this.button_SYS < 20 && this.button_SYS >= 0)
		{
			this.m_button_SYS = KeyCode.JoystickButton0 + this.button_SYS + playerIndex * 20;
		}
		else if (this.button_SYS >= 0)
		{
			this.m_button_SYS = (KeyCode)this.button_SYS;
		}
	}
}
