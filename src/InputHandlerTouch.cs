/// <summary>
/// The touch screen's input handler.
/// </summary>
public class InputHandlerTouch : InputHandlerScan
{
}
