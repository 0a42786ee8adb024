using UnityEngine;

/// <summary>
/// Base of the pad drivers: a driver maps its pad's buttons to KeyCodes and its axes to input
/// names in these fields, and the base reads from them the buttons that ControlFreak asks for.
/// </summary>
public abstract class Map_CommonController {
	protected ControllerMapType controllerType;
	protected float triggerThreshold;
	protected string m_axis_LX, m_axis_LY, m_axis_RX, m_axis_RY, m_axis_DX, m_axis_DY, m_axis_LT, m_axis_RT;
	protected bool m_invertLX, m_invertLY, m_invertRX, m_invertRY, m_invertDX, m_invertDY, m_rangeLT, m_rangeRT;
	protected DPadType m_dPadType;
	protected TriggerType m_triggerType;
	protected KeyCode m_button_LT, m_button_RT, m_button_LB, m_button_RB, m_button_L3, m_button_R3, m_button_A, m_button_B, m_button_X, m_button_Y, m_button_DU, m_button_DD, m_button_DR, m_button_DL, m_button_START, m_button_SEL, m_button_SYS;

	// trigger axes past the threshold at the last update (held), and first past it there (down)
	bool heldLT, heldRT, downLT, downRT;

	protected abstract void MapController (int playerIndex);

	// Read once a frame, so that an axis trigger is pressed only in the frame it first passes
	// the threshold.
	internal void UpdateTriggers ()
	{
		downLT = PassTrigger (m_axis_LT, m_rangeLT, ref heldLT);
		downRT = PassTrigger (m_axis_RT, m_rangeRT, ref heldRT);
	}

	internal bool GetButtonDown (ControllerButton button)
	{
		switch (button) {
		case ControllerButton.LT:
			return ReadsTriggerAxis (m_axis_LT) ? downLT : Input.GetKeyDown (m_button_LT);
		case ControllerButton.RT:
			return ReadsTriggerAxis (m_axis_RT) ? downRT : Input.GetKeyDown (m_button_RT);
		case ControllerButton.LB:
			return Input.GetKeyDown (m_button_LB);
		case ControllerButton.RB:
			return Input.GetKeyDown (m_button_RB);
		default:
			return Input.GetKeyDown (m_button_X);
		}
	}

	bool ReadsTriggerAxis (string axis)
	{
		return m_triggerType == TriggerType.Axis && axis != null;
	}

	bool PassTrigger (string axis, bool range, ref bool held)
	{
		if (!ReadsTriggerAxis (axis))
			return false;

		// the range flag turns an axis of -1..1 into 0..1
		float value = Input.GetAxis (axis);
		if (range)
			value = (value + 1f) / 2f;

		bool wasHeld = held;
		held = value > triggerThreshold;
		return held && !wasHeld;
	}
}
