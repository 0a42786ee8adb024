/*
 * Maps one player's controller using this layout, in which the D-pad and both triggers are given
 * as button numbers rather than axes. The constructor stores the map type and trigger threshold,
 * then MapController builds stick axis names from the one-based joystick number. It also converts
 * each button number into a Unity KeyCode inside that joystick's block of 20 codes. Invert, range
 * and type flags are copied into the inherited fields unchanged.
 */
using UnityEngine;
public class Map_OSX_PS3_DS : Map_CommonController
{
	private bool invertLX;
	private bool invertRX;
	private bool invertDX;
	private bool invertDY;
	private bool rangeLT;
	private bool rangeRT;
	/// <summary>
	/// No initializer, so Select is button 0 and, being under 20, gets the per-player offset.
	/// </summary>
	private int button_SEL;
	private int axis_LX = 1;
	private int axis_LY = 2;
	private int axis_RX = 3;
	private int axis_RY = 4;
	/// <summary>
	/// D-pad and trigger axes are -1 because this layout sets dPadType and triggerType to Button
	/// and supplies button numbers for them instead.
	/// </summary>
	private int axis_DX = -1;
	private int axis_DY = -1;
	private int axis_LT = -1;
	private int axis_RT = -1;
	private bool invertLY = true;
	private bool invertRY = true;
	/// <summary>
	/// D-pad buttons are up 4, right 5, down 6, left 7.
	/// </summary>
	private int button_DU = 4;
	private int button_DD = 6;
	private int button_DL = 7;
	private int button_DR = 5;
	private int button_LT = 8;
	private int button_RT = 9;
	private int button_LB = 10;
	private int button_RB = 11;
	private int button_L3 = 1;
	private int button_R3 = 2;
	private int button_A = 14;
	private int button_X = 15;
	private int button_Y = 12;
	private int button_B = 13;
	private int button_START = 3;
	/// <summary>
	/// System is 16, below 20, so it is offset per player like the other buttons.
	/// </summary>
	private int button_SYS = 16;
	private DPadType dPadType = DPadType.Button;
	private TriggerType triggerType = TriggerType.Button;
	public Map_OSX_PS3_DS(ControllerMapType controllerType, int playerIndex, float triggerThreshold)
	{
		this.controllerType = controllerType;
		this.triggerThreshold = triggerThreshold;
		// The field initializers have run before this body, so MapController sees the layout
		// numbers above.
		this.MapController(playerIndex);
	}
	protected override void MapController(int playerIndex)
	{
		// Shifted to one-based: player 0 reads "Joy1 Axis 1" to "Joy1 Axis 4" for the sticks.
		playerIndex++;
		this.m_axis_LX = string.Format("Joy{0} Axis {1}", playerIndex, this.axis_LX);
		this.m_axis_LY = string.Format("Joy{0} Axis {1}", playerIndex, this.axis_LY);
		this.m_axis_RX = string.Format("Joy{0} Axis {1}", playerIndex, this.axis_RX);
		this.m_axis_RY = string.Format("Joy{0} Axis {1}", playerIndex, this.axis_RY);
		// The check compares against Axis and against the enum's zero value, so a layout that sets
		// no type still gets axis names.
		if (this.dPadType == DPadType.Axis || this.dPadType == default(DPadType))
		{
			this.m_axis_DX = string.Format("Joy{0} Axis {1}", playerIndex, this.axis_DX);
			this.m_axis_DY = string.Format("Joy{0} Axis {1}", playerIndex, this.axis_DY);
		}
		// Same rule for triggers; this layout gives its triggers as buttons 8 and 9 below.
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
		// KeyCode has JoystickButton0-19 for any joystick and then 20 codes per joystick, so
		// playerIndex * 20 picks the player's block. Player 0 (now 1) with LT 8 gets
		// JoystickButton0 + 8 + 20 = Joystick1Button8. A -1 index would skip it.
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
		// Values 0-19 are offset per player; 20 or more would be cast to a fixed KeyCode. Start is
		// 3 here, so player 0 gets Joystick1Button3.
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
