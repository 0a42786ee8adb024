using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The input handler of the keyboard and the pads. Its scan is switched and handed over as the
/// touch handler's is, on its own component (placed after InputHandlerTouch on the manager's
/// object, so that GetComponent of the touch handler finds the touch handler).
/// </summary>
public class InputHandlerOuya : InputHandlerTouch
{
}
