/*
 * Maps one player's controller using this layout, which reads the sticks and both triggers as axes
 * and the D-pad as buttons. The constructor stores the map type and trigger threshold and calls
 * MapController. MapController formats axis names such as "Joy1 Axis 5" from the one-based
 * joystick number and converts button numbers into Unity KeyCode values in that joystick's block
 * of 20. It also copies the invert, range and type flags to the inherited fields.
 */
using UnityEngine;
public class Map_OSX_TattieBogle : Map_CommonController
{
	private bool invertLX;
	private bool invertRX;
	private bool invertDX;
	private bool invertDY;
	private int axis_LX = 1;
	private int axis_LY = 2;
	private int axis_RX = 3;
	private int axis_RY = 4;
	/// <summary>
	/// Trigger axes 5 and 6 are formatted because triggerType is Axis; the trigger button fields
	/// are -1 and skipped.
	/// </summary>
	private int axis_LT = 5;
	private int axis_RT = 6;
	private int axis_DX = -1;
	private int axis_DY = -1;
	private bool invertLY = true;
	private bool invertRY = true;
	/// <summary>
	/// Both range flags are set for this layout and passed through as m_rangeLT and m_rangeRT.
	/// </summary>
	private bool rangeLT = true;
	private bool rangeRT = true;
	private int button_DU = 5;
	private int button_DD = 6;
	private int button_DL = 7;
	private int button_DR = 8;
	private int button_LT = -1;
	private int button_RT = -1;
	private int button_LB = 13;
	private int button_RB = 14;
	private int button_L3 = 11;
	private int button_R3 = 12;
	/// <summary>
	/// Face buttons use 16-19, the top of the 0-19 per-joystick range; player 0 (now 1) with A 16
	/// gets JoystickButton0 + 16 + 20 = Joystick1Button16.
	/// </summary>
	private int button_A = 16;
	private int button_X = 18;
	private int button_Y = 19;
	private int button_B = 17;
	private int button_START = 9;
	private int button_SEL = 10;
	private int button_SYS = 15;
	private DPadType dPadType = DPadType.Button;
	/// <summary>
	/// Axis triggers with a Button D-pad: MapController formats trigger axis names and maps D-pad
	/// buttons 5-8.
	/// </summary>
	private TriggerType triggerType = TriggerType.Axis;
	public Map_OSX_TattieBogle(ControllerMapType controllerType, int playerIndex, float triggerThreshold)
	{
		this.controllerType = controllerType;
		this.triggerThreshold = triggerThreshold;
		this.MapController(playerIndex);
	}
	protected override void MapController(int playerIndex)
	{
		// The zero-based player index becomes one-based, so player 1 reads "Joy2 Axis 5" for the
		// left trigger.
		playerIndex++;
		this.m_axis_LX = string.Format("Joy{0} Axis {1}", playerIndex, this.axis_LX);
		this.m_axis_LY = string.Format("Joy{0} Axis {1}", playerIndex, this.axis_LY);
		this.m_axis_RX = string.Format("Joy{0} Axis {1}", playerIndex, this.axis_RX);
		this.m_axis_RY = string.Format("Joy{0} Axis {1}", playerIndex, this.axis_RY);
		// Axis names are built for an axis D-pad or the enum's zero value, so a layout that sets
		// no type still gets them.
		if (this.dPadType == DPadType.Axis || this.dPadType == default(DPadType))
		{
			this.m_axis_DX = string.Format("Joy{0} Axis {1}", playerIndex, this.axis_DX);
			this.m_axis_DY = string.Format("Joy{0} Axis {1}", playerIndex, this.axis_DY);
		}
		// Runs here since triggerType is Axis, producing "JoyN Axis 5" and "JoyN Axis 6".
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
		// Each non-negative button number is offset by playerIndex * 20 into Unity's per-joystick
		// KeyCode block, since JoystickButton0-19 cover any joystick and each joystick after has
		// its own 20 codes; -1 leaves the inherited field as it was.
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
		// Start, Select and System under 20 are offset per player; 20 or more would be cast
		// directly to one KeyCode for all players. Here 9, 10 and 15 all take the offset path.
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
