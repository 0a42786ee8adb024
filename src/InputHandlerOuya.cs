/// <summary>
/// The input handler of the keyboard and the pads.
/// </summary>
public class InputHandlerOuya : InputHandlerScan
{
}
