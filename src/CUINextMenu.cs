// SKELETON: to be written (placeholder for the build)
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUINextMenu : CUIManagerSprites {
	internal void setUp (CUIManagerMain manager) {}
	internal void rebuild () {}
	internal void moveMenuIn (Menu from) {}
}
