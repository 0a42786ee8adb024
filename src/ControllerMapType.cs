/// <summary>
/// The pad drivers, one a map.
/// </summary>
public enum ControllerMapType {
	OSX_MogaProB,
	OSX_PS3_DS,
	OSX_TattieBogle,
	OUYA_OuyaController,
	OUYA_PS3_DS
}
