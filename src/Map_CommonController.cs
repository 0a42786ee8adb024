// SKELETON: to be written (placeholder for the build)
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Map_CommonController {
	protected ControllerMapType controllerType;
	protected float triggerThreshold;
	protected string m_axis_LX, m_axis_LY, m_axis_RX, m_axis_RY, m_axis_DX, m_axis_DY, m_axis_LT, m_axis_RT;
	protected bool m_invertLX, m_invertLY, m_invertRX, m_invertRY, m_invertDX, m_invertDY, m_rangeLT, m_rangeRT;
	protected DPadType m_dPadType;
	protected TriggerType m_triggerType;
	protected KeyCode m_button_LT, m_button_RT, m_button_LB, m_button_RB, m_button_L3, m_button_R3, m_button_A, m_button_B, m_button_X, m_button_Y, m_button_DU, m_button_DD, m_button_DR, m_button_DL, m_button_START, m_button_SEL, m_button_SYS;
	protected abstract void MapController (int playerIndex);
}
