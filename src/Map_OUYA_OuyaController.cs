/*
 * Maps one player's controller with this layout. The constructor records the map type and trigger
 * threshold, then MapController formats one-based axis names, converts button numbers to Unity
 * KeyCode values in the player's block of 20, and copies invert, range and type flags into the
 * inherited fields. Triggers get both an axis name and a button code here. The System button is a
 * fixed KeyCode rather than a per-player button.
 */
using UnityEngine;
public class Map_OUYA_OuyaController : Map_CommonController
{
	private bool invertLX;
	private bool invertRX;
	private bool invertDX;
	private bool invertDY;
	private bool rangeLT;
	private bool rangeRT;
	/// <summary>
	/// No initializer, so A is button 0: player 0 gets JoystickButton0 + 0 + 20 = Joystick1Button0.
	/// </summary>
	private int button_A;
	/// <summary>
	/// Left at its zero value, so MapController's default(TriggerType) check passes and trigger
	/// axes 5 and 6 are always formatted, along with trigger buttons 12 and 13.
	/// </summary>
	private TriggerType triggerType;
	private int axis_LX = 1;
	private int axis_LY = 2;
	private int axis_RX = 3;
	private int axis_RY = 4;
	private int axis_LT = 5;
	private int axis_RT = 6;
	private int axis_DX = -1;
	private int axis_DY = -1;
	private bool invertLY = true;
	private bool invertRY = true;
	private int button_DU = 8;
	private int button_DD = 9;
	private int button_DL = 10;
	private int button_DR = 11;
	private int button_LT = 12;
	private int button_RT = 13;
	private int button_X = 1;
	private int button_Y = 2;
	private int button_B = 3;
	private int button_LB = 4;
	private int button_RB = 5;
	private int button_L3 = 6;
	private int button_R3 = 7;
	/// <summary>
	/// Start and Select are -1, so neither of their branches runs and their inherited fields are
	/// left untouched.
	/// </summary>
	private int button_START = -1;
	private int button_SEL = -1;
	/// <summary>
	/// 319 is 20 or more, so MapController casts it straight to a KeyCode with no per-player
	/// offset; every player shares it.
	/// </summary>
	private int button_SYS = 319;
	private DPadType dPadType = DPadType.Button;
	public Map_OUYA_OuyaController(ControllerMapType controllerType, int playerIndex, float triggerThreshold)
	{
		this.controllerType = controllerType;
		this.triggerThreshold = triggerThreshold;
		// Field initializers have already run, so MapController reads the layout numbers above.
		this.MapController(playerIndex);
	}
	protected override void MapController(int playerIndex)
	{
		// Made one-based for the axis names and the KeyCode offset; player 0 becomes 1.
		playerIndex++;
		this.m_axis_LX = string.Format("Joy{0} Axis {1}", playerIndex, this.axis_LX);
		this.m_axis_LY = string.Format("Joy{0} Axis {1}", playerIndex, this.axis_LY);
		this.m_axis_RX = string.Format("Joy{0} Axis {1}", playerIndex, this.axis_RX);
		this.m_axis_RY = string.Format("Joy{0} Axis {1}", playerIndex, this.axis_RY);
		// The check also accepts the enum's zero value, so an unset D-pad type is treated like
		// Axis.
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
		// KeyCode lists JoystickButton0-19 for any joystick and then 20 codes per joystick, so
		// playerIndex * 20 selects this player's block; LT 12 for player 0 gives
		// Joystick1Button12.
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
		// Below 20 is a per-player button number; 20 and above is taken as a raw KeyCode value, as
		// with 319 here.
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
