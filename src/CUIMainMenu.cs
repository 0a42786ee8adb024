// SKELETON: to be written (placeholder for the build)
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUIMainMenu : CUIManagerSprites {
	internal bool loading;
	internal void setUp (CUIManagerMain manager) {}
	internal void rebuild () {}
	internal void showLoadingScreen (bool show) {}
	internal void moveMenuIn (Menu from) {}
}
